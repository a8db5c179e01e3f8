/*
 * View contract holding an int AuthenticationMethod and a string Token, both read/write.
 */
using System;
using Optima.Common.View;

namespace Optima.Common.View.KSeF
{
	public interface IKSeFAuthenticationMethodView : IInitialableView, IProceduralView, IView, IDisposable, ISecurePassword
	{
		int AuthenticationMethod { get; set; }

		string Token { get; set; }
	}
}
