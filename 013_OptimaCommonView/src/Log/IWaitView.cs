/*
 * View contract that adds only a read/write IWait on top of the shared view interfaces.
 */
using System;
using Optima.Common.Logic.Log;

namespace Optima.Common.View.Log
{
	public interface IWaitView : IPresentableView, IView, IDisposable, ICreationalView
	{
		IWait Wait { get; set; }
	}
}
