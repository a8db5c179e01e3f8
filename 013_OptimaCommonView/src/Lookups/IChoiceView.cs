/*
 * Lookup that adds four read/write strings: Caption, Header, MessageProperty and MessageValue.
 */
namespace Optima.Common.View.Lookups
{
	public interface IChoiceView : IBaseLookupView, ISessionView, ILockSupportView, IProceduralView, IView, global::System.IDisposable
	{
		string Caption { get; set; }

		string Header { get; set; }

		string MessageProperty { get; set; }

		string MessageValue { get; set; }
	}
}
