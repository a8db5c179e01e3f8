/*
 * IMultiListView and lookup list exposing DataOd, DataDo and a FiltrData flag.
 */
using System;

namespace Optima.Common.View
{
	public interface IRejestrOperacjiListaView : IMultiListView, ILookupListView
	{
		DateTime DataOd { get;}
		DateTime DataDo { get; }
		bool FiltrData { get;}
	}
}
