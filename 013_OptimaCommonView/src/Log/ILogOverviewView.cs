/*
 * AskForPath takes the path by ref and returns a bool, so the view can read the current path and
 * write a new one back.
 */
using Optima.Common.Logic.Log;

namespace Optima.Common.View.Log
{
	public interface ILogOverviewView : ILogView, IPresentableView, IView, global::System.IDisposable, ICreationalView, IWorkView
	{
		OverviewLevel OverviewLevel { get; set; }

		bool AskForPath(ref string path);
	}
}
