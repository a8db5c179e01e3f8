/*
 * Stores a file in an employee's eTeczka. A stored procedure records the document and reports
 * where the file belongs. The file then goes into the database's binary data, into IBard24
 * storage, or into a folder on a local or terminal-client disk. The read-only properties query the
 * company database on every read for the eTeczka parts, the default part and the current
 * operator's signature settings. ZapiszPlikDoETeczkiPracownika falls back to CzescDomyslna when no
 * part is given, and on any storage failure calls DeleteFormFromETeczka to remove the document it
 * just recorded before rethrowing.
 */
using CDNBase;
using CDNTwrb1;
using log4net;
using Optima.Common.DataAccess;
using Optima.Common.Logic.IBard24;
using Optima.Common.Logic.Wydruki;
using RDPFileLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Optima.Common.Logic.eTeczki
{
    /// <summary>
    /// Static helpers whose only field is the logger, so every call reads the database fresh and
    /// the members can be called in any order.
    /// </summary>
    public static class eTeczkiNarzedzia
    {
        public enum eTeczkaTarget
        {
            Baza = 0,
            Dysk = 1,
            IBard24 = 2
        }

        private static readonly ILog _log = LogManager.GetLogger(typeof(eTeczkiNarzedzia));

        // from ETE_Nazwa, id from ETE
        public static Dictionary<int, string> Czesci
        {
            get
            {
                Dictionary<int, string> d = new Dictionary<int, string>();
                // Returns every part except the one named 'Do zatwierdzenia', keyed by ETE_EteID;
                // a repeated ID would make Dictionary.Add throw. A new query runs on each read, so
                // a caller that reads it in a loop should keep the result.
                var dtr = OptimaContext.Instance.Data.SqlUtils.GetSqlDataTable("SELECT ETE_EteID, ETE_Nazwa FROM CDN.ETeczki WHERE ETE_Nazwa <> 'Do zatwierdzenia'", true);
                foreach (DataRow dr in dtr.Rows)
                {
                    d.Add(Convert.ToInt32(dr["ETE_EteID"]), Convert.ToString(dr["ETE_Nazwa"]));
                }
                return d;
            }
        }

        public static int CzescDomyslna
        {
            get
            {
                // Returns the ID of a row flagged ETE_Domyslna, or 0 when no row is flagged; the
                // IF EXISTS branch makes the query yield 0 rather than no row.
                return OptimaContext.Instance.Data.SqlUtils.GetSqlInt("IF EXISTS(SELECT * FROM CDN.ETeczki WHERE ETE_Domyslna<>0) SELECT TOP 1 ETE_EteID FROM CDN.ETeczki WHERE ETE_Domyslna<>0 ELSE SELECT 0", true);
            }
        }

        public static bool Podpis
        {
            get
            {
                // Looks up the row of the operator currently logged in. With no row the query
                // selects 0, so an operator without a certificate entry reads as false.
                int pd = OptimaContext.Instance.Data.SqlUtils.GetSqlInt($"IF EXISTS (SELECT * FROM CDN.ETeczkiCertyfikaty WHERE ETC_OpeID = {OptimaContext.Instance.OptimaAccess.LoginInfo.OperatorID}) SELECT ETC_Podpis FROM CDN.ETeczkiCertyfikaty WHERE ETC_OpeID = {OptimaContext.Instance.OptimaAccess.LoginInfo.OperatorID} ELSE SELECT 0", true);

                return pd != 0;
            }
        }

        public static string PodpisThumbprint
        {
            get
            {
                // Same lookup as Podpis but returns the stored thumbprint, or an empty string when
                // the operator has no row.
                string st = OptimaContext.Instance.Data.SqlUtils.GetSqlString($"IF EXISTS (SELECT * FROM CDN.ETeczkiCertyfikaty WHERE ETC_OpeID = {OptimaContext.Instance.OptimaAccess.LoginInfo.OperatorID}) SELECT ETC_Thumbprint FROM CDN.ETeczkiCertyfikaty WHERE ETC_OpeID = {OptimaContext.Instance.OptimaAccess.LoginInfo.OperatorID} ELSE SELECT ''", true);

                return st;
            }
        }

        public static int ZapiszPlikDoETeczkiPracownika(string _plik, int _prcID, int _czescID, string _nazwa, bool _podpisany, DateTime? _dataPodpisu, bool _usunPlik)
        {

            int result = 0;
            int target = 0;
            string targetPath = string.Empty;
            if (_log.IsInfoEnabled) _log.Info("Zapis wydruku do eTeczki; plik = " + _plik);
            using (IDbConnection cn = OptimaContext.Instance.Data.CreateCompanyConnection())
            {
                int czIID = _czescID;
                // 0 means no part was chosen; if no part is flagged as default either, 0 is passed
                // to the procedure.
                if (czIID == 0)
                    czIID = CzescDomyslna;

                IDbCommand cm = cn.CreateCommand();
                try
                {
                    cm.CommandType = CommandType.StoredProcedure;
                    cm.CommandText = "[CDN].[DodajDokumentDoTeczkiPracownika]";
                    IDbDataParameter prm = cm.CreateParameter();
                    prm.ParameterName = "@praId";
                    prm.Value = _prcID;
                    prm.Direction = ParameterDirection.Input;
                    cm.Parameters.Add(prm);
                    prm = cm.CreateParameter();
                    prm.ParameterName = "@eteId";
                    prm.Value = czIID;
                    prm.Direction = ParameterDirection.Input;
                    cm.Parameters.Add(prm);
                    prm = cm.CreateParameter();
                    prm.ParameterName = "@opeId";
                    prm.Value = OptimaContext.Instance.LoginData.Login.OperatorID;
                    prm.Direction = ParameterDirection.Input;
                    cm.Parameters.Add(prm);
                    prm = cm.CreateParameter();
                    prm.ParameterName = "@nazwa";
                    prm.Value = _nazwa;
                    prm.Direction = ParameterDirection.Input;
                    cm.Parameters.Add(prm);
                    prm = cm.CreateParameter();
                    prm.ParameterName = "@nazwaPliku";
                    // Only the name without directories goes into @nazwaPliku; the full source
                    // path goes into @path.
                    prm.Value = Path.GetFileName(Path.GetFileName(_plik));
                    prm.Direction = ParameterDirection.Input;
                    cm.Parameters.Add(prm);
                    prm = cm.CreateParameter();
                    prm.ParameterName = "@path";
                    prm.Value = _plik;
                    prm.Direction = ParameterDirection.Input;
                    cm.Parameters.Add(prm);
                    prm = cm.CreateParameter();
                    prm.ParameterName = "@podpisany";
                    prm.Value = (_podpisany ? 1 : 0);
                    prm.Direction = ParameterDirection.Input;
                    cm.Parameters.Add(prm);
                    prm = cm.CreateParameter();
                    prm.ParameterName = "@dataPodpisu";
                    // The signing date is sent as a yyyy-MM-dd string with no time part, or as
                    // null when no date is given.
                    prm.Value = _dataPodpisu != null ? ((DateTime)_dataPodpisu).ToString("yyyy-MM-dd") : null;
                    prm.Direction = ParameterDirection.Input;
                    cm.Parameters.Add(prm);
                    prm = cm.CreateParameter();
                    prm.ParameterName = "@out";
                    prm.Value = -1;
                    prm.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(prm);
                    prm = cm.CreateParameter();
                    prm.ParameterName = "@target";
                    prm.Value = -1;
                    prm.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(prm);
                    prm = cm.CreateParameter();
                    prm.ParameterName = "@targetpath";
                    prm.DbType = DbType.String;
                    // An output string parameter needs an explicit type and size, here 512
                    // characters, for the provider to return its value.
                    prm.Size = 512;
                    prm.Value = "";
                    prm.Direction = ParameterDirection.Output;
                    cm.Parameters.Add(prm);
                    
                    if (_log.IsInfoEnabled) _log.Info("Zapis wydruku do eTeczki - wykonanie zapytania " + cm.CommandText);
                    cm.ExecuteScalar();

                    // These outputs drive the rest: @out is the new document ID, later used as
                    // TWAID and as PTD_PtdID; @target picks the storage branch; @targetpath is a
                    // file path whose directory is the destination.
                    result = Convert.ToInt32(((IDataParameter)(cm.Parameters["@out"])).Value);
                    target = Convert.ToInt32(((IDataParameter)(cm.Parameters["@target"])).Value);
                    targetPath = Convert.ToString(((IDataParameter)(cm.Parameters["@targetpath"])).Value);
                    if (_log.IsInfoEnabled) _log.Info(string.Format("Zapis wydruku do eTeczki - po wykonaniu zapytania; eTeczkaID = {0}, target = {1}, targetpath = {2}", result, target, targetPath));
                }
                finally
                {
                    // The connection closes here, before any storage; the later steps use their
                    // own session or connection.
                    cn.Close();
                }

                if (result > 0)
                    switch ((eTeczkaTarget)target)
                    {
                        case eTeczkaTarget.Baza:
                        case eTeczkaTarget.IBard24:
                            {
                                if (_log.IsInfoEnabled) _log.Info("Zapis wydruku do eTeczki do bazy lub IBard24");
                                string tempFile = string.Empty;
                                string magazynDanychFilePath = string.Empty;
                                try
                                {
                                    // Both database and IBard24 storage add a DaneBinarne entry of
                                    // type 20, tied to the document through TWAID; s.Save below
                                    // commits it.
                                    IAdoSession s = OptimaContext.Instance.LoginData.Login.CreateSession();
                                    IDanaBinarna daneBin = null;
                                    daneBin = ((ICollection)s.CreateObject("CDN.DaneBinarne")).AddNew() as IDanaBinarna;
                                    
                                    if(daneBin != null)
                                    {
                                        daneBin.Typ = 20;
                                        daneBin.TWAID = result;
                                        daneBin.NazwaPliku = Path.GetFileName(_plik);
                                        
                                        if (target == (int)eTeczkaTarget.Baza)
                                        {
                                            if (_log.IsInfoEnabled) _log.Info("do bazy");
                                            daneBin.MagazynDanych = 1;
                                            if (!string.IsNullOrEmpty(targetPath)) //zapisanie na dysku przed zapisem do bazy
                                            {
                                                string folder = Path.GetDirectoryName(targetPath);
                                                if (!Directory.Exists(folder))
                                                    Directory.CreateDirectory(folder);
                                                // The copy keeps the source file name inside the
                                                // directory of targetPath. File.Copy without
                                                // overwrite throws if that file already exists,
                                                // which sends control to the catch and removes the
                                                // document.
                                                tempFile = Path.Combine(folder, Path.GetFileName(_plik));
                                                File.Copy(_plik, tempFile);
                                            }
                                            else
                                                tempFile = _plik;

                                            daneBin.DodajPlik(tempFile);
                                            // A copy made above is always removed once it has been
                                            // added. The source itself is removed only when
                                            // _usunPlik is set.
                                            if (_usunPlik || tempFile != _plik)
                                                File.Delete(tempFile);
                                        }
                                        else if (target == (int)eTeczkaTarget.IBard24)
                                        {
                                            if (_log.IsInfoEnabled) _log.Info("do IBard24");
                                            daneBin.MagazynDanych = 2;
                                            
                                            // The path is switched to backslashes so
                                            // Path.GetDirectoryName can split it, then back to
                                            // forward slashes; for example root/Teczki/doc.pdf
                                            // gives root/Teczki. Any ':/?' left in the result
                                            // becomes '://?'.
                                            string ibardFolder = Path.GetDirectoryName(targetPath.Replace("/", "\\")).Replace("\\", "/").Replace(":/?","://?");

                                            daneBin.IBard24FolderPath = ibardFolder;

                                            daneBin.DodajPlik(_plik);

                                            IBard24NoFormsSupport ibard = new IBard24NoFormsSupport();
                                            
                                            ibard.CreateFolderIfNotExists(ibardFolder);

                                            // The file is stored under a unique name from
                                            // DBSavePrintoutManager, which replaces the plain file
                                            // name set on the entry earlier.
                                            string ibardName = DBSavePrintoutManager.GetIBardUniqueFileNameFromFullFilePath(_plik);
                                            daneBin.NazwaPliku = ibardName;

                                            // Set before the upload so the catch block knows which
                                            // remote file to delete if SaveFile or a later step
                                            // fails.
                                            magazynDanychFilePath = ibardFolder + "/" + ibardName;

                                            ibard.SaveFile(_plik, magazynDanychFilePath, true, true, true);

                                            // The document row is rewritten with the name and
                                            // folder actually used in IBard24, matching the row by
                                            // the ID from @out.
                                            OptimaContext.Instance.Data.SqlUtils.ExecuteSqlQuery("UPDATE cdn.PracTeczkiDokumenty SET PTD_NazwaPliku = @nazwaPliku, PTD_Sciezka = @sciezka WHERE PTD_PtdID = @ptdId",
                                                new SqlParameter("@nazwaPliku", (object)ibardName ?? DBNull.Value),
                                                new SqlParameter("@sciezka", ibardFolder + "/" + ibardName),
                                                new SqlParameter("@ptdId", result));
                                        }
                                    }

                                    // When AddNew yields no IDanaBinarna, the session is still
                                    // saved, with no file attached.
                                    s.Save();
                                }
                                catch (Exception ex)
                                {
                                    if (_log.IsInfoEnabled) _log.Info("Wystąpił błąd " + ex.Message + ". Usuwanie dokumentu z eTeczki");
                                    // Rolls back the document record first. DeleteFormFromETeczka
                                    // swallows its own errors, so the file cleanup below still
                                    // runs.
                                    DeleteFormFromETeczka(result);
                                    // In the IBard24 branch tempFile stays empty and is skipped.
                                    // In the database branch without a copy, tempFile is the
                                    // source file, so it is deleted only when _usunPlik is set.
                                    if (_usunPlik || tempFile != _plik)
                                    {
                                        if (!string.IsNullOrEmpty(tempFile))
                                        {
                                            try
                                            {
                                                if (File.Exists(tempFile))
                                                {
                                                    if (_log.IsInfoEnabled) _log.Info("Usunięto dokument. Usuwanie pliku " + tempFile);
                                                    File.Delete(tempFile);
                                                }
                                            }
                                            catch (Exception) { }
                                        }
                                    }

                                    // Each cleanup step swallows its own errors, so the exception
                                    // that reaches the caller is the one that caused the failure.
                                    if (!string.IsNullOrEmpty(magazynDanychFilePath))
                                    {
                                        try
                                        {
                                            IBard24NoFormsSupport ibard = new IBard24NoFormsSupport();
                                            if (ibard.FileExists(magazynDanychFilePath))
                                            {
                                                if (_log.IsInfoEnabled) _log.Info("Usunięto dokument. Usuwanie pliku " + magazynDanychFilePath);
                                                ibard.DeleteFile(magazynDanychFilePath);
                                            }
                                        }
                                        catch (Exception) { }
                                    }

                                    throw ex;
                                }

                                break;
                            }

                        case eTeczkaTarget.Dysk:
                            {
                                if (_log.IsInfoEnabled) _log.Info("Zapis wydruku do eTeczki do pliku na dysk");
                                try
                                {
                                    string folder = Path.GetDirectoryName(targetPath);

                                    // A non-zero UseDataFromTerminalClient means the destination
                                    // folder is on the terminal client's disk. RDPFile then
                                    // creates the folder there and copies the file from the
                                    // server.
                                    if (OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0)
                                    {
                                        RDPFile rdpFile = new RDPFile();
                                        if (!rdpFile.DirectoryExist(folder))
                                        {
                                            if (_log.IsInfoEnabled) _log.Info("Tworzenie katalogu " + folder + " na dysku klienckim");
                                            rdpFile.CreateDirectory(folder);
                                            if (_log.IsInfoEnabled) _log.Info("Utworzono");
                                        }
                                        else if (_log.IsInfoEnabled)
                                            _log.Info("Katalog CLIENT/" + folder + " już istnieje na dysku");


                                        string fullDestPath = Path.Combine(folder, Path.GetFileName(_plik));

                                        if (_log.IsInfoEnabled) _log.Info("Kopiowanie pliku SERVER/" + _plik + " do lokalizacji CLIENT/" + fullDestPath);
                                        rdpFile.SaveFileToRemoteClient(fullDestPath, _plik);

                                        // The server copy is deleted only after the transfer call
                                        // returns, so a failed transfer leaves the source in
                                        // place.
                                        if (_usunPlik)
                                        {
                                            if (_log.IsInfoEnabled) _log.Info("Skopiowano; usuwanie pliku SERVER/" + _plik);
                                            File.Delete(_plik);
                                            if (_log.IsInfoEnabled) _log.Info("Usunięto");
                                        }
                                    }
                                    else
                                    {
                                        if (!Directory.Exists(folder))
                                        {
                                            if (_log.IsInfoEnabled) _log.Info("Tworzenie katalogu " + folder);
                                            Directory.CreateDirectory(folder);
                                            if (_log.IsInfoEnabled) _log.Info("Utworzono");
                                        }
                                        else if (_log.IsInfoEnabled)
                                            _log.Info("Katalog " + folder + " już istnieje");


                                        string fullDestPath = Path.Combine(folder, Path.GetFileName(_plik));

                                        if (_log.IsInfoEnabled) _log.Info("Kopiowanie pliku " + _plik + " do lokalizacji " + fullDestPath);
                                        // File.Copy without overwrite throws if a file of that
                                        // name already exists in the folder, and the catch then
                                        // removes the document.
                                        File.Copy(_plik, fullDestPath);
                                        if (_usunPlik)
                                        {
                                            if (_log.IsInfoEnabled) _log.Info("Skopiowano; usuwanie pliku " + _plik);
                                            File.Delete(_plik);
                                            if (_log.IsInfoEnabled) _log.Info("Usunięto");
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    if (_log.IsInfoEnabled) _log.Info("Wystąpił błąd " + ex.Message + ". Usuwanie dokumentu z eTeczki");
                                    // On failure only the document record is removed. A file
                                    // already copied to the destination stays there, and the
                                    // source is never deleted on this path.
                                    DeleteFormFromETeczka(result);
                                    if (_log.IsInfoEnabled) _log.Info("Usunięto dokument");
                                    throw ex;
                                }
                                break;
                            }
                    }

                // Returns the document ID from @out, whether or not a storage branch ran.
                return result;
            }
        }
        /// <summary>
        /// Deletes a document by its ID through the removal procedure. It swallows every exception,
        /// including a failure to connect, so it never throws; the save method uses it to roll back
        /// a document whose file could not be stored.
        /// </summary>
        private static void DeleteFormFromETeczka(int _twaid)
        {
            try
            {
                using (IDbConnection cn = OptimaContext.Instance.Data.CreateCompanyConnection())
                {
                    IDbCommand cm = cn.CreateCommand();
                    try
                    {
                        cm.CommandType = CommandType.StoredProcedure;
                        cm.CommandText = "[cdn].[UsunDokumentZTeczkiPracownika]";
                        IDbDataParameter prm = cm.CreateParameter();
                        prm.ParameterName = "@ptdId";
                        prm.Value = _twaid;
                        prm.Direction = ParameterDirection.Input;
                        cm.Parameters.Add(prm);

                        cm.ExecuteScalar();
                    }
                    finally
                    {
                        cn.Close();
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
