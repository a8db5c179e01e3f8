/*
 * Exposes a settable list of binary parameter files to be exported.
 */
using System.Collections.Generic;

namespace TorvoVel.BinaryData;

public interface IBinaryParameterExportHandoff
{
    IList<BinaryParameterExportFile> ExportBinaryParameterFiles { get; set; }
}
