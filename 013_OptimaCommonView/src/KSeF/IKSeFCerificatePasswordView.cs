/*
 * View contract that exposes only a read-only SecureString Password and a SavePassword flag.
 */
using System;
using System.Security;
using Optima.Common.View;

namespace Optima.Common.View.KSeF
{
	public interface IKSeFCerificatePasswordView : IInitialableView, IProceduralView, IView, IDisposable, ISecurePassword
	{
		SecureString Password { get; }

		bool SavePassword { get; }
	}
}
