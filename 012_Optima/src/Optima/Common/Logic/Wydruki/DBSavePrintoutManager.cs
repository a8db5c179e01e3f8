/*
 * Stores a copy of a finished printout file as one row in cdn.WdrKopieElektroniczne, and can first
 * upload the file to iBard24 or pass it to an employee's eTeczka. The manager holds a single
 * PrintoutCopy. The public save methods fill it with the file bytes, the signature flag and the
 * iBard fields, then call the private SaveKopieElektroniczne, which writes every PrintoutCopyItem
 * field through a parameterized INSERT. A row archived as iBard24 keeps an empty content column
 * plus the iBard id and path. A row archived as Baza keeps the bytes and has its iBard fields
 * cleared. Other fields such as ObjName are read as they stand, so they must be set on
 * PrintoutCopyItem before a save method is called.
 */
namespace Optima.Common.Logic.Wydruki
{
    using System;
    using System.IO;
    using System.Data;
    using System.ComponentModel;
    using System.Data.SqlClient;

    using log4net;
    using Optima.Common;
	using Optima.Common.Logic;
    using Optima.Common.Logic.Services;
    using Optima.Common.Exceptions;
    using Optima.Common.Helpers;
    using Optima.Common.DataAccess.SqlClient;
    using Optima.Common.Logic.IBard24;

    /// <summary>
    /// Klasa obsługujaca zapis kopii dokumentów i wydruków do DB: cdn.WdrKopieElektroniczne
    /// </summary>
    [Serializable]
    public class DBSavePrintoutManager
    {
        /// <summary>
        /// Logger for the iBard24 branch: it records a missing share login, the upload call
        /// arguments, a missing source file and the upload success.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DBSavePrintoutManager));
        
        /// <summary>
        /// The single copy record that every save method fills and writes. Values set by one call
        /// stay on it for the next call on the same manager.
        /// </summary>
        private readonly PrintoutCopy printoutCopyItem;
    
        public DBSavePrintoutManager()
        {
    	    printoutCopyItem = new PrintoutCopy();
        }
    	/// <summary>
    	/// this() first creates an empty PrintoutCopy, and this body then replaces it with one
    	/// carrying the procedure and object identifiers.
    	/// </summary>
    	public DBSavePrintoutManager(ProcedureId procID, int objType, int objSubType, int objID) : this()
    	{
    	    printoutCopyItem = new PrintoutCopy(procID, objType, objSubType, objID);
    	}
		public DBSavePrintoutManager(ProcedureId procID, int objType, int objID) : this()
    	{
    		printoutCopyItem = new PrintoutCopy(procID, objType, objID);
    	}
        
        /// <summary>
        /// Returns the same instance the save methods write, so callers can set more fields on it
        /// before saving.
        /// </summary>
        public PrintoutCopy PrintoutCopyItem
        {
            get { return printoutCopyItem; }
        }

        #region Obsługa gotowego pliku na dysku
        
        /// <summary>
        /// Zapis do kopii elektronicznej dla WydrukuManager - UŻYWAĆ JAK NAJMNIEJ ! TYLKO W WydrukiControllerService (wideodzwonek...)
        /// </summary>
        public void SaveFileToElectronicCopiesInDataBase(string _fSpec, bool _BIPoint = false)
        {
            // 1 when the file carries a digital signature and 0 otherwise; the value ends up in
            // WdKE_Flaga.
            PrintoutCopyItem.PrnFlag = FileDigitalSign.HasSignature(_fSpec) ? 1 : 0;
            // Reads the whole file into memory. If the file cannot be read, this throws before any
            // row is written.
            PrintoutCopyItem.PrnContent = File.ReadAllBytes(_fSpec);
            PrintoutCopyItem.BIPoint = _BIPoint;
            // Clears the iBard fields so a database-archived row carries no iBard id, path or link
            // left from earlier use of this copy.
            PrintoutCopyItem.ClearIBard();
            
            SaveKopieElektroniczne(ArchiwumPlikuWynikowegoWydruku.Baza);
        }

