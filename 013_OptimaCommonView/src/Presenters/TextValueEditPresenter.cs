/*
 * Binds an ITextValueEditView to BasicEditPresenter's edit behaviour without adding anything.
 */
namespace Optima.Common.View.Presenters
{
    public class TextValueEditPresenter : BasicEditPresenter<ITextValueEditView>
    {
        public TextValueEditPresenter(ITextValueEditView view)
            : base(view)
        {
        }
    }
}
