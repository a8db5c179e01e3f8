/*
 * View contract with read/write certificate and key file names, a read-only SecureString Password
 * and a read-only SavePassword flag.
 */
using System;
using System.Security;
using Optima.Common.View;

namespace Optima.Common.View.KSeF
{
	public interface IKSeFCerificateOfflineView : IInitialableView, IProceduralView, IView, IDisposable, ISecurePassword
	{
		string CrtFileName { get; set; }

		string KeyFileName { get; set; }

		SecureString Password { get; }

		bool SavePassword { get; }
	}
}