        /// <summary>
        /// Zapis do iBard24 i do kopii elektronicznej
        /// </summary>
        /// <param name="_BIPointLoginDalnerixCloud">użytkownik dla którego mają być dostepne pliki</param>
        public void SaveFileToIBard24AndElectronicCopiesInDataBase(string _fSpec, bool _deleteLocalFile, 
            bool _BIPoint = false, bool ePracownik=false, string _BIPointLoginDalnerixCloud="")
        {
            // This header matches the database-only save. The bytes are read here, before any
            // upload, so they are still in memory for the database fallback even if the upload
            // deletes the local file.
            PrintoutCopyItem.PrnFlag = FileDigitalSign.HasSignature(_fSpec) ? 1 : 0;
            PrintoutCopyItem.PrnContent = File.ReadAllBytes(_fSpec);
            PrintoutCopyItem.BIPoint = _BIPoint;

            // An empty or missing value for this setting turns off iBard24 for every call that is
            // not for ePracownik.
            string iBardDirectory = OptimaContext.Instance.ConfigAccess.GetValue("BIPointPrintoutCopyIBardPath");
            // ePracownik saves always skip iBard24. Other saves skip it only when no directory is
            // configured.
            if (ePracownik || iBardDirectory.IsNullOrEmpty())
            {
                // działamy bez iBard24
                PrintoutCopyItem.ClearIBard();
                SaveKopieElektroniczne(ArchiwumPlikuWynikowegoWydruku.Baza);
                // Here the row has already been written to the database. The caller still gets an
                // exception reporting the missing iBard directory setting.
                if (!ePracownik)
                {
                    throw new OptimaMessageException(OptimaMessageId.ExportIBard24, 
                        new MessageParameter("msg", Properties.Wydruki_Resources.Nie_ustawiono_ścieżki_do_katalogu_IBard_w_ProgramObieg_dokumentówParametry));
                }
                return;
            }

            try
            {
                // tworzymy ścieżkę docelową
                PrintoutCopyItem.Udostepnil_LoginSSO = Optima.Common.Logic.IBard24.IBard24.LoginName;

                string uniqueFileName = GetIBardUniqueFileNameFromFullFilePath(_fSpec);
                // The target path is directory/company/unique name. For example, "Archiwum",
                // company "Firma1" and file "C:\tmp\FV.pdf" give "Archiwum/Firma1/FV" + suffix +
                // ".pdf".
                PrintoutCopyItem.IBardSciezka = iBardDirectory + "/" + OptimaContext.Instance.LoginData.CompanyName + "/" + uniqueFileName;

                var ibard = new IBard24NoFormsSupport();
                // The BIPoint branch uploads and shares the file with the given login, and stores
                // the returned link and id. The other branch only uploads and stores the id.
                if (_BIPoint)
                {
                    // obsługa IBard dla BIPoint, publikacja Dostępu przez SSO do dokumentu
                    if (_BIPointLoginDalnerixCloud.IsNullOrEmpty())
                    {
                        // An empty share login is only logged as a warning. The upload below still
                        // runs with the empty value.
                        log.Warn(Properties.Wydruki_Resources.Parametr_BIPointLoginDalnerixCloud_nie_został_ustawiony_i_jest_pusty);
                    }

                    long ibardId = 0;
                    // If the path is already taken in iBard24, another suffix is appended so the
                    // existing file is not reused.
                    if (ibard.FileExists(PrintoutCopyItem.IBardSciezka))
                    {
                        PrintoutCopyItem.IBardSciezka = WydrukiNarzedziaLogic.MakeFileNameUniqueByAddingSuffix(PrintoutCopyItem.IBardSciezka, true);
                    }
                    log.Info($"Before worker.SaveFileAndShareTo(" +
                        $"_fSpec = '{_fSpec}'," +
                        $" PrintoutCopyItem.IBardSciezka = '{PrintoutCopyItem.IBardSciezka}'," +
                        $" _BIPointLoginDalnerixCloud = '{_BIPointLoginDalnerixCloud}', out ibard24Id, false, _deleteLocalFile = {_deleteLocalFile})");

                    // A missing source file is only logged here. The upload call that follows
                    // decides what happens.
                    if (!File.Exists(_fSpec))
                    {
                        log.Info($"File {_fSpec} does not exist!");
                    }
                    // _deleteLocalFile is passed on, so the upload may remove the local file.
                    // PrnContent was read earlier, so the fallback still has the bytes.
                    var iBard24Sciezka = ibard.SaveFileAndShareTo(_fSpec, PrintoutCopyItem.IBardSciezka, _BIPointLoginDalnerixCloud, out ibardId, false, _deleteLocalFile);  // publikuje SSO i BI-Point
                    log.Info($"OK, file saved in IBard24");

                    PrintoutCopyItem.DostepnyDla_LoginSSO = _BIPointLoginDalnerixCloud;
                    PrintoutCopyItem.IBardLink = iBard24Sciezka;
                    PrintoutCopyItem.IBardId = ibardId;
                }
                else
                {
                    // zwykly zapis do iBard24, wybrany Scenariusz na wydruku
                    PrintoutCopyItem.IBardId = ibard.SaveFile(_fSpec, PrintoutCopyItem.IBardSciezka, false, true, _deleteLocalFile);
                }

                // Writes the row in iBard24 mode, with no file bytes. An exception here also lands
                // in the fallback below.
                SaveKopieElektroniczne(ArchiwumPlikuWynikowegoWydruku.iBard24);
            }
            catch (Exception ex)
            {
                // awaryjnie zapisujemy w bazie plik wynikowy, in case dostęp do internetu padł w trakcie zapisu
                string msg = string.Format(Properties.Wydruki_Resources.Wystąpił_błąd_wystąpił_zapisu_pliku, PrintoutCopyItem.IBardSciezka, ex.Message
                        , ex.InnerException != null ? Environment.NewLine + "Inner exception: " + ex.InnerException.Message : "");
                // Fallback after any failure in the try block: the file bytes are written to the
                // database instead. msg was built before ClearIBard, so it still names the
                // intended iBard path.
                try
                {
                    PrintoutCopyItem.ClearIBard();
                    SaveKopieElektroniczne(ArchiwumPlikuWynikowegoWydruku.Baza);
                }
                catch (Exception ex2)
                {
                    // If the fallback also fails, its exception is wrapped, but the message still
                    // describes the first error.
                    throw new OptimaMessageException(OptimaMessageId.ExportIBard24, ex2, new MessageParameter("msg", msg));
                }
                // Even when the fallback succeeded, the caller is told the upload failed, while
                // the database row exists.
                throw new OptimaMessageException(OptimaMessageId.ExportIBard24, ex, new MessageParameter("msg", msg));
            }
        }

