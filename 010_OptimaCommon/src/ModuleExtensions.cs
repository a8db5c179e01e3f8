/*
 * Static lookup tables translate a Module value into a display name, a PrimaModul code, License
 * flags, a FAS array index and its subscription relationships, and extension methods read one
 * table each. The tables are filled once by static field initialisers and nothing in this class
 * changes them afterwards. ToName and GetPrimaModul use the dictionary indexer, so a module
 * without an entry throws KeyNotFoundException. The other lookups use TryGetValue and fall back to
 * an empty array, null or Module.Unknown. The perpetual and subscription listing methods take no
 * table at all: they split the whole enum by numeric value around Module.Admin and
 * Module.DodatkowyST.
 */
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.ViewResources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common
{
    /// <summary>
    /// Stateless extension methods over Module, PrimaModul and ModuleCollection, backed by the
    /// static dictionaries below; every method reads these tables directly, so one edit to a table
    /// changes every lookup that uses it.
    /// </summary>
    public static class ModuleExtensions
    {
        /// <summary>
        /// Display name for each module, taken from CommonResources. Modules missing here, such as
        /// Admin and Detal, have no name, so ToName throws for them. Unlike the other tables this
        /// field is public and not readonly, so code elsewhere can replace or change it, and ToName
        /// reads whatever it holds at call time.
        /// </summary>
        public static IDictionary<Module, string> modulesNames = new Dictionary<Module, string>
        {
            {Module.KasaBank, CommonResources.ModuleExtensions_moduleTypes_KB},
            {Module.Faktury, CommonResources.ModuleExtensions_moduleTypes_FA},
            {Module.KsiegaPodatkowa, CommonResources.ModuleExtensions_moduleTypes_KP},
            {Module.KsiegaHandlowa, CommonResources.ModuleExtensions_moduleTypes_KH},
            {Module.SrodkiTrwale, CommonResources.ModuleExtensions_moduleTypes_ST},
            {Module.Handel, CommonResources.ModuleExtensions_moduleTypes_HA},
            {Module.FenvoVex, CommonResources.ModuleExtensions_moduleTypes_PK},
            {Module.Analizy, CommonResources.ModuleExtensions_moduleTypes_ANL},
            {Module.CRM, CommonResources.ModuleExtensions_moduleTypes_CRM},
            {Module.Serwis, CommonResources.ModuleExtensions_moduleTypes_SRW},
            {Module.ObiegDokumentow, CommonResources.ModuleExtensions_moduleTypes_ODK},
            {Module.BiuroRachunkowe, CommonResources.ModuleExtensions_ModuleName_BR},
            {Module.CRMPlus, CommonResources.ModuleExtensions_ModuleName_CRMP},
            {Module.HandelPlus, CommonResources.ModuleExtensions_ModuleName_HAP},
            {Module.FenvoVexPlus, CommonResources.ModuleExtensions_ModuleName_PKP},
            {Module.KasaBankPlus, CommonResources.ModuleExtensions_ModuleName_KBP},
            {Module.KsiegaHandlowaPlus, CommonResources.ModuleExtensions_ModuleName_KHP},
            {Module.OpisAnalityczny, CommonResources.ModuleExtensions_ModuleName_OA},
            {Module.Podstawowy, CommonResources.ModuleExtensions_ModuleName_Podstawowy},
            {Module.FinanseBasic, CommonResources.ModuleExtensions_ModuleName_FinanseBasic},
            {Module.FinansePro, CommonResources.ModuleExtensions_ModuleName_FinansePro},
            {Module.LogistykaBasic, CommonResources.ModuleExtensions_ModuleName_LogistykaBasic},
            {Module.LogistykaPro, CommonResources.ModuleExtensions_ModuleName_LogistykaPro},
            {Module.RetailBasic, CommonResources.ModuleExtensions_ModuleName_RetailBasic},
            {Module.RetailPro, CommonResources.ModuleExtensions_ModuleName_RetailPro},
            {Module.HRBasic, CommonResources.ModuleExtensions_ModuleName_HRBasic},
            {Module.HRPro, CommonResources.ModuleExtensions_ModuleName_HRPro},
            {Module.PodstawowyFA, CommonResources.ModuleExtensions_ModuleName_PodstawowyFA},
            {Module.PodstawowyKP, CommonResources.ModuleExtensions_ModuleName_PodstawowyKP},
            {Module.PodstawowyPK, CommonResources.ModuleExtensions_ModuleName_PodstawowyPK},
            {Module.FinanseBasicFA, CommonResources.ModuleExtensions_ModuleName_FinanseBasicFA},
            {Module.FinanseBasicKP, CommonResources.ModuleExtensions_ModuleName_FinanseBasicKP},
            {Module.FinanseProKHP, CommonResources.ModuleExtensions_ModuleName_FinanseProKHP},
            {Module.FinanseProST, CommonResources.ModuleExtensions_ModuleName_FinanseProST},
            {Module.LogistykaProHAP, CommonResources.ModuleExtensions_ModuleName_LogistykaProHAP},
            {Module.LogistykaProSRW, CommonResources.ModuleExtensions_ModuleName_LogistykaProSRW},
            {Module.RetailProHAP, CommonResources.ModuleExtensions_ModuleName_RetailProHAP},
            {Module.RetailProSRW, CommonResources.ModuleExtensions_ModuleName_RetailProSRW},
            {Module.HRProPKP, CommonResources.ModuleExtensions_ModuleName_HRProPKP},
            {Module.DodatkowyFA, CommonResources.ModuleExtensions_ModuleName_Extra_Faktury},
            {Module.DodatkowyOBD, CommonResources.ModuleExtensions_ModuleName_Extra_ObiegDokumentow},
            {Module.DodatkowyCRM, CommonResources.ModuleExtensions_ModuleName_Extra_CRM},
            {Module.DodatkowyKH, CommonResources.ModuleExtensions_ModuleName_Extra_KsiegaHandlowa},
            {Module.DodatkowyOW, CommonResources.ModuleExtensions_ModuleName_Extra_OperacjeWielofirmowe},
            {Module.DodatkowyST, CommonResources.ModuleExtensions_ModuleName_Extra_SrodkiTrwale},
        };

        /// <summary>
        /// Forward map from Module to PrimaModul, read by GetPrimaModul, and scanned in reverse by
        /// GetModule. All PrimaModul values here are distinct, so the reverse scan finds at most
        /// one key. Handel maps to MAG rather than a same-named code. The functionality modules
        /// such as PodstawowyFA or FinanseProKHP have no entry, so GetPrimaModul throws for them.
        /// </summary>
        private static readonly Dictionary<Module, PrimaModul> primaModulMap = new Dictionary<Module, PrimaModul>
        {
            {Module.Admin, PrimaModul.ADM},
            {Module.KsiegaPodatkowa, PrimaModul.KP},
            {Module.KsiegaHandlowa, PrimaModul.KH},
            {Module.SrodkiTrwale, PrimaModul.ST},
            {Module.Faktury, PrimaModul.FA},
            {Module.FenvoVex, PrimaModul.PK},
            {Module.CRM, PrimaModul.CRM},
            {Module.Handel, PrimaModul.MAG},
            {Module.FenvoVexPlus, PrimaModul.PKXL},
            {Module.KsiegaHandlowaPlus, PrimaModul.KHP},
            {Module.Serwis, PrimaModul.SRW},
            {Module.ObiegDokumentow, PrimaModul.OBD},
            {Module.KasaBank, PrimaModul.KB},
            {Module.KasaBankPlus, PrimaModul.KBP},
            {Module.HandelPlus, PrimaModul.HAP},
            {Module.Analizy, PrimaModul.ANL},
            {Module.BiuroRachunkowe, PrimaModul.BIU},
            {Module.CRMPlus, PrimaModul.CRMP},
            {Module.OpisAnalityczny, PrimaModul.OPIS},
            {Module.Podstawowy, PrimaModul.Podstawowy},
            {Module.FinanseBasic, PrimaModul.FinanseBasic},
            {Module.FinansePro, PrimaModul.FinansePro},
            {Module.LogistykaBasic, PrimaModul.LogistykaBasic},
            {Module.LogistykaPro, PrimaModul.LogistykaPro},
            {Module.RetailBasic, PrimaModul.RetailBasic},
            {Module.RetailPro, PrimaModul.RetailPro},
            {Module.HRBasic, PrimaModul.HRBasic},
            {Module.HRPro, PrimaModul.HRPro},
            {Module.DodatkowyFA, PrimaModul.DodatkowyFA},
            {Module.DodatkowyOBD, PrimaModul.DodatkowyOBD},
            {Module.DodatkowyCRM, PrimaModul.DodatkowyCRM},
            {Module.DodatkowyKH, PrimaModul.DodatkowyKH},
            {Module.DodatkowyOW, PrimaModul.DodatkowyOW},
            {Module.DodatkowyST, PrimaModul.DodatkowyST}
        };

        /// <summary>
        /// For each subscription module or subscription functionality, the perpetual-licence
        /// modules it corresponds to; read through GetPerpetualLicenseModulesForSubscriptionModule.
        /// FinansePro, LogistykaPro and RetailPro map to empty arrays, and their modules come only
        /// through their functionalities. For example, FinansePro lists FinanseProKHP and
        /// FinanseProST in subscriptionModuleFunctionalities, and these map here to
        /// KsiegaHandlowaPlus and SrodkiTrwale.
        /// </summary>
        private static readonly IDictionary<Module, Module[]> subscriptionMap = new Dictionary<Module, Module[]>
        {
            {
                Module.Podstawowy, new[]
                {
                    Module.KasaBankPlus
                }
            },
            {
                Module.PodstawowyFA, new[]
                {
                    Module.Faktury
                }
            },
            {
                Module.PodstawowyKP, new[]
                {
                    Module.KsiegaPodatkowa
                }
            },
            {
                Module.PodstawowyPK, new[]
                {
                    Module.FenvoVex
                }
            },
            {
                Module.FinanseBasic, new[]
                {
                    Module.KasaBankPlus
                }
            },
            {
                Module.FinanseBasicFA, new[]
                {
                    Module.Faktury
                }
            },
            {
                Module.FinanseBasicKP, new[]
                {
                    Module.KsiegaPodatkowa
                }
            },
            {
                Module.FinansePro, Array.Empty<Module>()
            },
            {
                Module.FinanseProKHP, new[]
                {
                    Module.KsiegaHandlowaPlus
                }
            },
            {
                Module.FinanseProST, new[]
                {
                    Module.SrodkiTrwale
                }
            },
            {
                Module.LogistykaBasic, new[]
                {
                    Module.KasaBankPlus,
                    Module.Handel
                }
            },
            {
                Module.LogistykaPro, Array.Empty<Module>()
            },
            {
                Module.LogistykaProHAP, new[]
                {
                    Module.HandelPlus
                }
            },
            {
                Module.LogistykaProSRW, new[]
                {
                    Module.Serwis
                }
            },
            {
                Module.RetailBasic, new[]
                {
                    Module.KasaBankPlus,
                    Module.Handel
                }
            },
            {
                Module.RetailPro, Array.Empty<Module>()
            },
            {
                Module.RetailProHAP, new[]
                {
                    Module.HandelPlus
                }
            },
            {
                Module.RetailProSRW, new[]
                {
                    Module.Serwis
                }
            },
            {
                Module.HRBasic, new[]
                {
                    Module.KasaBankPlus,
                    Module.FenvoVexPlus
                }
            },
            {
                Module.HRPro, new[]
                {
                    Module.KasaBankPlus,
                }
            },
            {
                Module.HRProPKP, new[]
                {
                    Module.FenvoVexPlus
                }
            },
            {
                Module.DodatkowyFA, new[]
                {
                    Module.KasaBankPlus,
                    Module.Faktury
                }
            },
            {
                Module.DodatkowyOBD, new[]
                {
                    Module.ObiegDokumentow
                }
            },
            {
                Module.DodatkowyCRM, new[]
                {
                    Module.CRMPlus
                }
            },
            {
                Module.DodatkowyKH, new[]
                {
                    Module.KasaBankPlus,
                    Module.KsiegaHandlowaPlus
                }
            },
            {
                Module.DodatkowyOW, new[]
                {
                    Module.BiuroRachunkowe
                }
            },
            {
                Module.DodatkowyST, new[]
                {
                    Module.SrodkiTrwale
                }
            }
        };

        /// <summary>
        /// Parent subscription module to the functionality modules that belong to it, e.g.
        /// Podstawowy to PodstawowyFA, PodstawowyKP and PodstawowyPK. LogistykaBasic, RetailBasic,
        /// HRBasic and the Dodatkowy modules have no entry. IsSubscriptionModuleFunctionality
        /// searches the value arrays, so adding a functionality here also makes that method return
        /// true for it.
        /// </summary>
        private static readonly IDictionary<Module, Module[]> subscriptionModuleFunctionalities = new Dictionary<Module, Module[]>()
        {
            {
                Module.Podstawowy, new[]
                {
                    Module.PodstawowyFA,
                    Module.PodstawowyKP,
                    Module.PodstawowyPK
                }
            },
            {
                Module.FinanseBasic, new[]
                {
                    Module.FinanseBasicFA,
                    Module.FinanseBasicKP
                }
            },
            {
                Module.FinansePro, new[]
                {
                    Module.FinanseProKHP,
                    Module.FinanseProST
                }
            },
            {
                Module.LogistykaPro, new[]
                {
                    Module.LogistykaProHAP,
                    Module.LogistykaProSRW
                }
            },
            {
                Module.RetailPro, new[]
                {
                    Module.RetailProHAP,
                    Module.RetailProSRW
                }
            },
            {
                Module.HRPro, new[]
                {
                    Module.HRProPKP
                }
            }
        };

        /// <summary>
        /// License flags that a module requires, combined with bitwise OR. A Plus module carries
        /// its base flag as well, e.g. KasaBankPlus gives KasaBankPlus | KasaBank. FinansePro,
        /// LogistykaPro and RetailPro are mapped to License.None, which ToLicense returns as a real
        /// value. That differs from the null it returns for a module with no entry. Example:
        /// LogistykaBasic gives KasaBankPlus | KasaBank | Faktury | Handel.
        /// </summary>
        private static readonly Dictionary<Module, License> licenseMap = new Dictionary<Module, License>
        {
            {Module.Analizy, License.Analizy},
            {Module.BiuroRachunkowe, License.BiuroRachunkowe},
            {Module.CRM, License.CRM},
            {Module.Detal, License.Detal},
            {Module.Faktury, License.Faktury},
            {Module.HandelPlus, License.HandelPlus | License.Faktury | License.Handel},
            {Module.KasaBank, License.KasaBank},
            {Module.KasaBankPlus, License.KasaBankPlus | License.KasaBank},
            {Module.KsiegaHandlowa, License.KsiegaHandlowa},
            {Module.KsiegaHandlowaPlus, License.KsiegaHandlowa | License.KsiegaHandlowaPlus},
            {Module.KsiegaPodatkowa, License.KsiegaPodatkowa},
            {Module.Handel, License.Faktury | License.Handel},
            {Module.ObiegDokumentow, License.ObiegDokumentow},
            {Module.FenvoVex, License.FenvoVex},
            {Module.FenvoVexPlus, License.FenvoVex | License.FenvoVexPlus},
            {Module.Serwis, License.Serwis},
            {Module.SrodkiTrwale, License.SrodkiTrwale},
            {Module.Admin, License.Admin},
            {Module.CRMPlus, License.CRM | License.CRMPlus},
            {Module.OpisAnalityczny, License.OpisAnalityczny},
            {Module.Podstawowy, License.KasaBankPlus | License.KasaBank},

            {Module.PodstawowyFA, License.Faktury},
            {Module.PodstawowyKP, License.KsiegaPodatkowa},
            {Module.PodstawowyPK, License.FenvoVex},

            {Module.FinanseBasic, License.KasaBankPlus | License.KasaBank | License.KsiegaPodatkowa},
            {Module.FinanseBasicFA, License.Faktury},
            {Module.FinanseBasicKP, License.KsiegaPodatkowa},

            {Module.FinansePro, License.None},
            {Module.FinanseProKHP, License.KsiegaHandlowa | License.KsiegaHandlowaPlus},
            {Module.FinanseProST, License.SrodkiTrwale},

            {Module.LogistykaBasic, License.KasaBankPlus | License.KasaBank | License.Faktury | License.Handel},
            {Module.LogistykaPro, License.None},
            {Module.LogistykaProHAP, License.HandelPlus | License.Faktury | License.Handel},
            {Module.LogistykaProSRW, License.Serwis},

            {Module.RetailBasic, License.KasaBankPlus | License.KasaBank | License.Faktury | License.Handel | License.Detal},
            {Module.RetailPro, License.None},
            {Module.RetailProHAP, License.HandelPlus | License.Faktury | License.Handel},
            {Module.RetailProSRW, License.Serwis},

            {Module.HRBasic, License.KasaBankPlus | License.KasaBank | License.FenvoVex | License.FenvoVexPlus},
            {Module.HRPro, License.KasaBankPlus | License.KasaBank},
            {Module.HRProPKP, License.FenvoVex | License.FenvoVexPlus },

            {Module.DodatkowyFA, License.KasaBankPlus | License.KasaBank | License.Faktury},
            {Module.DodatkowyOBD, License.ObiegDokumentow},
            {Module.DodatkowyCRM, License.CRM | License.CRMPlus},
            {Module.DodatkowyKH, License.KasaBankPlus | License.KasaBank | License.KsiegaHandlowa | License.KsiegaHandlowaPlus},
            {Module.DodatkowyOW, License.BiuroRachunkowe},
            {Module.DodatkowyST, License.SrodkiTrwale}
        };

        /// <summary>
        /// Position of each module in the FAS array, read by GetModuleFASArrayIndex as the integer
        /// value of ModuleIndexForFASArray. Handel maps to the Magazyn slot. Functionality modules
        /// such as FinanseBasicFA have no slot and give null.
        /// </summary>
        private static readonly Dictionary<Module, ModuleIndexForFASArray> moduleIndexesForFASArray = new Dictionary<Module, ModuleIndexForFASArray>
        {
            {Module.KsiegaPodatkowa, ModuleIndexForFASArray.KsiegaPodatkowa},
            {Module.KsiegaHandlowa, ModuleIndexForFASArray.KsiegaHandlowa},
            {Module.SrodkiTrwale, ModuleIndexForFASArray.SrodkiTrwale},
            {Module.Faktury, ModuleIndexForFASArray.Faktury},
            {Module.Handel, ModuleIndexForFASArray.Magazyn},
            {Module.FenvoVex, ModuleIndexForFASArray.FenvoVex},
            {Module.Analizy, ModuleIndexForFASArray.Analizy},
            {Module.CRM, ModuleIndexForFASArray.CRM},
            {Module.FenvoVexPlus, ModuleIndexForFASArray.FenvoVexPlus},
            {Module.KsiegaHandlowaPlus, ModuleIndexForFASArray.KsiegaHandlowaPlus},
            {Module.Detal, ModuleIndexForFASArray.Detal},
            {Module.BiuroRachunkowe, ModuleIndexForFASArray.BiuroRachunkowe},
            {Module.Serwis, ModuleIndexForFASArray.Serwis},
            {Module.ObiegDokumentow, ModuleIndexForFASArray.ObiegDokumentow},
            {Module.KasaBank, ModuleIndexForFASArray.KasaBank},
            {Module.KasaBankPlus, ModuleIndexForFASArray.KasaBankPlus},
            {Module.HandelPlus, ModuleIndexForFASArray.HandelPlus},
            {Module.Admin, ModuleIndexForFASArray.Admin},
            {Module.CRMPlus, ModuleIndexForFASArray.CRMPlus},
            {Module.OpisAnalityczny, ModuleIndexForFASArray.OpisAnalityczny},
            {Module.Podstawowy, ModuleIndexForFASArray.Podstawowy},
            {Module.FinanseBasic, ModuleIndexForFASArray.FinanseBasic},
            {Module.FinansePro, ModuleIndexForFASArray.FinansePro},
            {Module.LogistykaBasic, ModuleIndexForFASArray.LogistykaBasic},
            {Module.LogistykaPro, ModuleIndexForFASArray.LogistykaPro},
            {Module.RetailBasic, ModuleIndexForFASArray.RetailBasic},
            {Module.RetailPro, ModuleIndexForFASArray.RetailPro},
            {Module.HRBasic, ModuleIndexForFASArray.HRBasic},
            {Module.HRPro, ModuleIndexForFASArray.HRPro},
            {Module.DodatkowyFA, ModuleIndexForFASArray.DodatkowyFA},
            {Module.DodatkowyOBD, ModuleIndexForFASArray.DodatkowyOBD},
            {Module.DodatkowyCRM, ModuleIndexForFASArray.DodatkowyCRM},
            {Module.DodatkowyKH, ModuleIndexForFASArray.DodatkowyKH},
            {Module.DodatkowyOW, ModuleIndexForFASArray.DodatkowyOW},
            {Module.DodatkowyST, ModuleIndexForFASArray.DodatkowyST}
        };

        /// <summary>
        /// Adds the module only when condition is true, so a collection can be built from a series
        /// of calls without an if around each one; a false condition leaves the collection
        /// untouched.
        /// </summary>
        public static void AddIf(this ModuleCollection moduleCollection, Module module, bool condition)
        {
            if (condition)
            {
                moduleCollection.Add(module);
            }
        }

        public static bool IsSimpleModule(this Module module)
        {
            return module.In(Module.KasaBank, Module.Faktury, Module.Handel);
        }

        /// <summary>
        /// Returns the module itself, followed by its Plus variant for the four modules that have
        /// one. Handel gives [Handel, HandelPlus]. KasaBankPlus, or any module without a case,
        /// gives a one-element array containing only itself. The result always starts with the
        /// input module.
        /// </summary>
        public static Module[] GetBaseModules(this Module module)
        {
            // Capacity 2 because the list never grows past the input module plus one Plus variant.
            var result = new List<Module>(2)
            {
                module
            };

            switch (module)
            {
                case Module.Handel:
                    result.Add(Module.HandelPlus);
                    break;
                case Module.KsiegaHandlowa:
                    result.Add(Module.KsiegaHandlowaPlus);
                    break;
                case Module.FenvoVex:
                    result.Add(Module.FenvoVexPlus);
                    break;
                case Module.KasaBank:
                    result.Add(Module.KasaBankPlus);
                    break;
            }

            return result.ToArray();
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for any module missing from modulesNames, e.g.
        /// Admin; callers that may pass such modules must check first.
        /// </summary>
        public static string ToName(this Module module)
        {
            return modulesNames[module];
        }

        /// <summary>
        /// Selects by numeric value, not by any table: a module counts as perpetual when its value
        /// is greater than Admin and at most DodatkowyST. Where a new enum member falls relative to
        /// those two members decides its list. Admin itself is excluded here, and any value below
        /// Admin is in neither this list nor the subscription one.
        /// </summary>
        public static IEnumerable<Module> GetPerpetualLicensingModules()
        {
            return Enum.GetValues(typeof(Module))
                .ToArray<Module>()
                .Where(module => module <= Module.DodatkowyST && module > Module.Admin);
        }

        /// <summary>
        /// Complement of the perpetual range above Admin: every value greater than DodatkowyST,
        /// plus Admin itself. Values lower than Admin are still excluded. A value appears here
        /// exactly when it fails the perpetual test and is not below Admin.
        /// </summary>
        public static IEnumerable<Module> GetSubscriptionLicensingModules()
        {
            return Enum.GetValues(typeof(Module))
                .ToArray<Module>()
                .Where(module => module > Module.DodatkowyST || module == Module.Admin);
        }

        /// <summary>
        /// Uses the indexer, so a module without a PrimaModul entry throws KeyNotFoundException
        /// instead of returning a default.
        /// </summary>
        public static PrimaModul GetPrimaModul(this Module module)
        {
            return primaModulMap[module];
        }

        /// <summary>The module primaModulMap gives the key module; Module.Unknown when it gives none.</summary>
        public static Module GetModule(this PrimaModul primaModul)
        {
            // Linear scan over the forward map on each call; there is no reverse dictionary, so
            // cost grows with the number of entries in primaModulMap.
            foreach (var pair in primaModulMap)
                if (pair.Value == primaModul)
                    return pair.Key;
            // Reached when primaModul is not a value in primaModulMap, e.g. a code with no Module
            // counterpart.
            return Module.Unknown;
        }

        /// <summary>
        /// Returns the array stored in subscriptionMap itself, not a copy, so a caller writing into
        /// it would change the table for every later caller. A module mapped to an empty array,
        /// such as FinansePro, gives the same result as an unmapped one.
        /// </summary>
        public static Module[] GetPerpetualLicenseModulesForSubscriptionModule(this Module module)
        {
            return subscriptionMap.TryGetValue(module, out var result) 
                ? result 
                : Array.Empty<Module>();
        }

        /// <summary>
        /// Same shape as the lookup above: the stored array for a parent subscription module, e.g.
        /// HRPro gives [HRProPKP], or an empty array for any other module, including the
        /// functionalities themselves.
        /// </summary>
        public static Module[] GetSubscriptionModuleFunctionalities(this Module module)
        {
            return subscriptionModuleFunctionalities.TryGetValue(module, out var result)
                ? result
                : Array.Empty<Module>();
        }

        /// <summary>
        /// Checks every value array of subscriptionModuleFunctionalities. A child such as
        /// RetailProSRW gives true, while its parent RetailPro gives false, because parents appear
        /// only as keys.
        /// </summary>
        public static bool IsSubscriptionModuleFunctionality(this Module module)
        {
            return subscriptionModuleFunctionalities.Values.Any(functionalities => functionalities.Contains(module));
        }

        /// <summary>
        /// Three outcomes: the mapped flags, License.None for a mapped Pro module such as
        /// LogistykaPro, or null when the module has no entry. Callers must tell the last two
        /// apart.
        /// </summary>
        public static License? ToLicense(this Module module)
        {
            return licenseMap.TryGetValue(module, out var license) ? license : default(License?);
        }

        /// <summary>
        /// The enum value is cast to int to serve as the array position. Null means the module has
        /// no FAS slot, e.g. DodatkowyFA has one but PodstawowyKP does not.
        /// </summary>
        public static int? GetModuleFASArrayIndex(this Module module)
        {
            return moduleIndexesForFASArray.TryGetValue(module, out var moduleIndexForFASArray)
                ? (int)moduleIndexForFASArray
                : default(int?);
        }
    }
}
