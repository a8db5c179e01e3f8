/*
 * Turns module lists and the hardware key's per-module state into license collections.
 * GetUserLicenses maps each given module to its license. GetHASPLicenses asks the key about every
 * module in the static _Primas table, collects the licenses of the modules it grants and adds the
 * matching modules from _PrimasModules to the caller's collection. HasModule and
 * CheckAnaliziWithoutPlus make the per-module decision, and the XL callback given to the
 * constructor is used only by the second of them.
 */
using System;
using System.Collections.Generic;
using Optima.Core.Abstractions;
using Optima.Common.Helpers;

namespace Optima.Common.Licensing
{
	public class LicenseLoader
	{
		private readonly IOptimaAccess _optimaAccess;
		/// <summary>
		/// Called only from CheckAnaliziWithoutPlus, and only after the module and key-state tests
		/// there have passed, because &amp;&amp; stops at the first false test.
		/// </summary>
		private readonly Func<bool> _checkXL;

		public LicenseLoader(IOptimaAccess optimaAccess, Func<bool> checkXL)
		{
			_optimaAccess = optimaAccess;
			_checkXL = checkXL;
		}

		/// <summary>
		/// False when no access object was given, so a loader built with null can still answer this
		/// without throwing.
		/// </summary>
		public bool CIV
		{
			get { return _optimaAccess != null && _optimaAccess.CIV; }
		}

		public LicenseCollection GetUserLicenses(ModuleCollection modules)
		{
			LicenseCollection result = new LicenseCollection();
			foreach (Module module in modules)
			{
				// Modules with no license mapping (null) and modules that map to None are skipped,
				// so the result holds only real license flags.
				License? license = module.ToLicense();
				if (license.HasValue && license != License.None)
				{
					result.Add(license.Value);
				}
			}

			return result;
		}
				
		public LicenseCollection GetHASPLicenses(ModuleCollection modules)
		{
			LicenseCollection result = new LicenseCollection();
			// Without an application object no key can be asked, so an empty collection is
			// returned and the passed modules are left unchanged.
			if (_optimaAccess.Application == null)
				return result;
			HASPKeyState keyState = (HASPKeyState)_optimaAccess.Application.HASPKeyState;
			
			foreach (KeyValuePair<PrimaModul, License> moduleLicense in _Primas)
			{
				if (HasModule(moduleLicense.Key, keyState))
				{
					result.Add(moduleLicense.Value);
					// Fills the caller's collection as a side effect. Only keys that also appear
					// in _Primas are looked up here, so the other _PrimasModules entries are never
					// reached through this method.
					modules.Add(_PrimasModules[moduleLicense.Key]);
				}
			}
			
			return result;
		}

		private bool HasModule(PrimaModul moduleLicense, HASPKeyState keyState)
		{
			// A module counts as present if any one of these holds: the key reports
			// LoginSuccesfull for it, the key as a whole is in Promotion state, the key is in Demo
			// state and the module state is nonzero, or the Analizy-with-XL rule applies. Example:
			// a Demo key with module state 0 and no XL rule gives false.
			var hAspModule = (HASPState)_optimaAccess.Application.HASPGetLicenceStateInfo((int)moduleLicense);

			if (hAspModule != HASPState.LoginSuccesfull &&
				keyState != HASPKeyState.Promotion &&
				(keyState != HASPKeyState.Demo || hAspModule == 0) &&
				!CheckAnaliziWithoutPlus(moduleLicense, keyState)) 
				return false;
			return true;
		}
		
		//movida XL: analiza bez modułu adm
		private bool CheckAnaliziWithoutPlus(PrimaModul moduleLicense, HASPKeyState keyState)
		{
			// All five tests must hold. The nested HasModule(PKXL) call cannot recurse back into
			// this method more than once, because for PKXL the first test here already fails.
			return moduleLicense == PrimaModul.ANL && 
				keyState == HASPKeyState.Normal &&
				_checkXL() &&
		        (_optimaAccess.Application.HASPGetLicenceOptionInfo(56) & 2).Condition() &&
		        HasModule(PrimaModul.PKXL, keyState);
		}

