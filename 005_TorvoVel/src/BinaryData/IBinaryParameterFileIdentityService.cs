/*
 * Reads and stores a foreign id keyed by offer, integration, parameter and binary data id.
 */
namespace TorvoVel.BinaryData;

public interface IBinaryParameterFileIdentityService
{
    string GetForeignId( int offerId, int integrationId, int parameterId, int binaryDataId );

    void SaveForeignId( int offerId, int integrationId, int parameterId, int binaryDataId, string foreignId );
}
