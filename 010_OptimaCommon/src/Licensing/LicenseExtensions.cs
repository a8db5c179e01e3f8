/*
 * Maps License flags to acronyms, Module values and a combined mask, and reads the licenses a type
 * declares through LicensesNeededAttribute. GetLicenses lists every defined License except None
 * and feeds both GetAllLicense and LicenseCollection enumeration; AddMyLicence and RemoveMyLicence
 * set and clear bit 30 as a separate mark.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Optima.Common.Licensing
{
    public static class LicenseExtensions
    {
        /// <summary>
        /// Keys are uppercase; FromAcronymString uppercases its input and ToAcronymString searches
        /// values, so a license missing here has no acronym.
        /// </summary>
        private static readonly IDictionary<string, License> LicensesAcronyms = new Dictionary<string, License>
        {
            { "ADM", License.Admin },
            { "KP", License.KsiegaPodatkowa },
            { "KH", License.KsiegaHandlowa },
            { "KHP", License.KsiegaHandlowaPlus },
            { "PK", License.FenvoVex },
            { "PKP", License.FenvoVexPlus },
            { "CRM", License.CRM },
            { "CRMP", License.CRMPlus },
            { "FA", License.Faktury },
            { "HA", License.Handel },
            { "HAP", License.HandelPlus },
            { "KB", License.KasaBank },
            { "KBP", License.KasaBankPlus },
            { "SRW", License.Serwis },
            { "OBD", License.ObiegDokumentow },
            { "ST", License.SrodkiTrwale },
            { "ANL", License.Analizy },
            { "BIU", License.BiuroRachunkowe },
            { "OPIS", License.OpisAnalityczny }
        };

        public static License GetAllLicense()
        {
            // ORs every non-None value into one mask; Aggregate throws InvalidOperationException
            // if the enum defines nothing but None.
            return GetLicenses().Aggregate((l1, l2) => l1 | l2);
        }

        public static License[] GetLicenses()
        {
            // Enum.GetValues also returns composite values if the enum defines any.
            return ((License[])Enum.GetValues(typeof(License))).Where(l => l != License.None).ToArray();
        }

        public static Module? ToModule(this License license)
        {
            // Licenses without a case here, such as Admin, OpisAnalityczny or any combined value,
            // give null.
            switch (license)
            {
                case License.BiuroRachunkowe:
                    return Module.BiuroRachunkowe;
                case License.Handel:
                    return Module.Handel;
                case License.Faktury:
                    return Module.Faktury;
                case License.SrodkiTrwale:
                    return Module.SrodkiTrwale;
                case License.KasaBank:
                    return Module.KasaBank;
                case License.KasaBankPlus:
                    return Module.KasaBankPlus;
                case License.HandelPlus:
                    return Module.HandelPlus;
                case License.Serwis:
                    return Module.Serwis;
                case License.ObiegDokumentow:
                    return Module.ObiegDokumentow;
                case License.FenvoVex:
                    return Module.FenvoVexPlus;
                case License.FenvoVexPlus:
                    return Module.FenvoVex;
                case License.KsiegaHandlowa:
                    return Module.KsiegaHandlowa;
                case License.KsiegaHandlowaPlus:
                    return Module.KsiegaHandlowaPlus;
                case License.KsiegaPodatkowa:
                    return Module.KsiegaPodatkowa;
                case License.Analizy:
                    return Module.Analizy;
                case License.CRM:
                    return Module.CRM;
                case License.CRMPlus:
                    return Module.CRMPlus;
                default:
                    return null;
            }
        }

        public static License AddMyLicence(this License license)
        {
            // Integer addition, not OR: it equals license | (1 << 30) only while bit 30 is clear,
            // so it expects a value not already marked.
            return license + (1 << 30);
        }

        public static License RemoveMyLicence(this License license)
        {
            // Licences above bit 30 exist, so the mark is tested as a bit.
            if (((long)license & (1L << 30)) != 0)
            {
                return license - (1<<30);
            }
            return license;
        }

        public static License[] GetLicensesFromLicensesNeededAttribute(Type type)
        {
            // inherit is false, so an attribute declared only on a base class is not found.
            var attribute = type.GetCustomAttribute(typeof(LicensesNeededAttribute), false);
            if (attribute == null)
            {
                // Without the attribute the result is an empty array rather than null.
                return new License[] { };
            }

            return ((LicensesNeededAttribute)attribute).Licenses;
        }

        public static License FromAcronymString(string acronym)
        {
            // Uppercasing makes lookup case-insensitive: "kh" becomes "KH" and yields
            // KsiegaHandlowa; an unknown acronym throws KeyNotFoundException.
            return LicensesAcronyms[acronym.ToUpper()];
        }

        public static string ToAcronymString(this License license)
        {
            // Only an exact value match counts, so a combined mask such as KasaBank | Handel finds
            // no pair; FirstOrDefault then gives a default pair whose null Key becomes
            // string.Empty.
            return LicensesAcronyms.FirstOrDefault(x => x.Value == license).Key ?? string.Empty;
        }
    }
}
