/*
 * Contract for initializing iBard24, with an optional login prompt and login.
 */
namespace Optima.Common.View.IBard24.Interfaces
{
	public interface IIBard24Initializable
	{
		bool IBard24Initialize(string loginPrompt = "", string ibardLogin = "");
	}
}
