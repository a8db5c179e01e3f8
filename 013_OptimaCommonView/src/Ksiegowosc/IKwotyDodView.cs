/*
 * View contract that exposes KwotyDodatkowe and IsDirty for reading, receives SzablonyDekretacji
 * and int-keyed column names through set-only properties, and carries a read/write Dokument and
 * OkresObrachunkowyId.
 */
using System.Collections.Generic;
using CDNBase;
using CDNHeal;
using CDNSchematy;

namespace Optima.Common.View.Ksiegowosc
{
	public interface IKwotyDodView : IComListView, IListView, IProceduralView, IView, global::System.IDisposable, IInitialableView, ISupportLogView, ICreationalView, IChangeableSessionView, ISessionView, ICanTrackSession, ILookupListView
	{
		ICollection KwotyDodatkowe { get; }

		IList<ISzablonDekretacji> SzablonyDekretacji { set; }

		bool IsDirty { get; }

		int SzablonID { get; }

		IDokKategoryzowany Dokument { get; set; }

		IDictionary<int, string> KolumnyRYC { set; }

		IDictionary<int, string> KolumnyKPR { set; }

		int OkresObrachunkowyId { get; set; }
	}
}
