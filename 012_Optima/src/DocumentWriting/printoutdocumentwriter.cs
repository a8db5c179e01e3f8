/*
 * Stores printout files as new documents tied to a declaration, and later clears that tie.
 * AddAttachmentToDok opens a session and adds a new DokNag. It stamps the header with the
 * declaration type and id, the WydrukiBr flag, a numbering definition read from CDN.firma and the
 * catalog, then attaches the file, adds kind and period attributes and saves. ClearPrintoutFlags
 * finds every DokNag carrying the given declaration type and id and resets WydrukiBr on each, one
 * session per document.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using log4net;
using OP_KASBOLib;
using OP_SEKLib;
using CDNBase;
using Optima.Common.Logic.Wydruki.AccountingOfficeClientsPrintouts;

namespace DocumentWriting;

partial class PrintoutDocumentWriter : PrintoutsBase
{
    private static readonly ILog logger = LogManager.GetLogger(typeof(PrintoutDocumentWriter));

    public PrintoutDocumentWriter() : base()
    {

    }

    public PrintoutDocumentWriter(OptimaContext optimaContext) : base(optimaContext)
    {

    }

    /// <summary>
    /// Sets WydrukiBr to 1 and writes the declaration type and id. ClearPrintoutFlags later
    /// searches by these same two columns, so a header saved without them can never have its flag
    /// cleared.
    /// </summary>
    private void SetDokNagWithDekInfo(IDokNag dokNag, string tytul, int dekType, int dekId)
    {
        dokNag.Typ = 1;
        dokNag.WydrukiBr = 1;
        dokNag.WydrukiBrDekTyp = dekType;
        dokNag.WydrukiBrDekID = dekId;

        dokNag.Tytul = tytul;
        SetNumerator(dokNag);
        SetDokNagCatalog(dokNag);
    }

    /// <summary>
    /// Reads the document definition id and the register from two CDN.firma settings rows. The
    /// definition is always assigned; the register is left unchanged when its setting is null or
    /// empty.
    /// </summary>
    private void SetNumerator(IDokNag dokNag)
    {
        var defDokWydrukiId = _optimaContext.Data.SqlUtils.GetSqlInt("select Fir_Wartosc from CDN.firma where Fir_Numer = 1850");
        var numerator = (INumerator)dokNag.Numerator;
        numerator.DefinicjaDokumentu = dokNag.Session.CreateObject("CDN.DefinicjeDokumentow", string.Format("DDf_DDfID = {0}", defDokWydrukiId)) as CDNHeal.DefinicjaDokumentu;
        var defDokWydrukiSerial = _optimaContext.Data.SqlUtils.GetSqlString("select Fir_Wartosc from CDN.firma where Fir_Numer = 1851");
        if (!string.IsNullOrEmpty(defDokWydrukiSerial))
        {
            numerator.Rejestr = defDokWydrukiSerial;
        }
    }

    private void SetDokNagCatalog(IDokNag dokNag)
    {
        // ISNULL turns a missing WYDRUKI_DLA_KLIENTA catalog into 0 instead of an empty result,
        // and 0 leaves Katalog untouched.
        var wydrukiDlaKlientaCatalogId = _optimaContext.Data.SqlUtils.GetSqlInt(@"SELECT ISNULL((SELECT Ktl_KtlId FROM CDN.Katalogi WHERE Ktl_Symbol = 'WYDRUKI_DLA_KLIENTA'), 0) AS Ktl_KtlId");
        if (wydrukiDlaKlientaCatalogId != 0)
        {
            dokNag.Katalog = wydrukiDlaKlientaCatalogId;
        }
    }

    /// <summary>
    /// The existence check and file size only feed debug logging. DodajPlik runs whether or not the
    /// file is present.
    /// </summary>
    void AddAttachmentToDoc(IDokNag dokNag, string path)
    {
        logger.Debug("Adding OBD attachment, file: " + path);

        if (File.Exists(path))
        {
            logger.Debug("File exists");

            var fileInfo = new FileInfo(path);
            logger.Debug(string.Format("File size is {0}B", fileInfo.Length));
        }
        else
        {
            logger.Debug("File does NOT exists");
        }

        dokNag.DodajPlik(path);

        logger.Debug("File added.");
    }

    private void SetWydrukMetadata(IDokNag dokNag, string rodzajWydruku, DateTime dataOd, DateTime dataDo)
    {
        AddAttributeToDokNag(dokNag, "WYDRUK_RODZAJ", rodzajWydruku);
        AddAttributeToDokNag(dokNag, "WYDRUK_OKRES_OD", dataOd);
        AddAttributeToDokNag(dokNag, "WYDRUK_OKRES_DO", dataDo);
    }

    /// <summary>
    /// Adds a new attribute row, binds it to the definition whose DeA_Kod equals kod, and stores
    /// the value as text. DateTime values pass through ToLegacyDate first; all other values go
    /// straight to Convert.ToString.
    /// </summary>
    private void AddAttributeToDokNag(IDokNag dokNag, string kod, object wartosc)
    {
        CDNTwrb1.IDokAtrybut dokAtrybut = dokNag.Atrybuty.AddNew(Type.Missing) as CDNTwrb1.IDokAtrybut;
        var defAtrybut = dokNag.Session.CreateObject("CDN.DefAtrybuty", "DeA_Kod = '" + kod + "'") as CDNTwrb1.DefAtrybut;
        dokAtrybut.DefAtrybut = defAtrybut;
        if (wartosc is DateTime)
        {
            dokAtrybut.Wartosc = Convert.ToString(Convert.ToDateTime(wartosc).ToLegacyDate());
        }
        else
        {
            dokAtrybut.Wartosc = Convert.ToString(wartosc);
        }
    }

    /// <summary>
    /// Stores the printout file as a new document of the document library (OBD), marked as the declaration's
    /// printout (its title, the printout kind and period as attributes), in a session of its own.
    /// </summary>
    public void AddAttachmentToDok(PrintoutRecords.PrintoutRecord printout, string path, DateTime dataOd, DateTime dataDo, int dekType, int dekId)
    {
        // Each call gets its own session, disposed by the using block. The header is filled in
        // order and Save is the last step, so an exception on any earlier step leaves the block
        // without reaching Save.
        using (var sessItem = _optimaContext.OptimaAccess.CreateSession() as IDisposable)
        {
            var session = (IAdoSession)sessItem;
            IDokNag dokNag = (IDokNag)((CDNBase.ICollection)session.CreateObject("CDN.DokNagColl", null)).AddNew(null);
            SetDokNagWithDekInfo(dokNag, printout.ObdTitle, dekType, dekId);
            AddAttachmentToDoc(dokNag, path);
            SetWydrukMetadata(dokNag, printout.KindName, dataOd, dataDo);
            session.Save();
        }
    }

    /// <summary>
    /// DekType is sent as TinyInt, so the type must fit 0–255. The matching ids are copied to an
    /// array before the loop, and each header is updated in a separate session.
    /// </summary>
    public void ClearPrintoutFlags(int dekType, int dekId)
    {
        const string query = @"SELECT DoN_DoNID FROM cdn.DokNag WHERE DoN_WydrukiBrDekTyp = @DekType AND DoN_WydrukiBrDekID = @DekID";
        var param1 = new SqlParameter("@DekType", System.Data.SqlDbType.TinyInt) { Value = dekType };
        var param2 = new SqlParameter("@DekID", System.Data.SqlDbType.Int) { Value = dekId };

        var dokNagIds = _optimaContext.Data.SqlUtils.GetSqlList(query, false, param1, param2);
        foreach (var dokNagId in CollectionExtensions.ToArray<int>(dokNagIds))
        {
            RemovePrintoutFlagFromDokNag(dokNagId);
        }
    }

    /// <summary>
    /// Only WydrukiBr changes, to 0. The declaration type and id stay on the record, so a later
    /// ClearPrintoutFlags call selects it again.
    /// </summary>
    void RemovePrintoutFlagFromDokNag(int dokNagId)
    {
        using (var sessItem = _optimaContext.OptimaAccess.CreateSession() as IDisposable)
        {
            IDokNag dokNagObjObd = (IDokNag)((IAdoSession)sessItem).CreateObject("CDN.DokNagColl", string.Format("DoN_DoNID = {0}", dokNagId));
            dokNagObjObd.WydrukiBr = 0;
            ((IAdoSession)sessItem).Save();
        }
    }
}
