/*
 * Unzips print data with StrUtils.UnZip, then copies the first lng bytes of the returned array
 * into a new array of exactly that length.
 */
using Optima.Common.Helpers;
using Optima.Printing.Abstractions.Services;

namespace PrintDecompression
{
    class ZipPrintDecompressor : IPrintDecompressor
    {
        public byte[] Decompress(byte[] data)
        {
            object obj;
            int lng;

            var decompressor = new StrUtils();
            decompressor.UnZip(data, out obj, out lng);
            var zipDataByteArray = new byte[lng];

            for (int i = 0; i < lng; i++)
            {
                zipDataByteArray[i] = ((byte[])obj)[i];
            }

            return zipDataByteArray;
        }
    }
}
