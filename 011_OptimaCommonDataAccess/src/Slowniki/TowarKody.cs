namespace Optima.Common.DataAccess.Slowniki
{
    // Codes of the item columns the item lists read (Twr_Typ, Twr_Produkt, Twr_KosztUslugiTyp, Twr_Flaga and
    // Twr_FlagaZak, KCN_Flaga). Where the code gives a number it is used: Twr_Typ 0 is a service and 1 a good,
    // Twr_Produkt 0 the simple kind ('UP'/'TP' of the item lists' type letters), the VAT flag the codes of
    // CommonConst.e_mk_StawkaVAT_*; the cost types follow in order.

    /// <summary>Rodzaj towaru (Twr_Typ).</summary>
    public enum TwrTyp
    {
        Usluga = 0,
        Towar = 1
    }

    /// <summary>Towar prosty lub złożony (Twr_Produkt).</summary>
    public enum TwrProd
    {
        Sprzedaz = 0
    }

    /// <summary>Rodzaj kosztu usługi (Twr_KosztUslugiTyp).</summary>
    public enum KosztUslugiTyp
    {
        Waluta = 0,
        Brak = 1
    }

    /// <summary>Flaga stawki VAT (Twr_Flaga, Twr_FlagaZak, KCN_Flaga).</summary>
    public enum FlagaPodatkowa
    {
        Zwolniona = CommonConst.e_mk_StawkaVAT_Zwolniona,
        Normalna = CommonConst.e_mk_StawkaVAT_Opodatkowana,
        OdwrotneObciazenie = CommonConst.e_mk_StawkaVAT_Zanizona,
        NiePodlega = CommonConst.e_mk_StawkaVAT_NiePodlega
    }
}
