/*
 * Login view contract: settable StartupParameters, a config-tree builder callback, and an
 * OnLoginSuccessful notification.
 */
using System;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.MainViewInterfaces
{
	public interface IViewForLogin {
		StartupParameters StartupParameters { get; set; }
		void OnLoginSuccessful();
		Action<IConfigTreeBuilder> BuildConfigTree { get; set; }
	}
}
