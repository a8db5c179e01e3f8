using System;
using System.Collections.Generic;

namespace TorvoVel.Authorization.Implementation
{
	/// <summary>
	/// Klasa przechowuje informacje o licencji programu
	/// </summary>
	public class WmsLicence : IWmsLicence
	{
		/// <inheritdoc/>
		public string CustomerCode { get; set; }

		/// <inheritdoc/>
		public string InstanceName { get; set; }

		/// <inheritdoc/>
		public int AvailableLicenses { get; set; }

		/// <inheritdoc/>
		public int SessionExpiretionInSeconds { get; set; }

		/// <inheritdoc/>
		public int CourierCount { get; set; }

		/// <inheritdoc/>
		public DateTime CourierExpirationDate { get; set; }

		/// <inheritdoc/>
		public DateTime ExpiretionDate { get; set; }

		/// <inheritdoc/>
		public bool IsDemo { get; set; }

		/// <inheritdoc/>
		public bool AIPremium { get; set; }

		/// <inheritdoc/>
		public int AIPremiumAvailableLicenses { get; set; }

		/// <inheritdoc/>
		public List<ISuperUser> SuperUsers { get; set; }
	}
}
