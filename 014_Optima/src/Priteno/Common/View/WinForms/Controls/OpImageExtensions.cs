using System.Drawing;
using System.IO;
using Optima.Common.Helpers;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpImage = Optima.Common.View.WinForms.Controls.OpImage;
namespace Priteno.Common.View.WinForms.Controls
{
  /// <summary>
  /// Klasa metod rozszerzających obiektu typu Image
  /// </summary>
  public static class OpImageExtensions
  {
    /// <summary>
    /// Ładuje nowy obrazek i zwalnia zasoby ostatniego
    /// </summary>
    /// <param name="imageControl">Kontrolka zawierająca obraz</param>
    /// <param name="imageLocation">Lokalizacja nowego pliku</param>
    public static void LoadNewAndDisposeOld(this OpImage imageControl, string imageLocation)
    {
      // A null control is a no-op, and the file is not opened.
      if (imageControl == null) return;
      Image oldImage = imageControl.ImageBase;
      // Loaded before the swap. If loading throws, the control keeps its old image.
      Image newImage = Image.FromFile(imageLocation);
      imageControl.ImageBase = newImage;
      // Disposed only after the new image is assigned, so the control never holds a disposed
      // image.
      if (oldImage != null) oldImage.DisposeIfNotNull();
    }

    /// <summary>
    /// Ładuje nowy obrazek (z cachem) i zwalnia zasoby ostatniego
    /// </summary>
    /// <param name="imageControl">Kontrolka zawierająca obraz</param>
    /// <param name="imageLocation">Lokalizacja ostatniego pliku</param>
    public static void LoadCacheAndDisposeOld(this OpImage imageControl, string imageLocation)
    {
      if (imageControl == null) return;
      Image oldImage = imageControl.ImageBase;
      //dodajemy obrazek do tymczasowej lokalizacji, aby uniknąć błędu o dużym rozmiarze palety.
      string tempFileName = Path.Combine(PathHelper.GetTempPathWithCreateIfDoesNotExist(),
        System.Guid.NewGuid() + Path.GetExtension(imageLocation));
      File.Copy(imageLocation, tempFileName);
      Image newImage = Image.FromFile(tempFileName);

      imageControl.ImageBase = newImage;
      if (oldImage != null) oldImage.DisposeIfNotNull();

      // Not reached if anything above throws, so the temp copy then stays.
      FileHelper.DeleteFile(tempFileName, true);
    }
  }
}