        /// <summary>
        /// Keeps the extension and adds a unique suffix to the base name. For example,
        /// "C:\tmp\Raport.pdf" gives "Raport" + suffix + ".pdf".
        /// </summary>
        public static string GetIBardUniqueFileNameFromFullFilePath(string _fullFilePath)
        {
            var ext = Path.GetExtension(_fullFilePath);
            return WydrukiNarzedziaLogic.AppendUniqueSuffix(Path.GetFileNameWithoutExtension(_fullFilePath), true) + ext;
        }

        #endregion

        #region Obsługa kopii elektronicznych dokumentów i wydruków

        //Zapisuje wydruk do cdn.WdrKopieElektroniczne
        private void SaveKopieElektroniczne(ArchiwumPlikuWynikowegoWydruku _gdzie)
        {
            OptimaContext context = OptimaContext.Instance;

            var analizyService = new AnalizyWydrukiService(context);
            // Both procedure ids are resolved to names, so the row stores each id together with
            // its readable name.
            string callProcName = analizyService.PobierzNazweProcedury((int)PrintoutCopyItem.CallProcId);
            string procName = analizyService.PobierzNazweProcedury((int)PrintoutCopyItem.ProcId);

            var parametryOperatora = (CDNBase.IParametryOperatora)context.OptimaAccess.LoginInfo.OperatorParam;
            // Uses the operator's surname, or the acronym when the surname is empty.
            string etPracownikNazwisko = parametryOperatora.Nazwisko;
            if (etPracownikNazwisko.IsNullOrEmpty())
                etPracownikNazwisko = parametryOperatora.Akronim;

            // The connection to the company database is disposed at the end of the using block,
            // even if the insert throws.
            using (OpDbConnection conn = context.Data.CreateCompanyConnection())
            {
                OpDbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;


                // WdKE_ePracownikDate is set by the server: GETDATE() when @ePracownik is 1, NULL
                // otherwise.
                string commandText = @"INSERT INTO cdn.WdrKopieElektroniczne 
                            ( WdKE_CallProcId, WdKE_CallProcName, WdKE_ProcId, WdKE_ProcName 
                             ,WdKE_ObjType, WdKE_ObjSubType, WdKE_ObjId, WdKE_ObjName, WdKE_ObjDescription, WdKE_ObjDate
                             ,WdKE_ObjSubjectType, WdKE_ObjSubjectId, WdKE_ObjModOpeId
                             ,WdKE_PrnId, WdKE_PrnName
                             ,WdKE_PrnOpeId, WdKE_PrnOpeNazwisko
                             ,WdKE_PrnFileName
                             ,WdKE_PrnContent, WdKE_PrnContentLen
                             ,WdKE_Flaga
                             ,WdKE_ePracownik, WdKE_ePracownikDate
                             ,WdKE_BIPoint, WdKE_iBardId, WdKE_iBardSciezka, WdKE_iBardLink, WdKE_Udostepnil_LoginSSO, WdKE_DostepnyDla_LoginSSO
                              )
                             VALUES(
                                 @callProcId, @callProcName, @procId, @procName
                                ,@objType, @objSubType, @objId, @objName, @objDescription, @objDate
                                ,@objSubjectType, @objSubjectId, @objModOpeId
                                ,@prnId, @prnName
                                ,@prnOpeId,@prnOpeName
                                ,@prnFileName
                                ,@prnContent, @prnContentLen
                                ,@flaga
                                ,@ePracownik, CASE @ePracownik WHEN 1 THEN GetDate() ELSE NULL END
                                ,@BIPoint, @iBardId, @iBardSciezka, @iBardLink, @udostepnil_LoginSSO, @dostepnyDla_LoginSSO
                             )";

                cmd.CommandText = commandText;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = commandText;

                // printout source
                AddSqlParameter(cmd, "@callProcId", SqlDbType.Int, (int)PrintoutCopyItem.CallProcId); //ProcID
                // Each name parameter pairs with the id above it, both looked up at the start of
                // this method.
                AddSqlParameter(cmd, "@callProcName", SqlDbType.NVarChar, callProcName); //  ProcName
                AddSqlParameter(cmd, "@procId", SqlDbType.Int, (int)PrintoutCopyItem.ProcId); // ContextKw
                AddSqlParameter(cmd, "@procName", SqlDbType.NVarChar, procName); // ContextName
                AddSqlParameter(cmd, "@objType", SqlDbType.Int, PrintoutCopyItem.ObjType);
                AddSqlParameter(cmd, "@objSubType", SqlDbType.Int, PrintoutCopyItem.ObjSubType);
                AddSqlParameter(cmd, "@objId", SqlDbType.Int, PrintoutCopyItem.ObjId);
                AddSqlParameter(cmd, "@objName", SqlDbType.NVarChar, PrintoutCopyItem.ObjName);
                AddSqlParameter(cmd, "@objDescription", SqlDbType.NVarChar, PrintoutCopyItem.ObjDescription);
                AddSqlParameter(cmd, "@objDate", SqlDbType.DateTime, PrintoutCopyItem.ObjDate);
                AddSqlParameter(cmd, "@objSubjectType", SqlDbType.Int, PrintoutCopyItem.ObjSubjectType);
                AddSqlParameter(cmd, "@objSubjectId", SqlDbType.Int, PrintoutCopyItem.ObjSubjectId);
                AddSqlParameter(cmd, "@objModOpeId", SqlDbType.Int, PrintoutCopyItem.ObjModOpeId);
                // print layout
                AddSqlParameter(cmd, "@prnId", SqlDbType.Int, PrintoutCopyItem.PrnId);
                AddSqlParameter(cmd, "@prnName", SqlDbType.NVarChar, PrintoutCopyItem.PrnName);
                AddSqlParameter(cmd, "@prnFileName", SqlDbType.NVarChar, PrintoutCopyItem.PrnFileName);
                AddSqlParameter(cmd, "@prnDate", SqlDbType.DateTime, PrintoutCopyItem.PrnDate);
                // user info (who is printing)
                AddSqlParameter(cmd, "@prnOpeId", SqlDbType.Int, context.LoginData.OperatorId);
                // Holds the operator surname or acronym chosen above, not a value from
                // PrintoutCopyItem.
                AddSqlParameter(cmd, "@prnOpeName", SqlDbType.NVarChar, etPracownikNazwisko);
                // file
                AddSqlParameter(cmd, "@prnContent", SqlDbType.Image, _gdzie == ArchiwumPlikuWynikowegoWydruku.Baza ? PrintoutCopyItem.PrnContent : new byte[0]);
                AddSqlParameter(cmd, "@prnContentLen", SqlDbType.Int, _gdzie == ArchiwumPlikuWynikowegoWydruku.Baza ? PrintoutCopyItem.PrnContent.Length: 0);
                // signature
                AddSqlParameter(cmd, "@flaga", SqlDbType.Int, PrintoutCopyItem.PrnFlag);
                // eTeczka
                AddSqlParameter(cmd, "@ePracownik", SqlDbType.Int, PrintoutCopyItem.PrnEPracownik.ToInt());
                // iBard
                AddSqlParameter(cmd, "@BIPoint", SqlDbType.TinyInt, PrintoutCopyItem.BIPoint.ToInt());
                AddSqlParameter(cmd, "@iBardId", SqlDbType.BigInt, PrintoutCopyItem.IBardId);
                AddSqlParameter(cmd, "@iBardSciezka", SqlDbType.NVarChar, PrintoutCopyItem.IBardSciezka);
                AddSqlParameter(cmd, "@iBardLink", SqlDbType.NVarChar, PrintoutCopyItem.IBardLink);
                AddSqlParameter(cmd, "@udostepnil_LoginSSO", SqlDbType.NVarChar, PrintoutCopyItem.Udostepnil_LoginSSO);
                AddSqlParameter(cmd, "@dostepnyDla_LoginSSO", SqlDbType.NVarChar, PrintoutCopyItem.DostepnyDla_LoginSSO);

                // Runs the single insert. Any exception reaches the caller, and in the iBard24
                // flow it triggers the database fallback.
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Creates the parameter with an explicit SQL type, so the column type does not depend on
        /// the .NET type of value.
        /// </summary>
        private void AddSqlParameter(OpDbCommand cmd, [Localizable(false)] string name, SqlDbType sqlDbType, object value)
        {
            var paramBufId = new SqlParameter(name, sqlDbType)
            {
                Value = value
            };
            cmd.Parameters.Add(paramBufId);
        }

        #endregion

        #region Implementacja zapisu do plików ETeczki

        public void SaveFileToETeczka(string _plik, int _czescID, string _nazwaWydruku, bool _podpisany, DateTime _dataPodpisu, bool _usunPlik)
        {
            // Zapisujemy wybrany plik do eTeczki pracownika
            if(printoutCopyItem == null || 
                (printoutCopyItem.ObjSubjectType != PodmiotType.Wspolnik && printoutCopyItem.ObjSubjectType != PodmiotType.Pracownik))
            {
                return;
            }
            DateTime? dataPodpisu = null;
            // Years up to and including 1753, such as DateTime.MinValue, become null. SQL Server's
            // datetime type starts at 1753.
            if (_dataPodpisu.Year > 1753) dataPodpisu = _dataPodpisu;
            // ObjSubjectId names the person whose eTeczka receives the file.
            eTeczki.eTeczkiNarzedzia.ZapiszPlikDoETeczkiPracownika(_plik, printoutCopyItem.ObjSubjectId
                , _czescID, _nazwaWydruku, _podpisany, dataPodpisu, _usunPlik);
        }

        #endregion

    }
}
