/*
 * Shapes imported binary parameters: a handoff lists parameters, each with an optional parameter
 * id and file values holding name, content type, raw bytes and provider id or URL.
 */
using System.Collections.Generic;

namespace TorvoVel.BinaryData;

public interface IBinaryParameterImport
{
    int? ParameterId { get; }

    IList<IBinaryParameterImportValue> Values { get; }
}

public interface IBinaryParameterImportHandoff
{
    IList<IBinaryParameterImport> BinaryParameters { get; }
}

public interface IBinaryParameterImportValue
{
    string FileName { get; }

    string ContentType { get; }

    byte[] Content { get; }

    string ProviderFileId { get; }

    string ProviderUrl { get; }
}
