/*
 * Adds nothing to DocumentEditPresenter except requiring views of type IDokumentWithObdEdycjaView.
 */
namespace Optima.Common.View.Presenters.Logistyka
{
	using Optima.Common.View.Logistyka;

	public abstract class DocumentWithObdEditPresenter<T> : DocumentEditPresenter<T> where T : IDokumentWithObdEdycjaView
	{
		protected DocumentWithObdEditPresenter(T view) : base(view) { }
	}
}
