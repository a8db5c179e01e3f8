using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenleTro
{
    // The coclass and dispatch interfaces of the FenleTro type library that the class wrappers here name and that
    // 012, 013 and 014 call, declared from those callers. The type library is not at hand: coclass interfaces carry
    // their class's GUID (as KontaEMailOperatora and KontoEMail do); dispatch interfaces whose IID and DispIds are
    // unknown carry neither.

    [ComImport]
    [Guid("282BCB7E-615A-4F3C-A82F-FD137A86531C")]
    [CoClass(typeof(WiadomosciClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface Wiadomosci : CALREBEXBase.IAdoCollection
    {
    }

    [ComImport]
    [Guid("316D77F8-A0C5-4F1D-B577-9C5A9690F8B6")]
    [CoClass(typeof(FolderyWiadomosciClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface FolderyWiadomosci : CALREBEXBase.IAdoCollection
    {
    }

    [ComImport]
    [Guid("399E73F8-3290-45DF-9A6A-B71A2798FDA4")]
    [CoClass(typeof(PodpisyClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface Podpisy : CALREBEXBase.IAdoCollection
    {
    }

    [ComImport]
    [Guid("53EEAD1F-CE73-4051-9853-323EEE8B79D8")]
    [CoClass(typeof(DaneBinarneConfigClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface DaneBinarneConfig : CALREBEXBase.IAdoCollection
    {
    }

    [ComImport]
    [Guid("90EC6675-F78A-44C9-BE4B-9B5A88835EA6")]
    [CoClass(typeof(OptimaSmsyClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface OptimaSmsy : CALREBEXBase.IAdoCollection
    {
    }

    [ComImport]
    [Guid("9A59F254-97F6-4BF5-8515-02B72F90D8CA")]
    [CoClass(typeof(FolderWiadomosciClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface FolderWiadomosci : IFolderWiadomosci
    {
    }

    [ComImport]
    [Guid("DDE62176-B431-4967-91D0-4918CF21BFD8")]
    [CoClass(typeof(HistoriaWiadomosciClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface HistoriaWiadomosci : IHistoriaWiadomosci
    {
    }

    [ComImport]
    [Guid("75B34E8E-CCF0-41FF-8056-F71C8E5612A0")]
    [CoClass(typeof(UzytkownikKontaClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface UzytkownikKonta : IUzytkownikKonta
    {
    }

    [ComImport]
    [Guid("C49887C9-F818-4A49-A97A-5B04303FC2C4")]
    [CoClass(typeof(WiadomoscPrzeczytanaClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface WiadomoscPrzeczytana : IWiadomoscPrzeczytana
    {
    }

    [ComImport]
    [Guid("F73E738F-003D-488F-B4C2-B0F588789C02")]
    [CoClass(typeof(OptimaSmsClass))]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public interface OptimaSms : IOptimaSms, _IOptimaSmsEvents_Event
    {
    }

    /// <summary>A user of a mail account (record): Verify and the link to its parent, as IHistoriaWiadomosci.</summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IUzytkownikKonta
    {
        [DispId(9)]
        void Verify();

        [DispId(14)]
        void InitializeParent([In][MarshalAs(UnmanagedType.IDispatch)] object _rParent);
    }

    /// <summary>A read marker of a message (record): Verify and the link to its parent, as IHistoriaWiadomosci.</summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWiadomoscPrzeczytana
    {
        [DispId(9)]
        void Verify();

        [DispId(14)]
        void InitializeParent([In][MarshalAs(UnmanagedType.IDispatch)] object _rParent);
    }

    /// <summary>A mail account: the members KontoEMailClass binds by DispId, and those 012 reads.</summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IKontoEMail
    {
        [DispId(9)]
        void Verify();

        [DispId(12)]
        void InitializeClone([In, MarshalAs(UnmanagedType.Interface)] ADODB.Recordset pRSPattern);

        [DispId(221)]
        void Wyslij();

        [DispId(222)]
        int Odbierz();

        [DispId(239)]
        void TestConnectionSMTP([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] byte[] cert);

        [DispId(240)]
        void TestConnection([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)] byte[] cert);

        [DispId(250)]
        int MetodaAutoryzacjiId([In] int excludeOAuth2);

        [DispId(252)]
        void UstawHaslo([In, MarshalAs(UnmanagedType.BStr)] string Haslo);

        [DispId(253)]
        void UstawRefreshToken([In, MarshalAs(UnmanagedType.BStr)] string Haslo);

        /// <summary>Server address of the incoming mail (POP3/IMAP).</summary>
        string POP3 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string SMTP { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>The stored (encoded) OAuth2 refresh token.</summary>
        string RefreshToken { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>Non-zero when the account is switched off.</summary>
        int Nieaktywne { get; }
    }

    /// <summary>A mail message (an item of the CDN.Wiadomosci collection): the members 012 and 014 set and call.</summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWiadomosc
    {
        string Adresaci { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string DoWiadomosci { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string UkrytyDW { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Temat { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Tresc { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string TrescHTML { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        int Format { get; set; }

        int Status { get; set; }

        string Watek { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        int Watkowanie { get; set; }

        int MKEID { get; set; }

        int ProcId { get; set; }

        int Windykacja { get; set; }

        int PodpisTyp { get; set; }

        int ObjId { get; set; }

        int ObjType { get; set; }

        int ObjSubType { get; set; }

        int PodmiotAdresatTyp { get; set; }

        int PodmiotAdresatID { get; set; }

        /// <summary>The account the message goes out from (an IKontoEMail).</summary>
        object KontoEMail { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        /// <summary>The session the message lives in (a CDNBase.IAdoSession).</summary>
        object Session { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        void Wyslij([In] int folderId);

        void DodajZalacznik([In, MarshalAs(UnmanagedType.BStr)] string path, [In] int typ);

        void DodajZalacznik2([In, MarshalAs(UnmanagedType.BStr)] string path, [In] int typ);
    }

    /// <summary>An SMS record: the members 012, 013 and 014 set and read.</summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOptimaSms
    {
        [DispId(9)]
        void Verify();

        [DispId(12)]
        void InitializeClone([In][MarshalAs(UnmanagedType.Interface)] ADODB.Recordset _rs);

        [DispId(501)]
        void WyczyscPodmiot();

        int ID { get; }

        int Status { get; set; }

        string Telefon { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Tresc { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        int IdNadawcy { get; set; }

        string NazwaNadawcy { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        int WyslanoUTF8 { get; set; }

        int Windykacja { get; set; }

        int ProcId { get; set; }

        /// <summary>The subject (contractor, employee ...) the SMS goes to, as its COM object.</summary>
        object Podmiot { [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        int PodmiotAdresatTyp { get; set; }

        int PodmiotAdresatID { get; set; }

        int PrzedstawicielId { get; set; }

        int ObjType { get; set; }

        int ObjId { get; set; }

        int SzablonId { get; set; }
    }

    /// <summary>The outgoing (source) dispinterface of OptimaSms; the events it carries are not known here.</summary>
    [ComImport]
    [Guid("875F7CEC-5BEF-4C04-B688-8F3961A8DB41")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface _IOptimaSmsEvents
    {
    }

    /// <summary>The .NET event interface over _IOptimaSmsEvents (its connection point runs through the event provider).</summary>
    [ComEventInterface(typeof(_IOptimaSmsEvents), typeof(_IOptimaSmsEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IOptimaSmsEvents_Event
    {
    }
}
