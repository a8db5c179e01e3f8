/*
 * JSON base class for the DeklaracjeWeb data objects, built on Newtonsoft.Json. Deserialize reads
 * text into the runtime type of the instance it is called on, so a derived DTO can serve as a
 * template for parsing its own type. Serialize writes the instance and can also save the text to a
 * per-type file under the user's application data folder. The static NormalizeJSON helpers rewrite
 * CIT-8 payload text into the nested shape before it is parsed.
 */
namespace Optima.Common.Logic.Services.DeklaracjeWeb.Common
{
    using System;
    using System.IO;
    using Optima.ERP;
    using Newtonsoft.Json;

    public class DataSerializer : Reflactor
    {
        private static log4net.ILog _logger = null;
        /// <summary>
        /// Created lazily on first use and shared by every instance; the logger is named after
        /// DeklaracjaWeb, not after this class.
        /// </summary>
        public static log4net.ILog Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = log4net.LogManager.GetLogger(typeof(DeklaracjaWeb));
                }
                return _logger;
            }
        }
        #region Method
        /// <summary>
        /// Deserialize JSON
        /// </summary>
        /// <param name="_jvalue">Objekt</param>
        public virtual object Deserialize(string _jvalue)
        {
            object result = null;
            // Null and empty input both return null without calling the parser.
            if ((_jvalue != null) && (_jvalue != string.Empty))
            {
                // GetType() gives the derived class, so calling it on a DesktopReturnDataMailDto
                // produces a DesktopReturnDataMailDto.
                result = JsonConvert.DeserializeObject(_jvalue, this.GetType());
            }
            return result;
        }

        /// <summary>
        /// Deserialize array of JSON
        /// </summary>
        /// <param name="_jvalue">Objekt</param>
        public virtual object[] DeserializeArray(string _jvalue)
        {
            object[] result = null;
            if ((_jvalue != null) && (_jvalue != string.Empty))
            {
                // Json.NET parses each element of the array into a generic JSON token, so callers
                // call ToString on it to get that element's JSON text back.
                result = JsonConvert.DeserializeObject<object[]>(_jvalue);
            }
            return result;
        }

        public virtual string Serialize(bool _log2File = false)
        {
            // The JSON text is built before any file handling, so it is returned even if writing
            // the log file fails.
            var result = JsonConvert.SerializeObject(this);
            if (_log2File)
            {
                try
                {
                    // The folder name depends on ErpInfo.IsOptima, which lets the two product
                    // variants keep separate log folders.
                    var optimaName = ErpInfo.IsOptima ? "Opt!ma" : "Dalnerix HR";
                    var _path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Dalnerix\" + optimaName + @"\Logs" + @"\";
                    var _name = this.GetType().Name + ".json";
                    var _fullPath = _path + _name;
                    // The file is written only when the Logs folder already exists. A later call
                    // overwrites the same file, because the file name is just the type name plus
                    // .json.
                    if (Directory.Exists(_path))
                    {
                        File.WriteAllText(_fullPath, result);
                    }
                }
                catch
                {
                    //nic nie robi, blad logowania do pliku nie istotny
                }
            }
            return result;
        }
        /// <summary>
        /// Wraps the fields under DeclarationData in an extra Deklaracja_CIT_8 object. For example,
        /// {"DeclarationData":{"Dochody_wolne":…}},"DeclarationId" becomes
        /// {"DeclarationData":{"Deklaracja_CIT_8":{"Dochody_wolne":…}}},"DeclarationId". The input
        /// must not be null.
        /// </summary>
        public static string NormalizeJSON_CIT8(string _jValue)
        {
            var search = @"{""DeclarationData"":{""Dochody_wolne";
            var replace = @"{""DeclarationData"":{""Deklaracja_CIT_8"":{""Dochody_wolne";
            // Rewrites only when the wrapped form is absent and the unwrapped form is present, so
            // running the method on text that is already normalized leaves it unchanged.
            if (_jValue.IndexOf(replace) == -1 && _jValue.IndexOf(search) != -1)
            {
                _jValue = _jValue.Replace(search, replace);
                // Adds one closing brace before DeclarationId to balance the opening brace
                // inserted above; every occurrence of this suffix is changed.
                search = @"}},""DeclarationId";
                replace = @"}}},""DeclarationId";
                _jValue = _jValue.Replace(search, replace);
            }
            return _jValue;
        }
        /// <summary>
        /// General entry point; CIT-8 is the only shape it currently normalizes.
        /// </summary>
        public static string NormalizeJSON(string _jValue)
        {
            return NormalizeJSON_CIT8(_jValue);
        }
        #endregion
    }
}
