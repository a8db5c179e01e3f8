/*
 * Maps each procedure to its full and read-only license collections, built once from procedure
 * infos; an unknown procedure makes either lookup throw.
 */
using System;
using System.Collections.Generic;
using Optima.Common.ViewResources;

namespace Optima.Common.Licensing
{
	public class LicenseRegistry
	{
		private readonly IDictionary<ProcedureId, LicenseCollection> _licenses;
		private readonly IDictionary<ProcedureId, LicenseCollection> _readOnlyLicenses;

		public LicenseRegistry(IEnumerable<ProcedureInfo> procedureInfos)
		{
			// ProcedureId.None is preset with empty collections in both maps, so it can be looked
			// up even when no info lists it.
			_licenses = new SortedDictionary<ProcedureId, LicenseCollection>
						{
							{ ProcedureId.None, new LicenseCollection() }
						};

			_readOnlyLicenses = new SortedDictionary<ProcedureId, LicenseCollection>
						{
							{ ProcedureId.None, new LicenseCollection() }
						};

			foreach (ProcedureInfo procedureInfo in procedureInfos)
			{
				// A later info with the same id overwrites an earlier one in both maps.
				_licenses[procedureInfo.ProcId] = new LicenseCollection(procedureInfo.Licenses);
				_readOnlyLicenses[procedureInfo.ProcId] = new LicenseCollection(procedureInfo.ReadOnlyLicenses);
			}
		}

		/// <summary>
		/// Throws ArgumentException with a localized message naming the procedure when it is
		/// missing, rather than returning null.
		/// </summary>
		public LicenseCollection this[ProcedureId procId]
		{
			get
			{
				LicenseCollection license;
				if (_licenses.TryGetValue(procId, out license))
					return license;
				throw new ArgumentException(string.Format(CommonResources.LicenseRegistry_NoLicenseForProcedure, procId),
											"procId");
			}
		}

		public LicenseCollection GetReadOnlyLicenses(ProcedureId procId)
		{
			LicenseCollection license;
			if (_readOnlyLicenses.TryGetValue(procId, out license))
				return license;
			throw new ArgumentException(string.Format(CommonResources.LicenseRegistry_NoReadOnlyLicenseForProcedure, procId),
				"procId");
		}
	}
}
