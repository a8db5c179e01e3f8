/*
 * Describes a print device as a device type plus its parameters, and builds names and paths for
 * exported printout files. Static helpers map an export format to a localized display name and to
 * an extension without a dot. ObliczPlikEksportu picks a directory, sanitizes the directory and
 * the name, and checks whether the file already exists in one of three places: iBARD24 storage,
 * the terminal client through RDPFile, or the local disk. When the file exists, it makes the path
 * unique. ObliczNazwePlikuEksportu fills a file-name pattern from the printout's names and from
 * the first row of its data queries, then evaluates the pattern with DynamicExpressionManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Helpers;
using ADODB;
using RDPFileLib;


namespace Optima.Common.Logic.Wydruki
{
    /// <summary>
    /// Klasa opisuje urządzenie wydruku z opcjami drukowania
    /// </summary>
    [Serializable]
    public class UrzadzenieWydruku : System.ICloneable
    {
        private UrzadzenieWydrukuTyp m_TypUrzadzenia;
        /// <summary>
        /// Can be null when the three-argument constructor or the setter is given null; Clone
        /// checks for that case.
        /// </summary>
        private UrzadzenieWydrukuParametry m_ParametryUrzadzenia;

        /// <summary>
        /// Konstruktor domyœlny
        /// </summary>
        public UrzadzenieWydruku()
        {
            // Both the default constructor and the type-only constructor start with a fresh
            // parameters object, so ParametryUrzadzenia is non-null until it is replaced.
            m_TypUrzadzenia = UrzadzenieWydrukuTyp.Domyslne;
            m_ParametryUrzadzenia = new UrzadzenieWydrukuParametry();
        }

        /// <summary>
        /// Konstruktor pozwalaj¹cy na okreœlenie typu obiektu
        /// </summary>
        /// <param name="typUrzadzenia"></param>
        public UrzadzenieWydruku(UrzadzenieWydrukuTyp typUrzadzenia)
        {
            m_TypUrzadzenia = typUrzadzenia;
            m_ParametryUrzadzenia = new UrzadzenieWydrukuParametry();
        }

        /// <summary>
        /// Konstruktor pozwalaj¹cy na inicjalizacjê od razu wszystkich parametrów urz¹dzenia
        /// </summary>
        /// <param name="typUrzadzenia"></param>
        /// <param name="parametryUrzadzenia"></param>
        public UrzadzenieWydruku(UrzadzenieWydrukuTyp typUrzadzenia, UrzadzenieWydrukuParametry parametryUrzadzenia)
        {
            m_TypUrzadzenia = typUrzadzenia;
            m_ParametryUrzadzenia = parametryUrzadzenia;
        }

        /// <summary>
        /// Pobiera lub ustawia typ urz¹dzenia na którym bêdzie zrealizowane po-
        /// lecenie wydruku
        /// </summary>
        public UrzadzenieWydrukuTyp TypUrzadzenia
        {
            get { return m_TypUrzadzenia; }
            set { m_TypUrzadzenia = value; }
        }
        /// <summary>
        /// Pobiera lub ustawia parametry wydruku zwi¹zane z danym urz¹dzeniem
        /// </summary>
        public UrzadzenieWydrukuParametry ParametryUrzadzenia
        {
            get { return m_ParametryUrzadzenia; }
            set { m_ParametryUrzadzenia = value; }
        }


        /// <summary>
        /// Returns a localized label from the resources. HTML and HTML40 share one label, Excel and
        /// ExcelXlsx share one, and WordForWindows and WordForWindowsDocx share one. Any value
        /// without a case returns an empty string.
        /// </summary>
        public static string NazwaFormatuEksportu(UrzadzenieWydrukuFormatEksportu f)
        {
            string ret = string.Empty;
            switch (f)
            {
                case UrzadzenieWydrukuFormatEksportu.NoFormat:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_Typ_pliku_określony_w_definicji_wydruku;
                    break;
                case UrzadzenieWydrukuFormatEksportu.TextFile:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikTekstowy;
                    break;
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormat:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikPDF;
                    break;
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikPDF_z_haslem;
                    break;
                case UrzadzenieWydrukuFormatEksportu.HTML:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikHTML;
                    break;
                case UrzadzenieWydrukuFormatEksportu.HTML40:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikHTML;
                    break;
                case UrzadzenieWydrukuFormatEksportu.XML:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikXML;
                    break;
                case UrzadzenieWydrukuFormatEksportu.Excel:
                case UrzadzenieWydrukuFormatEksportu.ExcelXlsx:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikMSExcel;
                    break;
                case UrzadzenieWydrukuFormatEksportu.ExcelDataOnly:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikMSExcel_tylko_dane;
                    break;
                case UrzadzenieWydrukuFormatEksportu.WordForWindows:
                case UrzadzenieWydrukuFormatEksportu.WordForWindowsDocx:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikMSWord;
                    break;
                case UrzadzenieWydrukuFormatEksportu.CrystalReport:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikCrystalReport;
                    break;
                case UrzadzenieWydrukuFormatEksportu.RichText:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikRTF;
                    break;
                case UrzadzenieWydrukuFormatEksportu.EditableRichText:
                    ret = Properties.Wydruki_Resources.NazwaFormatuEksportuWydruku_PlikRTFEdytowalny;
                    break;
                default:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Returns an upper-case extension without the leading dot, marked not localizable because
        /// these are literal file suffixes. NoFormat, HTML40 (which has no case here) and any other
        /// unlisted value return an empty string.
        /// </summary>
        [System.ComponentModel.Localizable(false)]
        public static string RozszerzeniePlikEksportu(UrzadzenieWydrukuFormatEksportu f)
        {
            string ret = string.Empty;
            switch (f)
            {
                case UrzadzenieWydrukuFormatEksportu.NoFormat:
                    ret = "";
                    break;
                case UrzadzenieWydrukuFormatEksportu.TextFile:
                    ret = "TXT";
                    break;
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormat:
                case UrzadzenieWydrukuFormatEksportu.PortableDocFormatWithPassword:
                    ret = "PDF";
                    break;
                case UrzadzenieWydrukuFormatEksportu.HTML:
                    ret = "HTML";
                    break;
                case UrzadzenieWydrukuFormatEksportu.XML:
                    ret = "XML";
                    break;
                case UrzadzenieWydrukuFormatEksportu.Excel:
                    ret = "XLS";
                    break;
                case UrzadzenieWydrukuFormatEksportu.ExcelXlsx:
                    ret = "XLSX";
                    break;
                case UrzadzenieWydrukuFormatEksportu.ExcelDataOnly:
                    ret = "XLS";
                    break;
                case UrzadzenieWydrukuFormatEksportu.WordForWindows:
                    ret = "DOC";
                    break;
                case UrzadzenieWydrukuFormatEksportu.WordForWindowsDocx:
                    ret = "DOCX";
                    break;
                case UrzadzenieWydrukuFormatEksportu.CrystalReport:
                    ret = "RPT";
                    break;
                case UrzadzenieWydrukuFormatEksportu.RichText:
                    ret = "RTF";
                    break;
                case UrzadzenieWydrukuFormatEksportu.EditableRichText:
                    ret = "RTF";
                    break;
                default:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Builds the full path of an export file from the directory kind, the name and the format.
        /// If that path is taken, it either adds a subfolder (for the temporary directory) or a
        /// unique suffix to the name (for other directories). The existence check goes to iBARD24
        /// storage, to the terminal client, or to the local disk.
        /// </summary>
        public static string ObliczPlikEksportu(UrzadzenieWydrukuTypKataloguEksp typKatalogu, string katalog,
                                                string nazwa, UrzadzenieWydrukuFormatEksportu format, bool iBARD24, bool zawszeKatalogTymczasowyLokalny = false)
        {
            string ret = string.Empty;
            string katalogPliku = string.Empty;
            string rozszerzenie = RozszerzeniePlikEksportu(format);
            // iBARD24 forces local temporary handling, which makes corDb false below, so RDPFile
            // is never used on that path.
            if (iBARD24) zawszeKatalogTymczasowyLokalny = true;

            // corDb is true only when the application takes data from the terminal client and
            // local temporary handling is not forced. In that case the temporary directory and the
            // existence check both go through RDPFile.
            bool corDb = OptimaContext.Instance.OptimaAccess.Application.UseDataFromTerminalClient != 0 && !zawszeKatalogTymczasowyLokalny;

            // Podany uses the caller's directory as given. Tymczasowy asks for a temporary path
            // from the client side or the local side. Any other kind leaves the directory empty,
            // so the result is a bare file name.
            switch (typKatalogu)
            {
                case UrzadzenieWydrukuTypKataloguEksp.Podany:
                    katalogPliku = katalog;
                    break;
                case UrzadzenieWydrukuTypKataloguEksp.Tymczasowy:
                    if (corDb)
                    {
                        RDPFile rdpFile = new RDPFile();
                        katalogPliku = rdpFile.GetTempPath();
                    }
                    else
                    {
                        katalogPliku = PathHelper.GetTempPathWithCreateIfDoesNotExist();
                    }
                    break;
                default:
                    break;
            }

            // Invalid characters in the directory are replaced with '_' only outside iBARD24. The
            // file name below is sanitized in both branches.
            if (!iBARD24)
                katalogPliku = FileHelper.MakeValidPath(katalogPliku, '_');

            nazwa = FileHelper.MakeValidFileName(nazwa, true);

            if (iBARD24)
            {
                // Joins with a forward slash and uses ChangeExtension, so an extension already in
                // the name is replaced: directory "exp" with name "raport.v1" and PDF gives
                // "exp/raport.PDF".
                string fullNameFile =  System.IO.Path.ChangeExtension(katalogPliku + "/" + nazwa, rozszerzenie);
                Optima.Common.Logic.IBard24.IBard24NoFormsSupport ibard24 = new Optima.Common.Logic.IBard24.IBard24NoFormsSupport();
                // The existence check runs against iBARD24 storage, not the local file system.
                if (ibard24.FileExists(fullNameFile))
                {
                    //Nazwa jest zajeta - trzeba sprawdzic czy moze dajemy inny plik temp lub tworzymy nowa nazwe
                    if (typKatalogu == UrzadzenieWydrukuTypKataloguEksp.Tymczasowy)
                    {
                        bool subfolderCreateNow = false;
                        // For the temporary directory, the path is made unique by adding a
                        // subfolder, and katalogPliku receives that subfolder. If the call reports
                        // that it created the subfolder just now, the folder is registered with
                        // the context so it is deleted on dispose.
                        ret = WydrukiNarzedziaLogic.MakeFilePathUniqueByAddingSubfolder(fullNameFile, false, true, true, out katalogPliku, out subfolderCreateNow);
                        if (subfolderCreateNow)
                        {
                            Optima.Common.Logic.OptimaContext.Instance.AddFolderToDeleteOnDispose(katalogPliku);
                        }
                    }
                    else
                    {
                        // For other directories the name gets a unique suffix and the path is
                        // rebuilt the same way as the first attempt.
                        nazwa = WydrukiNarzedziaLogic.AppendUniqueSuffix(nazwa, true);
                        ret = System.IO.Path.ChangeExtension(katalogPliku + "/" + nazwa, rozszerzenie);
                    }
                }
                else
                {
                    ret = fullNameFile;
                }
            }
            else
            {
                // This branch appends "." and the extension instead of changing the extension, so
                // "raport.v1" with PDF gives "raport.v1.PDF", and NoFormat leaves a trailing dot.
                string fullNameFile = System.IO.Path.Combine(katalogPliku, nazwa) + "." + rozszerzenie;
                bool fullNameFileExists = false;
                // The existence check follows the same side as the temporary directory: the
                // terminal client when corDb is true, otherwise the local disk.
                if (corDb)
                {
                    RDPFile rdpFile = new RDPFile();
                    fullNameFileExists = rdpFile.FileExist(fullNameFile);
                }
                else
                {
                    fullNameFileExists = System.IO.File.Exists(fullNameFile);
                }
                if (fullNameFileExists)
                {
                    //Nazwa jest zajeta - trzeba sprawdzic czy moze dajemy inny plik temp lub tworzymy nowa nazwe
                    if (typKatalogu == UrzadzenieWydrukuTypKataloguEksp.Tymczasowy)
                    {
                        bool subfolderCreateNow = false;
                        // Same subfolder strategy and dispose registration as in the iBARD24
                        // branch, with corDb passed through to the helper.
                        ret = WydrukiNarzedziaLogic.MakeFilePathUniqueByAddingSubfolder(fullNameFile, corDb, false, true, out katalogPliku, out subfolderCreateNow);
                        if (subfolderCreateNow)
                        {
                            Optima.Common.Logic.OptimaContext.Instance.AddFolderToDeleteOnDispose(katalogPliku);
                        }
                    }
                    else
                    {
                        nazwa = WydrukiNarzedziaLogic.AppendUniqueSuffix(nazwa, true);
                        string tempname = nazwa;
                        // The extension is added only when the suffixed name does not already end
                        // with it, compared case-insensitively. A dot is inserted unless the name
                        // ends with a backslash, and an empty name receives the bare extension
                        // with no dot.
                        if (System.IO.Path.GetExtension(tempname).ToUpper() != ("." + rozszerzenie).ToUpper())
                        {
                            if (tempname.Length > 0)
                            {
                                if (tempname.Substring(tempname.Length - 1, 1) != "\\")
                                {
                                    tempname += ".";
                                }
                            }
                            tempname += rozszerzenie;
                        }
                        ret = System.IO.Path.Combine(katalogPliku, tempname);
                    }
                }
                else
                {
                    ret = fullNameFile;
                }
            }

            return ret;
        }

        public string WzorzecNazwyPlikuWynikowegoWydrukow
        {
            // The global file-name pattern is read from configuration on every access and trimmed;
            // it is the fallback when the printout has no pattern of its own.
            get { return OptimaContext.Instance.ConfigAccess.GetValue("WzorzecNazwyPlikuWynikowegoWydrukow").Trim(); }
        }

        /// <summary>
        /// Metoda oblicza nazwę pliku wynikowego dla danego wydruku zgodnie ze wzorcem nazwy pliku wynikowego. Utworzenie danych obliczeniowych.
        /// </summary>
        /// <param name="_w"></param>
        /// <param name="_zmienneDyn"></param>
        /// <param name="defaultName"></param>
        /// <returns></returns>
        public string ObliczNazwePlikuEksportu(Wydruk _w, System.Collections.Generic.IDictionary<string, DynamicParametersLanguage.DynamicVariable> _zmienneDyn, string defaultName = "")
        {
            string ret = string.Empty;
            // The printout's own pattern takes priority; the global pattern is used only when the
            // printout's pattern is empty after trimming.
            string pattern = _w.WzorzecNazwyPlikuWynikowego.Trim();
            if (pattern.IsNullOrEmpty())
                pattern = WzorzecNazwyPlikuWynikowegoWydrukow;

            if (!pattern.IsNullOrEmpty())
            {
                ret = pattern.Trim();
                // {NazwaWydruku} and {NazwaZestawu} are replaced directly and case-insensitively,
                // before the scan for placeholders, so they never reach the query lookup.
                ret = System.Text.RegularExpressions.Regex.Replace(ret, "{NazwaWydruku}", _w.Nazwa, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                ret = System.Text.RegularExpressions.Regex.Replace(ret, "{NazwaZestawu}", _w.NazwaZestawu, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                List<string> listPlaceHolders = new List<string>();

                // Collects every remaining {...} placeholder, upper-cased and with spaces removed:
                // "{Data Dok}_{numer}" yields DATADOK and NUMER. A "{" with no closing "}" stops
                // the scan.
                int istart = 0;
                while (true)
                {
                    int podst = ret.IndexOf("{", istart);
                    if (podst < 0) break;
                    int konst = ret.IndexOf("}", podst);
                    if (konst < 0) break;

                    listPlaceHolders.Add(ret.Sub(podst + 1, konst - podst - 1).ToUpper().Replace(" ", ""));

                    istart = konst;
                }

                // Each data query of the printout contributes values from its first row only. A
                // column whose upper-cased name equals a collected placeholder becomes a dynamic
                // variable typed by its ADO field type. Because column names keep their spaces, a
                // column named "Data Dok" never matches. A later query overwrites a value set by
                // an earlier one under the same name.
                foreach (string sql in _w.ZapytaniaAktualizacjiDanychRecordsetu)
                {
                    Recordset rs = OptimaContext.Instance.Data.SqlUtils.GetSqlRecordset(sql, false);

                    // MoveFirst is skipped when the recordset is empty, which is when BOF and EOF
                    // are both true; calling it then would fail.
                    if (!(rs.BOF && rs.EOF))
                        rs.MoveFirst();
                    while (!rs.BOF && !rs.EOF)
                    {
                        for (int i = 0; i < rs.Fields.Count; i++)
                        {
                            string fieldNameUpper = rs.Fields[i].Name.ToUpper();
                            if (listPlaceHolders.Contains(fieldNameUpper))
                            {
                                object rsValue = rs.Fields[i].Value;
                                // Null and DBNull values are skipped, so the placeholder keeps any
                                // value it already had in the dictionary.
                                if (!rsValue.IsNullOrDBNull())
                                {
                                    DataTypeEnum rsfiledType = rs.Fields[i].Type;

                                    switch (rsfiledType)
                                    {
                                        case DataTypeEnum.adBSTR:
                                        case DataTypeEnum.adChar:
                                        case DataTypeEnum.adLongVarChar:
                                        case DataTypeEnum.adLongVarWChar:
                                        case DataTypeEnum.adVarChar:
                                        case DataTypeEnum.adVarWChar:
                                        case DataTypeEnum.adWChar:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToString(rsValue), DynamicParametersLanguage.DynamicVariableValueType.Text,
                                                            DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);
                                            break;
                                        case DataTypeEnum.adBigInt:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToInt64(rsValue), DynamicParametersLanguage.DynamicVariableValueType.IntegerNumber,
                                                            DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);
                                            break;
                                        case DataTypeEnum.adUnsignedBigInt:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToUInt64(rsValue), DynamicParametersLanguage.DynamicVariableValueType.IntegerNumber,
                                                            DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);
                                            break;
                                        case DataTypeEnum.adInteger:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToInt32(rsValue), DynamicParametersLanguage.DynamicVariableValueType.IntegerNumber,
                                                            DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);
                                            break;
                                        case DataTypeEnum.adUnsignedInt:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToUInt32(rsValue), DynamicParametersLanguage.DynamicVariableValueType.IntegerNumber,
                                                            DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);
                                            break;
                                        case DataTypeEnum.adSmallInt:
                                        case DataTypeEnum.adTinyInt:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToInt16(rsValue), DynamicParametersLanguage.DynamicVariableValueType.IntegerNumber,
                                                            DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);
                                            break;
                                        case DataTypeEnum.adUnsignedSmallInt:
                                        case DataTypeEnum.adUnsignedTinyInt:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToUInt16(rsValue), DynamicParametersLanguage.DynamicVariableValueType.IntegerNumber,
                                                            DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);
                                            break;
                                        // Binary columns, and any type without a case, are ignored
                                        // and produce no variable.
                                        case DataTypeEnum.adBinary:
                                        case DataTypeEnum.adVarBinary:
                                            break;
                                        case DataTypeEnum.adCurrency:
                                        case DataTypeEnum.adDecimal:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToDecimal(rsValue),
                                            DynamicParametersLanguage.DynamicVariableValueType.DecimalNumber,
                                            DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);
                                            break;
                                        case DataTypeEnum.adDouble:
                                        case DataTypeEnum.adNumeric:
                                        case DataTypeEnum.adVarNumeric:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToDouble(rsValue),
                                                 DynamicParametersLanguage.DynamicVariableValueType.DecimalNumber,
                                                 DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);
                                            break;
                                        case DataTypeEnum.adSingle:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToSingle(rsValue),
                                                           DynamicParametersLanguage.DynamicVariableValueType.DecimalNumber,
                                                           DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);
                                            break;
                                        case DataTypeEnum.adDate:
                                        case DataTypeEnum.adDBDate:
                                        case DataTypeEnum.adDBTimeStamp:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToDateTime(rsValue), DynamicParametersLanguage.DynamicVariableValueType.Date,
                                                                       DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);

                                            break;
                                        case DataTypeEnum.adBoolean:
                                            UstawZmiennaDynamiczna(rs.Fields[i].Name, Convert.ToBoolean(rsValue), DynamicParametersLanguage.DynamicVariableValueType.Boolean,
                                                                                   DynamicParametersLanguage.DynamicVariableValueRange.LocalDedicatedRecBuf, ref _zmienneDyn, ref _w);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                        // Leaving the loop after the first row means later rows of the query are
                        // never read.
                        break;
                    }
                }

                // The e-mail attachment prefix is exposed as a text variable only when it is
                // non-empty and the caller has not already supplied a variable under that key.
                if (!string.IsNullOrEmpty(_w.EMAIL_ATTACHFILEPREFIX) && !_zmienneDyn.ContainsKey("EMAIL_ATTACHFILEPREFIX"))
                    _zmienneDyn.Add(new KeyValuePair<string, DynamicParametersLanguage.DynamicVariable>("EMAIL_ATTACHFILEPREFIX", new Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable("EMAIL_ATTACHFILEPREFIX", _w.EMAIL_ATTACHFILEPREFIX, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.Text)));

                // The expression manager evaluates the pattern with the collected variables. If
                // the result is blank, the name falls back to defaultName, or to the printout's
                // name when defaultName is empty.
                Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager dynamicExpressionManagerDoWydruku = new Optima.Common.Logic.DynamicParametersLanguage.DynamicExpressionManager(ret, _zmienneDyn);
                ret = dynamicExpressionManagerDoWydruku.ComputeForFileName(); ;
                if (string.IsNullOrEmpty(ret.Trim()))
                    ret = defaultName.IsNullOrEmpty() ? _w.Nazwa : defaultName;
            }
            else
            {
                // Without any pattern, the name is defaultName or the printout's name. A
                // declaration printout that still ends up with an empty name gets the name part of
                // a temporary file name instead.
                ret = defaultName.IsNullOrEmpty() ? _w.Nazwa : defaultName;

                if (ret.IsNullOrEmpty() && _w.Typ == TypWydruku.Deklaracje)
                    ret = System.IO.Path.GetFileNameWithoutExtension( FileHelper.GetSafeTempFileName());
            }

            // The final name is always passed through MakeValidFileName, whichever branch produced
            // it.
            ret = FileHelper.MakeValidFileName(ret);
            return ret;
        }

        /// <summary>
        /// Sets the value on the printout first, then mirrors it into the dictionary under the
        /// upper-cased name, creating the entry when it is missing. Date and Boolean values go to
        /// their dedicated properties and all other types go to Value. With a null dictionary, only
        /// the printout is updated.
        /// </summary>
        private void UstawZmiennaDynamiczna(string nazwa, object wartosc, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType typ, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueRange zakres, ref System.Collections.Generic.IDictionary<string, DynamicParametersLanguage.DynamicVariable> _zmienneDyn, ref Wydruk _w)
        {
            _w.UstawZmiennaDynamiczna(nazwa, wartosc, typ, zakres);
            if (_zmienneDyn == null) return;
            Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable _dynVar = null;
            if (!_zmienneDyn.TryGetValue(nazwa.ToUpper(), out _dynVar))
            {
                _dynVar = new Optima.Common.Logic.DynamicParametersLanguage.DynamicVariable(nazwa, wartosc, typ, zakres);
                _zmienneDyn.Add(nazwa.ToUpper(), _dynVar);
            }
            switch (typ)
            {
                case DynamicParametersLanguage.DynamicVariableValueType.Date:
                    _dynVar.DateTimeValue = Convert.ToDateTime(wartosc); break;
                case DynamicParametersLanguage.DynamicVariableValueType.Boolean:
                    _dynVar.BooleanValue = Convert.ToBoolean(wartosc); break;
                default:
                    _dynVar.Value = wartosc; break;
            }
        }
        
        /// <summary>
        /// The clone gets the same device type and a cloned parameters object. When the source
        /// parameters are null, the clone keeps the fresh default parameters that the type-only
        /// constructor creates, so the clone never has null parameters.
        /// </summary>
        public object Clone()
        {
            var klon = new UrzadzenieWydruku(this.TypUrzadzenia);

            if (this.ParametryUrzadzenia != null)
            {
                klon.ParametryUrzadzenia = (UrzadzenieWydrukuParametry)this.ParametryUrzadzenia.Clone();
            }
            return klon;
        }
    }
}
