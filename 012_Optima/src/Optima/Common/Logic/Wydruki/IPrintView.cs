/*
 * Crystal and XML editors and previews by file spec, plus a .NET Crystal preview.
 */
namespace Optima.Common.Logic.Wydruki
{
    public interface IPrintView
    {
        void ShowCrystalEditor(string fSpec);
        void ShowCrystalPreview_NET(Wydruk printOut, object reportDocument);
        void ShowXMLEditor(string fSpec);
        void ShowXMLPreview(string fSpec);
    }
}
