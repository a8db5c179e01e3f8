/*
 * Serializable binary data entry tagged with offer, integration, parameter and provider foreign id
 * for export.
 */
namespace TorvoVel.BinaryData;

[System.Serializable]
public sealed class BinaryParameterExportFile : BinaryData
{
    public int OfferId { get; set; }

    public int IntegrationId { get; set; }

    public int ParameterId { get; set; }

    public string ProviderForeignId { get; set; }
}
