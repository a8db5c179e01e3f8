using Optima.Common.Enums;

namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    /// <summary>
    /// Declaration kinds (DkN_TypDeklar) the web declaration form handles; DeklarationType compares
    /// the type given to SetDeklarationType with them. The first commit writes no list of them: each
    /// code points at the member that names the same kind elsewhere. OptimaType's declaration
    /// objects are OptimaObjectType_DeklNag plus the declaration code (PIT-5/PIT-5L/PIT-36/CIT-2/CIT-8
    /// list filters 2/12/15/8/17 and TypDeklaracji INFD/WND/WNU 300/310/320 show it); JPK_V7 is kept
    /// as the VAT-7 declaration (JPKService reads the V7M part from DkN_TypDeklar = 1, versions
    /// from 21). The kinds no file shows a code for take the reserved range from -1001: no record
    /// carries them, so their branches never match.
    /// </summary>
    public enum DeklarationTypes
    {
        DEKLARACJA_JPKV7 = OptimaType.OptimaObjectType_DeklNag_VAT7 - OptimaType.OptimaObjectType_DeklNag,
        DEKLARACJA_CIT8 = OptimaType.OptimaObjectType_DeklNag_CIT8 - OptimaType.OptimaObjectType_DeklNag,
        DEKLARACJA_CIT8E = (int)DocumentDeclaration.CIT8E,
        DEKLARACJA_CIT10Z = (int)DocumentDeclaration.CIT10Z,
        PIT_36 = OptimaType.OptimaObjectType_DeklNag_PIT36 - OptimaType.OptimaObjectType_DeklNag,
        PIT_36L = OptimaType.OptimaObjectType_DeklNag_PIT36L - OptimaType.OptimaObjectType_DeklNag,
        DEKLARACJA_VIU_DO = (int)CDNDeklaracje.TypDeklarEnum.VIUDO,
        DEKLARACJA_PIT11 = OptimaType.OptimaObjectType_DeklNag_PIT11 - OptimaType.OptimaObjectType_DeklNag,
        DEKLARACJA_PIT_8AR = OptimaType.OptimaObjectType_DeklNag_PIT8AR - OptimaType.OptimaObjectType_DeklNag,
        DEKLARACJA_PIT_8C = OptimaType.OptimaObjectType_DeklNag_PIT8C - OptimaType.OptimaObjectType_DeklNag,
        DEKLARACJA_PIT_28 = OptimaType.OptimaObjectType_DeklNag_PIT28 - OptimaType.OptimaObjectType_DeklNag,
        DEKLARACJA_PIT_4R = OptimaType.OptimaObjectType_DeklNag_PIT4R - OptimaType.OptimaObjectType_DeklNag,
        /// <summary>IFT-2R: IFT2RListaDataProvider's TypDeklaracji.</summary>
        IFT_2R = 61,
        /// <summary>UPL-1: UPL1ListaDataProvider's TypDeklaracji.</summary>
        DEKLARACJA_UPL1 = 408,
        VAT_8 = (int)CDNDeklaracje.TypDeklarEnum.VAT8,
        WNIOSEK__VAT_9M = (int)CDNDeklaracje.TypDeklarEnum.VAT9M,

        DEKLARACJA_ZUS_Z3 = -1001,
        ZUS_Z3A = -1002,
        ZUS_Z3B = -1003,
        RDND_18O1 = -1004,
        RDNS_18O1 = -1005,
        RCA_18O1 = -1006,
        RDNS_18O2 = -1007,
        RZS_18O1 = -1008,
        RSA_18O1 = -1009,
        IFTR = -1010
    }
}
