/*
 * Converts a PrintoutFileFormat to FileFormat; only Pdf has a counterpart, and every other value
 * falls through to NotImplementedException.
 */
using Dalnerix.BI.sPrint.Integration.Models;
using Optima.Printing.Enums;
using System;

namespace FileFormatConversions
{
    internal static class FileFormatExtensions
    {
        internal static FileFormat ToFileFormat(this PrintoutFileFormat printoutFileFormat)
        {
            switch (printoutFileFormat)
            {
                case PrintoutFileFormat.Pdf:
                    return FileFormat.Pdf;
            }

            throw new NotImplementedException();
        }
    }
}
