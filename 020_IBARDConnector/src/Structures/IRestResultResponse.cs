/*
 * Shape of a REST reply that carries a numeric result code and a message.
 */
namespace IBARDConnector.Structures
{
	internal interface IRestResultResponse
	{
		int Code { get; }
		string Message { get; }
	}
}
