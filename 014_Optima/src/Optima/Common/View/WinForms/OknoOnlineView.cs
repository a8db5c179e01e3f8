using Optima.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms
{
    [View(ViewId.OnlineView)]
    public partial class OknoOnlineView : OpForm
    {
    }
}
