// IZaszyfrowaneWydrukiListaView: missing from the first commit; written from its one user, ZaszyfrowaneWydrukiListaView
// (the list of encrypted printout files, registered in CommonViewInit). No presenter reads it, so it adds no member to IView.
namespace Optima.Common.View.WinForms.Wydruki
{
    public interface IZaszyfrowaneWydrukiListaView : IView
    {
    }
}
