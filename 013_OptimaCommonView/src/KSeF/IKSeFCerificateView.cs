/*
 * Has the same members as IKSeFCerificateOfflineView: two file names, a SecureString Password and
 * SavePassword.
 */
using System;
using System.Security;
using Optima.Common.View;

namespace Optima.Common.View.KSeF
{
	public interface IKSeFCerificateView : IInitialableView, IProceduralView, IView, IDisposable, ISecurePassword
	{
		string CrtFileName { get; set; }

		string KeyFileName { get; set; }

		SecureString Password { get; }

		bool SavePassword { get; }
	}
}
