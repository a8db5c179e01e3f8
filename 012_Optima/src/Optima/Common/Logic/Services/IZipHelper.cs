/*
 * Dual COM interface that zips or unzips one file; each call takes the source path, then the
 * target path.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Services
{
    [Guid("45CF1C03-006D-48d7-982D-3FD6489E88E4"),
     ComVisible(true),
     InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IZipHelper
    {
        void ZipFile(String fileToZip, String zippedFile);
        void UnzipFile(String fileToUnzip, String unzippedFile);
    }
}
