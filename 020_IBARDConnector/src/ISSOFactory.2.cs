/*
 * Contract for a producer of ISSOClient instances through a Create call that takes no arguments.
 */
using Dalnerix.SSO.Client;
using Dalnerix.SSO.Client.Parameters;
using Dalnerix.SSO.Client.Requests.SSO;

namespace IBARDConnector
{
	interface ISSOFactory
	{
		ISSOClient Create();
	}
}
