/*
 * Edit view holding a Haslo string, set up by Init with zabezpieczony and haslo.
 */
namespace Optima.Common.View
{
    public interface IZabezpieczenieEdycjiAnalizyView : IEditView, IEditByKeyView
    {
        string Haslo { set; get; }
        bool WindowAccepted { get;}
        void Init(bool zabezpieczony, string haslo);
    }
}
