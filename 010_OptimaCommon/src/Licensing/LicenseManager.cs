/*
 * Decides whether the current user may run a procedure, and with which access, by comparing the
 * licenses a LicenseRegistry requires for it with the licenses currently held.
 * GetCurrentLicenseCollection supplies the held set: either the user licenses fixed by
 * SetUserLicenses or a set reloaded from the hardware key through LicenseLoader. Until
 * SetUserLicenses has run, both stored sets report every license, so checks pass;
 * ClearUserLicenses returns to that state. A failed check can throw a message naming the procedure
 * and the licenses that would unlock it, and AllowInErpMode separately filters licenses by the ERP
 * edition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.ViewResources;
using g = Optima.Base.Abstractions.License;
using Optima.Core.Abstractions;
using Optima.ERP;

namespace Optima.Common.Licensing
{
	/// <summary>
	/// Providing information about user licenses.
	/// </summary>
	public class LicenseManager
	{
		private readonly LicenseRegistry _licenseRegistry;
		private readonly LicenseLoader _licenseLoader;

		private LicenseCollection _userLicenses;
		private LicenseCollection _haspLicenses;
		/// <summary>
		/// Set by SetUserLicenses and cleared by ClearUserLicenses. While it is false, UserLicenses
		/// and HASPLicenses ignore the stored collections.
		/// </summary>
		private bool _userLicensePreset;
		private readonly IOptimaAccess _optimaAccess;
        /// <summary>
        /// ReloadHASPLicences replaces this with the modules the key grants, so after a reload it
        /// no longer holds what SetUserLicenses was given.
        /// </summary>
        private ModuleCollection _modules = new ModuleCollection();
		private readonly ProcedureInfoManager _procedureInfoManager;

		public LicenseManager(LicenseRegistry licenseRegistry, LicenseLoader licenseLoader,
			ProcedureInfoManager procedureInfoManager, IOptimaAccess optimaAccess)
		{
			_licenseRegistry = licenseRegistry;
			_licenseLoader = licenseLoader;
			_procedureInfoManager = procedureInfoManager;
			_optimaAccess = optimaAccess;
		}

		public bool HasLicense(ProcedureId procId, NoLicenseAction noLicenseAction = NoLicenseAction.None,
			bool reloadHaspLicenses = true, g.LicensePlan? licensePlan = null)
		{
			// Starts at ChangeRecord. The private check may lower it to ViewRecord, but this
			// overload discards that result.
			ActionMode actionMode = ActionMode.ChangeRecord;
			return HasLicense(procId, noLicenseAction, reloadHaspLicenses, ref actionMode, licensePlan);
		}

		public bool HasLicense(ProcedureId procId, ref ActionMode actionMode)
		{
			return HasLicense(procId, NoLicenseAction.None, true, ref actionMode);
		}

		public bool HasLicense(ProcedureId procId, NoLicenseAction noLicenseAction, bool reloadHaspLicenses,
			ref ActionMode actionMode, g.LicensePlan? licensePlan = null)
		{
			return HasLicense(procId, noLicenseAction, reloadHaspLicenses, false, ref actionMode, licensePlan);
		}

		public bool HasLicense(ProcedureId procId, NoLicenseAction noLicenseAction, bool reloadHaspLicenses,
			bool discardAnalizy, ref ActionMode actionMode, g.LicensePlan? licensePlan = null)
		{
			// Only a Full result counts as true. A read-only grant is never considered here,
			// because false is passed for checkingForReadonly.
			var licenses = GetCurrentLicenseCollection(reloadHaspLicenses, discardAnalizy);
			LicenseType type = HasLicense(licenses, procId, noLicenseAction, ref actionMode, false, licensePlan);
			return type == LicenseType.Full;
		}

        public bool WouldHaveLicense(ProcedureId procId, NoLicenseAction noLicenseAction, ref ActionMode actionMode, ModuleCollection moduleCollection,
            g.LicensePlan? licensePlan = null)
        {
            // Builds a hypothetical license set from the given modules (their full collection,
            // keeping the perpetual-licensing modules that map to a license) instead of the stored
            // or key-based set. This allows a check for modules not yet assigned; with ThrowError
            // it can still throw.
            var licenses = new LicenseCollection(moduleCollection.GetFullModuleCollection().GetPerpetualLicensingModules().Select(m => m.ToLicense()).Where(l => l.HasValue).OfType<License>().ToArray());
            LicenseType type = HasLicense(licenses, procId, noLicenseAction, ref actionMode, false, licensePlan);
            return type == LicenseType.Full;
        }

        public LicenseType GetLicenseType(ProcedureId procId, NoLicenseAction noLicenseAction = NoLicenseAction.None,
			bool reloadHaspLicenses = true)
		{
			ActionMode actionMode = ActionMode.ChangeRecord;
			return GetLicenseType(procId, noLicenseAction, reloadHaspLicenses, ref actionMode);
		}

		public LicenseType GetLicenseType(ProcedureId procId, NoLicenseAction noLicenseAction,
			bool reloadHaspLicenses, ref ActionMode actionMode)
		{
			return GetLicenseType(procId, noLicenseAction, reloadHaspLicenses, false, ref actionMode);
		}

		public LicenseType GetLicenseType(ProcedureId procId, NoLicenseAction noLicenseAction,
			bool reloadHaspLicenses, bool discardAnalizy, ref ActionMode actionMode)
		{
			var licenses = GetCurrentLicenseCollection(reloadHaspLicenses, discardAnalizy);
			// Passes true for checkingForReadonly, so unlike HasLicense this overload can report
			// ReadOnly.
			return HasLicense(licenses, procId, noLicenseAction, ref actionMode, true);
		}

		public LicenseCollection GetCurrentLicenseCollection()
		{
			return GetCurrentLicenseCollection(true, false);
		}

		private LicenseCollection GetCurrentLicenseCollection(bool reloadHaspLicenses, bool discardAnalizy)
		{
			// With no application, or with a key below minimum, the held set is just None, so only
			// the LessThanMinimum branch of the inner check can grant access.
			if (_optimaAccess.Application == null)
				return new LicenseCollection(License.None);
			if((HASPKeyState)_optimaAccess.Application.HASPKeyState == HASPKeyState.LessThanMinimum)
				return new LicenseCollection(License.None);

			// The stored user licenses are used when no reload is wanted, in CIV mode, or when
			// nobody is logged in. Otherwise the key is read again on every call.
			if (!reloadHaspLicenses || _licenseLoader.CIV || !_optimaAccess.IsLoggedIn)
			{
				// Analizy is dropped from the collection before it is returned, so the caller's
				// check ignores that license.
				if (discardAnalizy)
					UserLicenses.Remove(License.Analizy);
				return UserLicenses;
			}

			
			ReloadHASPLicences();
			if (discardAnalizy)
				HASPLicenses.Remove(License.Analizy);

			return HASPLicenses;
		}

		private LicenseType HasLicense(LicenseCollection currentLicenses, ProcedureId procId,
			NoLicenseAction noLicenseAction, ref ActionMode actionMode, bool checkingForReadonly, g.LicensePlan? licensePlan = null)
		{
			// Both lookups throw ArgumentException for a procedure the registry does not know.
			LicenseCollection registeredLicenses = _licenseRegistry[procId];
			LicenseCollection registeredReadOnlyLicenses = _licenseRegistry.GetReadOnlyLicenses(procId);

			// The read-only step runs only if it was requested and the procedure registers
			// read-only licenses; otherwise the result is Full or None.
			checkingForReadonly &= (registeredReadOnlyLicenses.LicenseSet != License.None);

			// When a read-only check follows, the full check must not throw, so any error is left
			// to the read-only attempt. Example: with ThrowError, no full license and a matching
			// read-only license, the result is ReadOnly and no exception is thrown.
			NoLicenseAction noLicenseActionFull = checkingForReadonly 
				? NoLicenseAction.None 
				: noLicenseAction;

			if (HasLicense(registeredLicenses, currentLicenses, procId, noLicenseActionFull, licensePlan, ref actionMode))
			{
				return LicenseType.Full;
			}

			if (checkingForReadonly && HasLicense(registeredReadOnlyLicenses, currentLicenses, procId, noLicenseAction, licensePlan, ref actionMode))
			{
				return LicenseType.ReadOnly;
			}

			return LicenseType.None;
		}

		private bool HaveSameUserLicenses(LicenseCollection licenses)
		{
			// True when the held set, reloaded as GetCurrentLicenseCollection() does, shares any
			// license with the argument.
			return HasLicense(licenses, GetCurrentLicenseCollection());
		}

		private bool HasLicense(LicenseCollection registeredLicenses, LicenseCollection currentLicenses,
			ProcedureId procId, NoLicenseAction noLicenseAction, g.LicensePlan? licensePlan, ref ActionMode actionMode)
		{
			// Access is granted when the required and held licenses overlap, or outright when the
			// key is below minimum.
			if (HasLicense(registeredLicenses, currentLicenses) || (HASPKeyState)_optimaAccess.Application.HASPKeyState == HASPKeyState.LessThanMinimum)
			{
				// If the overlap disappears once SuppressAdmin is masked out of the held set, or
				// if the key is below minimum, the grant is view-only and actionMode becomes
				// ViewRecord.
				if (!HasLicense(registeredLicenses, new LicenseCollection(currentLicenses.LicenseSet & ~License.SuppressAdmin)) || (HASPKeyState)_optimaAccess.Application.HASPKeyState == HASPKeyState.LessThanMinimum)
					actionMode = ActionMode.ViewRecord;
				return true;
			}

			// Returns false without throwing unless the caller asked for ThrowError.
			ThrowExceptionForMissingLicenses(procId, noLicenseAction, licensePlan);
			return false;
		}

		private static bool HasLicense(LicenseCollection registeredLicenses, LicenseCollection currentLicenses)
		{
			return currentLicenses.ContainsAnyOf(registeredLicenses);
		}

		private void ThrowExceptionForMissingLicenses(ProcedureId procId,
			NoLicenseAction noLicenseAction, g.LicensePlan? licensePlan)
		{
			if (noLicenseAction == NoLicenseAction.ThrowError)
			{
				// The message carries the procedure's UI name and the names of the licenses
				// registered for it, formatted for the given plan or the current one.
				throw new OptimaMessageException(OptimaMessageId.Blad_klucza_sprzetowego_brak_Licencji,
					new MessageParameter(MessageParameters.P1, _procedureInfoManager.GetProcedure(procId).UiName),
					new MessageParameter(MessageParameters.P2, GetLicensesNames(_licenseRegistry[procId], licensePlan)));
			}
		}

		private string GetLicensesNames(IEnumerable<License> licenses, g.LicensePlan? licensePlan = null)
		{
			// A null plan falls back to the current plan of the access object.
			licensePlan = licensePlan ?? _optimaAccess.CurrentLicensePlan;
			// On the Optima plan, each required license is named by its own module; licenses with
			// no module are left out.
			if (licensePlan == g.LicensePlan.Optima)
				return string.Join(string.Format(" {0} ", CommonResources.License_Names_Join),
					licenses.Select(l => l.ToModule())
						.Where(m => m != null)
						.Select(m => m.Value.ToName())
						.ToArray());

			// On other plans, the names are those of subscription modules whose license covers
			// every bit of some required license, excluding None and Admin. For example, a
			// required Faktury is matched by any subscription module whose license includes the
			// Faktury flag. Duplicate names are removed.
			IEnumerable<string> candidates = new ModuleCollection(ModuleCollection.GetModules()).GetSubscriptionLicensingModules()
				.Select(m => new {Module = m, License = m.ToLicense()})
				.Where(x => x.License.HasValue &&
							x.License != License.None &&
							x.License != License.Admin &&
							licenses.Any(l => (x.License.Value & l) == l))
				.Select(x => x.Module.ToName())
				.Distinct();
			// Names are joined with the localized join word, padded by spaces on each side; no
			// match gives an empty string.
			return string.Join(string.Format(" {0} ", CommonResources.License_Names_Join), candidates);
		}

		public string GetLicensesNames(ProcedureId procId)
		{
			return GetLicensesNames(_licenseRegistry[procId]);
		}

		public bool HasLicense(License license)
		{
			return HaveSameUserLicenses(new LicenseCollection(license));
		}

		public bool HasLicenses(params License[] licenses)
		{
			LicenseCollection currentLicenses = GetCurrentLicenseCollection();
			// Every given license must be present; an empty argument list returns true.
			return licenses.All(currentLicenses.Contains);
		}

		public bool HasOnlyOneLicense(License license)
		{
			return GetCurrentLicenseCollection().ContainsOnly(license);
		}

		public bool HasAnyOfLicense(params License[] licenses)
		{
			return GetCurrentLicenseCollection().ContainsAnyOf(new LicenseCollection(licenses));
		}

		private static readonly ILog _logger = LogManager.GetLogger(typeof(LicenseManager));
		/// <summary>
		/// Ustalenie dostępności modułów dla użytkownika. Nadmieranie licencji jest niemożliwe.
		/// </summary>
		public void SetUserLicenses(ModuleCollection modules)
		{
			// In CIV mode the firm's module codes are read as a comma-separated string. Each code
			// is trimmed, and only codes known to _firmModuleDictionary become modules; unknown or
			// empty codes are ignored.
			if (_licenseLoader.CIV)
			{
				RegistryHelper registryHelper = new RegistryHelper();
				var licenses = registryHelper.FirmModules((OptimaAccess)_optimaAccess).Split(',');
				foreach (var license in licenses)
				{
					var l = license.Trim();
					if (!string.IsNullOrEmpty(l) && _firmModuleDictionary.ContainsKey(l))
					{
						Module module = _moduleDictionary[_firmModuleDictionary[l]];
						modules.Add(module);
					}
				}
			}
			else if (_optimaAccess.Application != null &&
					 _optimaAccess.Application.HASPGetLicenceStateInfo(1700) > 0)
			{
				modules.Add(Module.OpisAnalityczny);
			}


			// The flag is set before the loads below, so UserLicenses and HASPLicenses return the
			// stored sets from here on.
			_userLicensePreset = true;
			_userLicenses = _licenseLoader.GetUserLicenses(modules);
		    _modules = modules;
			// Must come last: outside CIV mode it replaces _modules with the modules the key
			// grants, overwriting the assignment just above.
			ReloadHASPLicences();
		}

		private void ReloadHASPLicences()
		{
			if (!_licenseLoader.CIV)
				_haspLicenses = _licenseLoader.GetHASPLicenses(_modules = new ModuleCollection());
		}

		public void ClearUserLicenses()
		{
			// With the flag off, UserLicenses and HASPLicenses both report every license again.
			_userLicensePreset = false;
			UserLicenses.Clear();
		}

		public bool OnlyAnalysisLicense
		{
			get {return HasOnlyOneLicense(License.Analizy);}
		}

		protected LicenseCollection UserLicenses
		{
			get
			{
				// Before any SetUserLicenses call every license is reported, so checks pass; each
				// call builds a new collection.
				if(!_userLicensePreset)
					return new LicenseCollection(LicenseExtensions.GetAllLicense());
				// A null stored set is replaced once by an empty one, which is then kept.
				return _userLicenses ?? (_userLicenses = new LicenseCollection());
			}
		}

	    protected LicenseCollection HASPLicenses
	    {
	        get
	        {
	            if (!_userLicensePreset)
	                return new LicenseCollection(LicenseExtensions.GetAllLicense());
	            return _haspLicenses ?? (_haspLicenses = new LicenseCollection());
	        }
	    }

		public LicenseLoader LicenseLoader
		{
			get { return _licenseLoader; }
		}

		public ModuleCollection Modules
		{
			get { return _modules; }
		}

		public bool HandelAny
		{
			get { return HasLicense(License.Handel) || HasLicense(License.HandelPlus); }
		}

        private static readonly Dictionary<string, FirmModule> _firmModuleDictionary = new Dictionary<string, FirmModule>()
        {
            { "OPIS", FirmModule.OpisAnalityczny }
        };

        private static readonly Dictionary<FirmModule, Module> _moduleDictionary = new Dictionary<FirmModule, Module>()
        {
            { FirmModule.OpisAnalityczny, Module.OpisAnalityczny }
        };

		/// <summary>
		/// Licenses usable in the ErpGp edition; AllowInErpMode requires any one of them.
		/// </summary>
		private static readonly LicenseCollection _allowedInGpLicenses = new LicenseCollection(License.KasaBank,
			License.KasaBankPlus,
			License.CRM,
			License.ObiegDokumentow,
			License.FenvoVexPlus);

		/// <summary>
		/// Licenses usable in the ErpBase edition; AllowInErpMode requires any one of them.
		/// </summary>
		private static readonly LicenseCollection _allowedInBaseLicenses = new LicenseCollection(License.KasaBank,
			License.KasaBankPlus,
			License.KsiegaHandlowa,
			License.KsiegaHandlowaPlus,
			License.SrodkiTrwale,
			License.FenvoVexPlus);

		/// <summary>
		/// Licenses usable in the ErpPkk edition; AllowInErpMode requires any one of them.
		/// </summary>
		private static readonly LicenseCollection _allowedInPortalPracownikaLicenses = new LicenseCollection(License.KasaBank,
			License.KasaBankPlus,
			License.KsiegaHandlowa,
			License.KsiegaHandlowaPlus,
			License.FenvoVexPlus);

		/// <summary>
		/// Weryfikuje czy dostęp do procedur w zakresie licencji jest dopuszczalny w trybie zasilanym z modułów 'Business Start' (GP->), 
		/// 'Enterprise Select' (Base->) lub 'Portal Pracownika' (PKK->). Pełna dostępność dozwolona bez ograniczeń.
		/// </summary>
		/// <param name="licenses">Licencje używane w procedurze.</param>
		public bool AllowInErpMode(params License[] licenses)
		{
			LicenseCollection licenseCollection = new LicenseCollection(licenses);
			// Full ERP allows everything. The other editions need a non-empty set that shares at
			// least one license with their list. Example: ErpGp with CRM is allowed but with
			// KsiegaHandlowa is not, and no arguments gives false outside full ERP.
			switch (ErpInfo.Type)
			{
				case ErpType.Erp:
					return true;
				case ErpType.ErpGp:
					return licenseCollection.LicenseSet != License.None && _allowedInGpLicenses.ContainsAnyOf(licenseCollection);
				case ErpType.ErpBase:
					return licenseCollection.LicenseSet != License.None && _allowedInBaseLicenses.ContainsAnyOf(licenseCollection);
				case ErpType.ErpPkk:
					return licenseCollection.LicenseSet != License.None && _allowedInPortalPracownikaLicenses.ContainsAnyOf(licenseCollection);
				default:
					// Any other edition value is rejected with an exception.
					throw new ArgumentOutOfRangeException();
			}
		}
		
	}
}
