/*
 * Save result that can format a validation error for a given object.
 */
namespace TorvoVel.Main;

public interface ISaveResultWithValidationError : ISaveResult
{
    string FormatValidationError( int? objectId, int? objectTypeId, string objectCode );
}
