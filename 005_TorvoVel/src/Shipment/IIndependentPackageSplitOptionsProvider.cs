/*
 * Gets package split options for a document and optional document type.
 */
namespace TorvoVel.Shipment;

public interface IIndependentPackageSplitOptionsProvider
{
    IndependentPackageSplitOptions GetOptions( int documentId, int? documentTypeId );
}
