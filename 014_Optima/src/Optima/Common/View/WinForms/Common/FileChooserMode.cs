/*
 * Tells a file chooser whether to open a file, save a file or pick a folder.
 */
namespace Optima.Common.View.WinForms.Common
{
  public enum FileChooserMode
  {
    Open,
  
    Save,

    Folder
  }
}
