/*
 * List lookup driven by a read/write Sql string and ConfigDB flag. Text is set-only, and values
 * come back through the read-only ResultValue and ViewValue.
 */
namespace Optima.Common.View.Lookups
{
	public interface ILookupKolejkaSQLView : IComListView, IListView, IProceduralView, IView, global::System.IDisposable, IInitialableView, ISupportLogView, ICreationalView, IChangeableSessionView, ISessionView, ICanTrackSession, ILookupListView
	{
		string Sql { get; set; }

		bool ConfigDB { get; set; }

		string Text { set; }

		string ResultValue { get; }

		string ViewValue { get; }

		bool ShowSaveButton { get; set; }

		string FileName { get; set; }
	}
}