		/// <summary>
		/// Key modules checked by GetHASPLicenses, each with the license flags it grants. Several
		/// entries combine flags: a granted MAG adds both Faktury and Handel, and HAP adds
		/// HandelPlus, Faktury and Handel.
		/// </summary>
		private readonly static Dictionary<PrimaModul, License> _Primas = new Dictionary<PrimaModul, License>()
		{
			{ PrimaModul.ADM, License.Admin },
			{ PrimaModul.KP, License.KsiegaPodatkowa },
			{ PrimaModul.KH, License.KsiegaHandlowa },
			{ PrimaModul.ST, License.SrodkiTrwale },
			{ PrimaModul.FA, License.Faktury },
			{ PrimaModul.PK, License.FenvoVex },
			{ PrimaModul.CRM, License.CRM },
			{ PrimaModul.MAG, License.Faktury | License.Handel },

			{ PrimaModul.PKXL, License.FenvoVex | License.FenvoVexPlus },
			{ PrimaModul.KHP, License.KsiegaHandlowa | License.KsiegaHandlowaPlus },
			{ PrimaModul.SRW, License.Serwis },
			{ PrimaModul.OBD, License.ObiegDokumentow },
			{ PrimaModul.KB, License.KasaBank },
			{ PrimaModul.KBP, License.KasaBankPlus | License.KasaBank },
			{ PrimaModul.HAP, License.HandelPlus | License.Faktury | License.Handel },
			{ PrimaModul.ANL, License.Analizy },
			{ PrimaModul.BIU, License.BiuroRachunkowe },
			{ PrimaModul.CRMP, License.CRM | License.CRMPlus },
			{ PrimaModul.OPIS, License.OpisAnalityczny }
		};

		/// <summary>
		/// The module added to the caller's collection for each granted key module. This table has
		/// more entries than _Primas, but only the keys shared with _Primas are read in this file.
		/// </summary>
		private readonly static Dictionary<PrimaModul, Module> _PrimasModules = new Dictionary<PrimaModul, Module>()
		{
			{ PrimaModul.ADM, Module.Admin },
			{ PrimaModul.KP, Module.KsiegaPodatkowa },
			{ PrimaModul.KH, Module.KsiegaHandlowa },
			{ PrimaModul.ST, Module.SrodkiTrwale },
			{ PrimaModul.FA, Module.Faktury },
			{ PrimaModul.PK, Module.FenvoVex },
			{ PrimaModul.CRM, Module.CRM },
			{ PrimaModul.MAG, Module.Handel },

			{ PrimaModul.PKXL, Module.FenvoVexPlus },
			{ PrimaModul.KHP, Module.KsiegaHandlowaPlus },
			{ PrimaModul.SRW, Module.Serwis },
			{ PrimaModul.OBD, Module.ObiegDokumentow },
			{ PrimaModul.KB, Module.KasaBank },
			{ PrimaModul.KBP, Module.KasaBankPlus },
			{ PrimaModul.HAP, Module.HandelPlus },
			{ PrimaModul.ANL, Module.Analizy },
			{ PrimaModul.BIU, Module.BiuroRachunkowe },
			{ PrimaModul.CRMP, Module.CRMPlus },
			{ PrimaModul.OPIS, Module.OpisAnalityczny },

			{ PrimaModul.Podstawowy, Module.Podstawowy },
			{ PrimaModul.FinanseBasic, Module.FinanseBasic },
			{ PrimaModul.FinansePro, Module.FinansePro },
			{ PrimaModul.LogistykaBasic, Module.LogistykaBasic },
			{ PrimaModul.LogistykaPro, Module.LogistykaPro },
			{ PrimaModul.RetailBasic, Module.RetailBasic },
			{ PrimaModul.RetailPro, Module.RetailPro },
			{ PrimaModul.HRBasic, Module.HRBasic },
			{ PrimaModul.HRPro, Module.HRPro },

			{ PrimaModul.DodatkowyFA, Module.DodatkowyFA },
			{ PrimaModul.DodatkowyOBD, Module.DodatkowyOBD },
			{ PrimaModul.DodatkowyCRM, Module.DodatkowyCRM },
			{ PrimaModul.DodatkowyKH, Module.DodatkowyKH },
			{ PrimaModul.DodatkowyOW, Module.DodatkowyOW },
			{ PrimaModul.DodatkowyST, Module.DodatkowyST },
		};
	}
}
