/*
 * Wraps one dependency-injection scope, created by OptimaServices.CreateScope, and exposes domain
 * services resolved from that scope's provider. Each property resolves anew on every read through
 * GetRequiredService, which throws when the service is not registered. The owner must dispose the
 * instance to release the scope and its scoped services.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Optima.Common.Logic.AiAgent;
using Optima.Common.Logic.LicenseStateInfo;
using Optima.Common.Logic.Wydruki.Web.Services;
using Optima.Core.FixedAssets;
using Optima.Core.IKsiegowosc24;
using Optima.Core.KSeF.Exports;
using Optima.Core.KSeF.Imports.Abstractions;
using Optima.Core.KSeF.Imports.Service;
using Optima.Core.KSeF.Services;

namespace Optima.Common.Logic.ApiIntegration
{
	public class OptimaServiceScope : OptimaServiceAccessor, IDisposable
	{
		private readonly IServiceScope _scope;

		internal OptimaServiceScope(IServiceScope scope)
		{
			_scope = scope;
		}

		/// <summary>
		/// Resolving from the scope's provider means scoped registrations yield one instance per
		/// scope.
		/// </summary>
		protected override IServiceProvider ServiceProvider => _scope.ServiceProvider;

		public IFixedAssetsService FixedAssetsService => ServiceProvider.GetRequiredService<IFixedAssetsService>();

		public IPrintingHandler WebPrintingHandler => ServiceProvider.GetRequiredService<IPrintingHandler>();

		public IKSeFService KSeFService => ServiceProvider.GetRequiredService<IKSeFService>();

		public IHaMagExportService HaMagExportService => ServiceProvider.GetRequiredService<IHaMagExportService>();

		public IKSeFExportService KSeFExportService => ServiceProvider.GetRequiredService<IKSeFExportService>();

		public IKSeFMetadataService KSeFMetadataService => ServiceProvider.GetRequiredService<IKSeFMetadataService>();

		public IKSeFImportService KSeFImportService => ServiceProvider.GetRequiredService<IKSeFImportService>();

		/// <summary>
		/// Registered as scoped, so the first read in a scope chooses subscription or standard
		/// license state, and later reads in that scope return the same object.
		/// </summary>
		public ILicenseStateInfo LicenseStateInfo => ServiceProvider.GetRequiredService<ILicenseStateInfo>();

		public IKSeFAuthenticationService KSeFAuthenticationService => ServiceProvider.GetRequiredService<IKSeFAuthenticationService>();

		public IKSeFTokenService KSeFTokenService => ServiceProvider.GetRequiredService<IKSeFTokenService>();

		public IAiAgentService AiAgentService => ServiceProvider.GetRequiredService<IAiAgentService>();

		public IIKsiegowosc24Service IKsiegowosc24Service => ServiceProvider.GetRequiredService<IIKsiegowosc24Service>();

		/// <summary>
		/// After disposal, reading any property fails because the scope's provider is disposed.
		/// </summary>
		public void Dispose()
		{
			_scope.Dispose();
		}
	}
}
