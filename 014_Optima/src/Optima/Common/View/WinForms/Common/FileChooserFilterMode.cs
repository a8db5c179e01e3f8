/*
 * Names the filter kind a file chooser uses: Custom, Txt or Xml.
 */
namespace Optima.Common.View.WinForms.Common
{
  public enum FileChooserFilterMode
  {
    Custom,

    Txt,

    Xml
  }
}
