/*
 * Static helpers that copy a file from the server to the remote client, or back, through an
 * RDPFile object. The server-to-client wrapper passes destination before source, and the other
 * passes source before destination.
 */
using ADODB;
using Optima.Common;
using Optima.Common.DataAccess;
using Optima.Common.Enums;
using Optima.Common.Helpers;
using Optima.Common.Logic.Log;
using RDPFileLib;
using CDNBase;
using CDNBase.UIServices;
using Optima.Common.Logic;

namespace Optima.Common.Logic.Services
{
	public class RdpHumanity
	{
		public static void CopyFile_ServerToClient(RDPFile _rdp, string _source, string _destination)
		{
			_rdp.SaveFileToRemoteClient(_destination, _source);
		}

		public static void CopyFile_ClientToServer(RDPFile _rdp, string _source, string _destination)
		{
			_rdp.UploadFileFromRemoteClient(_source, _destination);
		}
	}
}
