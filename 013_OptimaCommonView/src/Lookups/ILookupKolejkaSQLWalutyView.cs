/*
 * Same SQL lookup, with an added SetBoldItems method that takes a list of strings from the caller.
 */
using System.Collections.Generic;

namespace Optima.Common.View.Lookups
{
	public interface ILookupKolejkaSQLWalutyView : ILookupKolejkaSQLView, IComListView, IListView, IProceduralView, IView, global::System.IDisposable, IInitialableView, ISupportLogView, ICreationalView, IChangeableSessionView, ISessionView, ICanTrackSession, ILookupListView
	{
		void SetBoldItems(IList<string> items);
	}
}
