/*
 * Declares one read-only string property, a system error code, for implementers to supply.
 */
namespace EvraNix.Service
{
    public interface IEvraNixSystemErrorCodeProvider
    {
        string SystemErrorCode { get; }
    }
}
