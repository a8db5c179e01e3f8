/*
 * Runs each operation over a fresh RSync connection. A TCP client for the first listed address is
 * connected and authenticated with the authenticator's current session. If the server rejects that
 * session, the session is renewed and one new connection is tried. The action gets the package
 * stream, and the connection is closed in finally. Server error packages become the matching typed
 * exceptions, and other failures are wrapped as UnexpectedErrorException.
 */
using IBARDConnector.Authentication;
using IBARDConnector.Exceptions;
using RSyncLib;
using RSyncLib.Exceptions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Dalnerix.SSO.Client.Communication.Responses.SSO;

namespace IBARDConnector.RSync
{
	class RSyncExecutor
	{
		private readonly string _ip;
		private readonly int _port;
		private readonly bool _useSSL;

		private readonly IAuthenticator<string> _authenticator;
		private readonly IBARDService.IBARDEnvironment _ibardEnvironment;

		public RSyncExecutor(IList<AddresingService> ga, bool useSSL, IAuthenticator<string> authenticator, IBARDService.IBARDEnvironment ibardEnvironment)
		{
			// Only the first address is used. An empty list or a port that is not a number throws
			// here.
			_ip = ga[0].Host;
			_port = int.Parse(ga[0].Port);
			_useSSL = useSSL;
			_authenticator = authenticator;
			_ibardEnvironment = ibardEnvironment;
		}

		/// <summary>
		/// Returns a client that is not yet connected; CreateAuthenticatedStream does the
		/// connecting.
		/// </summary>
		public IRSyncClient Create()
		{
			return new RSyncTcpClient(_ip, _port, _useSSL, _ibardEnvironment);
		}

		private IRSyncClient CreateAuthenticatedStream()
		{
			try
			{
				IRSyncClient c = Create();
				c.Connect();
				c.Authenticate(_authenticator.Session);
				return c;
			}
			catch (ErrorPackageRecievedException e)
			{
				// Only InvalidSession gets a retry, and only one.
				if (e.RecievedPackage.ErrorCode == ErrorPackages.ErrorCode.InvalidSession)
				{
					try
					{
						_authenticator.RenewSession();
						IRSyncClient c = Create();
						c.Connect();
						c.Authenticate(_authenticator.Session);
						return c;
					}
					catch (ErrorPackageRecievedException ex)
					{
						if (ex.RecievedPackage.ErrorCode == ErrorPackages.ErrorCode.InvalidSession)
						{
							// A second InvalidSession after renewal becomes
							// UnauthorizedAccessException.
							throw new Exceptions.UnauthorizedAccessException("Unable to authenticate."); 
						}
					}
				}
				// Other error codes end here, and so does a retry that fails with a different
				// code. Either way, the first exception is what is rethrown.
				throw;
			}
		}
		
		public void Execute(Action<PackageOrientedStream> action)
		{
			try
			{
				IRSyncClient rSyncClient = CreateAuthenticatedStream();
				try
				{
					action(rSyncClient.ClientStream);
				}
				finally
				{
					rSyncClient.Close();
				}
			}
			catch (ErrorPackageRecievedException e)
			{
				// IdentifyRsyncException always throws. An exception thrown inside a catch block
				// is not caught by the sibling catch clauses, so the typed exception reaches the
				// caller.
				IdentifyRsyncException(e);
			}
			catch (Exceptions.UnauthorizedAccessException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new UnexpectedErrorException(e.Message);
			}
		}

		public T Execute<T>(Func<PackageOrientedStream, T> action)
		{
			try
			{
				IRSyncClient rSyncClient = CreateAuthenticatedStream();
				try
				{
					return action(rSyncClient.ClientStream);
				}
				finally
				{
					rSyncClient.Close();
				}
			}
			catch (ErrorPackageRecievedException e)
			{
				IdentifyRsyncException(e);
				// Never reached, since IdentifyRsyncException always throws. It only gives this
				// catch an exit path that the compiler accepts.
				throw;
			}
			catch (Exceptions.UnauthorizedAccessException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new UnexpectedErrorException(e.Message);
			}
		}


		public void IdentifyRsyncException(ErrorPackageRecievedException e)
		{
			// Checks the error codes in turn and maps each known code to its exception. Unknown
			// codes become UnexpectedErrorException with the original message.
			if (e.RecievedPackage.ErrorCode == ErrorPackages.ErrorCode.InvalidFilePathOrFileIsOpenedExclusively)
			{
				throw new FileAccesDeniedException(e.Message);
			}
			if (e.RecievedPackage.ErrorCode == ErrorPackages.ErrorCode.FileNotFound)
			{
				throw new FileNotFoundOnStorageException(e.Message);
			}
			if (e.RecievedPackage.ErrorCode == ErrorPackages.ErrorCode.CannotShareSynchronizedFile)
			{
				throw new CannotShareSynchronizedFileException(e.Message);
			}
			if (e.RecievedPackage.ErrorCode == ErrorPackages.ErrorCode.CannotShareToSelf)
			{
				throw new CannotShareToSelfException(e.Message);
			}
			if (e.RecievedPackage.ErrorCode == ErrorPackages.ErrorCode.CannotShareTwoFilesWithEqualNameToOneUser)
			{
				throw new CannotShareTwoFilesWithEqualNameToOneUserException(e.Message);
			}
			if (e.RecievedPackage.ErrorCode == ErrorPackages.ErrorCode.AccessDenied)
			{
				throw new OperationNotPermittedException(e.Message);
			}
			if (e.RecievedPackage.ErrorCode == ErrorPackages.ErrorCode.FileAlreadyExists)
			{
				throw new FileAlreadyExistsException(e.Message);
			}
			if (e.RecievedPackage.ErrorCode == ErrorPackages.ErrorCode.InternalServerError)
			{
				// The message carries the server's error id in place of the original text.
				throw new UnexpectedErrorException($"Internal server error occurred. RSync server, guid: {e.RecievedPackage.ErrorId}");
			}
			if (e.RecievedPackage.ErrorCode == ErrorPackages.ErrorCode.NotEnoughSpace)
			{
				throw new NotEnoughSpaceException(e.Message);
			}
			throw new UnexpectedErrorException(e.Message);
		}

	}
}
