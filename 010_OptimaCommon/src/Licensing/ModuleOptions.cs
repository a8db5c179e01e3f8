namespace Optima.Common.Licensing
{
    // Option bits of the HASP modules that StandardLicenseState tests with (options & bit) != 0. The code gives them no
    // numbers: each enum takes the bits in order (1, 2) in the order the code first names them. No key sets them here.

    public enum ModulKP { FenvoVex = 1 }

    public enum ModulKadryDominient { KadryDominient = 1 }

    public enum ModulKadryBiuro { KadryBiuro = 1 }

    public enum ModulKadryStart { BiuroRachunkowe = 1 }

    public enum ModulFakturyZakupu { ECODZ = 1, BiuroRachunkowe43 = 2 }

    public enum ModulMagazynu { ECOD = 1, BiuroRachunkowe440 = 2 }

    public enum ModulHAP { ECOD = 1, BiuroRachunkowe48BiurRachunkowych = 2 }

    public enum ModulKadryDetalFinanse { AnalityBIBRBiuraRachunkowe = 1 }

    public enum KasaFiskalna { KSF_Fiscal = 1 }

    public enum DrukowanieTerminaloweFiskalne { KSF_Fiscal = 1 }
}
