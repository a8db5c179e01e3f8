/*
 * Maps a numeric declaration type and version to the form the declaration service uses. Set stores
 * the type unchanged. It passes the version through getVersion, which applies an offset only for
 * JPKV7. TypeAsString turns the current Type into a document code through a switch over
 * DeclarationTypes values. Set must run before TypeAsString is read, otherwise Type is 0 and
 * yields whatever code, if any, matches 0.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    public class DeklarationType
    {
        public int Type { get; set; }
        public int Version { get; set; }

        /// <summary>
        /// Type is assigned first, but getVersion uses the _type argument rather than the property,
        /// so the order of these two lines does not matter.
        /// </summary>
        public void Set(int _type, int _version)
        {
            Type = _type;
            Version = getVersion(_type, _version);
        }

        /// <summary>
        /// Only the JPKV7 type shifts the incoming version; every other type keeps it as given.
        /// </summary>
        private int getVersion(int _type, int _version)
        {
            int version;
            if (_type == (int)DeklarationTypes.DEKLARACJA_JPKV7)
            {
                // Example: a JPKV7 declaration with _version 21 is stored with Version 1; any
                // other type given 21 keeps 21.
                version = _version - 20;
            }
            else
            {
                version = _version;
            }
            return version; 
        }

        /// <summary>
        /// Recomputed on every read, so it always reflects the current Type, including changes made
        /// after Set.
        /// </summary>
        public string TypeAsString => getTypeAsString();

        string getTypeAsString()
        {
            // Any Type with no matching case returns this empty string rather than throwing.
            string documentype = "";

            switch (Type)
            {
                // Codes are not always derived from the enum member names; for example RDND_18O1
                // yields ZUS_DRA and RZS_18O1 yields ZUS_RPA.
                case (int)DeklarationTypes.DEKLARACJA_JPKV7:
                    documentype = "JPKV7";
                    break;
                case (int)DeklarationTypes.DEKLARACJA_CIT8:
                    documentype = "CIT8";
                    break;
                case (int)DeklarationTypes.DEKLARACJA_CIT8E:
                    documentype = "CIT8E";
                    break;
                case (int)DeklarationTypes.DEKLARACJA_CIT10Z:
                    documentype = "CIT10Z";
                    break;
                case (int)DeklarationTypes.PIT_36:
                    documentype = "PIT36";
                    break;
                case (int)DeklarationTypes.PIT_36L:
                    documentype = "PIT36L";
                    break;
                case (int)DeklarationTypes.DEKLARACJA_VIU_DO:
                    documentype = "VIU_DO";
                    break;
                case (int)DeklarationTypes.DEKLARACJA_PIT11:
                    documentype = "PIT11";
                    break;
                case (int)DeklarationTypes.DEKLARACJA_ZUS_Z3:
                    documentype = "ZUS_Z3";
                    break;
                case (int)DeklarationTypes.DEKLARACJA_PIT_8AR:
                    documentype = "PIT8AR";
                    break;
                case (int)DeklarationTypes.DEKLARACJA_PIT_8C:
                    documentype = "PIT8C";
                    break;
                case (int)DeklarationTypes.RDND_18O1:
                    documentype = "ZUS_DRA";
                    break;
                case (int)DeklarationTypes.RDNS_18O1:
                    documentype = "ZUS_DRA2";
                    break;
                case (int)DeklarationTypes.RCA_18O1:
                    documentype = "ZUS_RCA";
                    break;
                case (int)DeklarationTypes.RDNS_18O2:
                    documentype = "ZUS_RCA2";
                    break;
                case (int)DeklarationTypes.RZS_18O1:
                    documentype = "ZUS_RPA";
                    break;
                case (int)DeklarationTypes.RSA_18O1:
                    documentype = "ZUS_RSA";
                    break;
                // IFT_2R and IFTR both produce the same code, IFT2, so the code alone cannot tell
                // them apart.
                case (int)DeklarationTypes.IFT_2R:
                    documentype = "IFT2";
                    break;
                case (int)DeklarationTypes.IFTR:
                    documentype = "IFT2";
                    break;
                case (int)DeklarationTypes.DEKLARACJA_UPL1:
                    documentype = "UPL1";
                    break;
                case (int)DeklarationTypes.VAT_8:
                    documentype = "VAT_8";
                    break;
                case (int)DeklarationTypes.WNIOSEK__VAT_9M:
                    documentype = "VAT_9M";
                    break;
                case (int)DeklarationTypes.DEKLARACJA_PIT_28:
                    documentype = "PIT28";
                    break;
                case (int)DeklarationTypes.ZUS_Z3A:
                    documentype = "ZUS_Z3A";
                    break;
                case (int)DeklarationTypes.ZUS_Z3B:
                    documentype = "ZUS_Z3B";
                    break;
                case (int)DeklarationTypes.DEKLARACJA_PIT_4R:
                    documentype = "PIT4R";
                    break;
            }
            return documentype;
        }
    }
}
