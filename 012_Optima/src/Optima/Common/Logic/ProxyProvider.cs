using System.Windows.Forms;
using CDNBase;
using Optima.Common;
using Optima.Common.Proxy;
using System.ServiceModel;

namespace Optima.Common.Logic
{
	/// <summary>
	/// ProxyProvider
	/// Klasa Providera Proxy
	/// </summary>	
	public class ProxyProvider : ProxyProviderBase
	{
		#region Konstruktor

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="applicationInfo"></param>
		internal ProxyProvider( IApplicationInfo applicationInfo )
			:base(applicationInfo)
		{}

		#endregion
	}
}
