/*
 * Translates InformationModule values to and from the Module and License enumerations, and to
 * localized display names. ToModule and ToLicense map each handled value to the member of the same
 * name and throw on the rest. FromModule and FromLicense fold the Plus variants back onto the base
 * value, so a round trip that starts from a Plus member ends on the base member. FromModule throws
 * on unmatched input, while FromLicense returns null. Names come from a static table filled once
 * at type initialization, and SupportedInformationModules yields the enumeration minus three
 * excluded values.
 */
using Optima.Common.Licensing;
using Optima.Common.ViewResources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common
{
    public static class InformationModuleExtensions
    {
        /// <summary>
        /// Filled once, when the class is first used, so each resource string is read at that
        /// moment and every later ToName call returns the same strings. The table has twelve
        /// entries, one more than ToModule and ToLicense handle: BiuroRachunkowe has a name here
        /// but no case in either switch.
        /// </summary>
        private static readonly IDictionary<InformationModule, string> InformationModuleNames = new Dictionary<InformationModule, string>
                                       {
                                           { InformationModule.KasaBank, CommonResources.ModuleExtensions_moduleTypes_KB },
                                           { InformationModule.Faktury, CommonResources.ModuleExtensions_moduleTypes_FA },
                                           { InformationModule.KsiegaPodatkowa, CommonResources.ModuleExtensions_moduleTypes_KP },
                                           { InformationModule.KsiegaHandlowa, CommonResources.ModuleExtensions_moduleTypes_KH },
                                           { InformationModule.SrodkiTrwale, CommonResources.ModuleExtensions_moduleTypes_ST },
                                           { InformationModule.Handel, CommonResources.ModuleExtensions_moduleTypes_HA },
                                           { InformationModule.FenvoVex, CommonResources.ModuleExtensions_moduleTypes_PK },
                                           { InformationModule.Analizy, CommonResources.ModuleExtensions_moduleTypes_ANL },
                                           { InformationModule.CRM, CommonResources.ModuleExtensions_moduleTypes_CRM },
                                           { InformationModule.Serwis, CommonResources.ModuleExtensions_moduleTypes_SRW },
                                           { InformationModule.ObiegDokumentow, CommonResources.ModuleExtensions_moduleTypes_ODK },
                                           { InformationModule.BiuroRachunkowe, CommonResources.ModuleExtensions_moduleTypes_BR }
                                       };
        /// <summary>
        /// Maps each of the eleven handled values to the Module member of the same name.
        /// BiuroRachunkowe, and any value cast from an undefined number, reach default and throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Module ToModule(this InformationModule informationModule)
        {
            switch (informationModule)
            {
                case InformationModule.KasaBank:
                    return Module.KasaBank;

                case InformationModule.Faktury:
                    return Module.Faktury;

                case InformationModule.KsiegaPodatkowa:
                    return Module.KsiegaPodatkowa;

                case InformationModule.KsiegaHandlowa:
                    return Module.KsiegaHandlowa;

                case InformationModule.SrodkiTrwale:
                    return Module.SrodkiTrwale;

                case InformationModule.Handel:
                    return Module.Handel;

                case InformationModule.FenvoVex:
                    return Module.FenvoVex;

                case InformationModule.Analizy:
                    return Module.Analizy;

                case InformationModule.CRM:
                    return Module.CRM;

                case InformationModule.Serwis:
                    return Module.Serwis;

                case InformationModule.ObiegDokumentow:
                    return Module.ObiegDokumentow;

                default:
                    throw new ArgumentOutOfRangeException("informationModule");
            }
        }

        /// <summary>
        /// Not declared as an extension method, so it is called as
        /// InformationModuleExtensions.FromModule(module). Base and Plus members map to one value:
        /// Module.HandelPlus gives InformationModule.Handel, and ToModule then returns
        /// Module.Handel, so the Plus distinction is lost.
        /// </summary>
        public static InformationModule FromModule(Module module)
        {
            switch (module)
            {
                case Module.KsiegaPodatkowa:
                    return InformationModule.KsiegaPodatkowa;

                case Module.KsiegaHandlowa:
                case Module.KsiegaHandlowaPlus:
                    return InformationModule.KsiegaHandlowa;

                case Module.SrodkiTrwale:
                    return InformationModule.SrodkiTrwale;

                case Module.Faktury:
                    return InformationModule.Faktury;

                case Module.Handel:
                case Module.HandelPlus:
                    return InformationModule.Handel;

                case Module.FenvoVex:
                case Module.FenvoVexPlus:
                    return InformationModule.FenvoVex;

                case Module.CRM:
                case Module.CRMPlus:
                    return InformationModule.CRM;

                case Module.Analizy:
                    return InformationModule.Analizy;

                case Module.Serwis:
                    return InformationModule.Serwis;

                case Module.ObiegDokumentow:
                    return InformationModule.ObiegDokumentow;

                case Module.KasaBank:
                case Module.KasaBankPlus:
                    return InformationModule.KasaBank;

                // None is named explicitly but shares default with every Module not listed above,
                // such as Admin or Detal, and all of them throw ArgumentOutOfRangeException.
                case Module.None:
                default:
                    throw new ArgumentOutOfRangeException("module");
            }
        }

        /// <summary>
        /// Same shape as ToModule but onto License, so the same values are handled and the same
        /// ones throw.
        /// </summary>
        public static License ToLicense(this InformationModule informationModule)
        {
            switch (informationModule)
            {
                case InformationModule.KasaBank:
                    return License.KasaBank;

                case InformationModule.Faktury:
                    return License.Faktury;

                case InformationModule.KsiegaPodatkowa:
                    return License.KsiegaPodatkowa;

                case InformationModule.KsiegaHandlowa:
                    return License.KsiegaHandlowa;

                case InformationModule.SrodkiTrwale:
                    return License.SrodkiTrwale;

                case InformationModule.Handel:
                    return License.Handel;

                case InformationModule.FenvoVex:
                    return License.FenvoVex;

                case InformationModule.Analizy:
                    return License.Analizy;

                case InformationModule.CRM:
                    return License.CRM;

                case InformationModule.Serwis:
                    return License.Serwis;

                case InformationModule.ObiegDokumentow:
                    return License.ObiegDokumentow;

                default:
                    throw new ArgumentOutOfRangeException("informationModule");
            }
        }

        /// <summary>
        /// Unlike FromModule, this never throws: licenses with no InformationModule counterpart
        /// give null, so callers must check HasValue. Plus licenses fold onto the base value, e.g.
        /// License.KasaBankPlus gives KasaBank.
        /// </summary>
        public static InformationModule? FromLicense(License license)
        {
            switch (license)
            {
                case License.HandelPlus:
                    return InformationModule.Handel;

                case License.KasaBank:
                case License.KasaBankPlus:
                    return InformationModule.KasaBank;

                case License.ObiegDokumentow:
                    return InformationModule.ObiegDokumentow;

                case License.Serwis:
                    return InformationModule.Serwis;

                case License.KsiegaPodatkowa:
                    return InformationModule.KsiegaPodatkowa;

                case License.KsiegaHandlowa:
                case License.KsiegaHandlowaPlus:
                    return InformationModule.KsiegaHandlowa;

                case License.SrodkiTrwale:
                    return InformationModule.SrodkiTrwale;

                case License.Faktury:
                    return InformationModule.Faktury;

                case License.Handel:
                    return InformationModule.Handel;

                case License.FenvoVex:
                case License.FenvoVexPlus:
                    return InformationModule.FenvoVex;

                case License.Analizy:
                    return InformationModule.Analizy;

                case License.CRM:
                case License.CRMPlus:
                    return InformationModule.CRM;

                // License.BiuroRachunkowe yields null even though InformationModule has a member
                // of that name. None, Admin, Detal and any unlisted license yield null too.
                case License.None:
                case License.Admin:
                case License.Detal:
                case License.BiuroRachunkowe:
                default:
                    return null;
            }
        }

        /// <summary>
        /// A value missing from InformationModuleNames, such as one cast from an undefined number,
        /// makes the indexer throw KeyNotFoundException.
        /// </summary>
        public static string ToName(this InformationModule informationModule)
        {
            return InformationModuleNames[informationModule];
        }

        /// <summary>
        /// Takes every defined value in ascending numeric order and drops Analizy, SrodkiTrwale and
        /// ObiegDokumentow; Except also removes repeated entries. BiuroRachunkowe stays in the
        /// result, so passing each returned value through ToModule or ToLicense throws when it
        /// reaches that one.
        /// </summary>
        public static IEnumerable<InformationModule> SupportedInformationModules()
        {
            return ((InformationModule[])Enum.GetValues(typeof(InformationModule))).Except(new[] { InformationModule.Analizy, InformationModule.SrodkiTrwale, InformationModule.ObiegDokumentow });
        }
    }
}
