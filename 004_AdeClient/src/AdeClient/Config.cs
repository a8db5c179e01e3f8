/*
 * Reads and writes string settings stored as key/value rows in CDN.KonfigText through the login's
 * database connection, with built-in defaults and directory paths as a fallback. Every database
 * key gets the suffix given to SetLogin, while defaults are looked up by the bare key. GetValue
 * tries the database, then defaults, then an empty string, and finally replaces %CN% with the firm
 * name. Writes and deletes need SetLogin first; reads without a usable connection return defaults
 * only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using CDNBase;
using CDNLib;
using ADODB;
using Diagnostics2;

namespace AdeClient
{
    /// <summary>
    /// Encapsulates access to UWD configuration mechanisms.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Fallback values keyed without the suffix; loadDefaults adds fixed entries once and
        /// loadPathsDefaults rewrites the directory entries.
        /// </summary>
        private Dictionary<string, string> defaults;
        private Dictionary<string, string> simulateConfigText;
        private CDNBase.ILogin login;
        /// <summary>
        /// True only when a login with a non-null connection is set; while false, getValue returns
        /// null without querying.
        /// </summary>
        private bool canAccessConfigText;
        /// <summary>
        /// Appended to each key before any database lookup, update or delete, so different suffixes
        /// give separate rows for the same logical key.
        /// </summary>
        private string suffix;

        /// <summary>
        /// Without a login, GetValue answers from defaults with %CN% set to dummyCompany, and Clear
        /// and deletes throw.
        /// </summary>
        public Config()
        {
            defaults = new Dictionary<string, string>();
            simulateConfigText = new Dictionary<string, string>();
            suffix = "";
            loadDefaults();
        }

        public Config(CDNBase.ILogin login): this()
        {
            SetLogin(login, "");
        }

        /// <summary>
        /// Directory defaults sit under the user's ApplicationData folder, with %CN% left in place
        /// for GetValue to replace per firm.
        /// </summary>
        private void loadPathsDefaults()
        {
            string communicationRootDir = "";
            communicationRootDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dalnerix S.A.\\UWD";
            communicationRootDir += "\\";
            // Assigned through the indexer so repeated calls from GetValue overwrite the entries
            // instead of failing on duplicate keys.
            defaults["Communication.Directory.Outbox"] = communicationRootDir + "%CN%\\Outbox\\";
            defaults["Communication.Directory.Sent"] = communicationRootDir + "%CN%\\Sent\\";
            defaults["Communication.Directory.Ready"] = communicationRootDir + "%CN%\\Ready\\";
            defaults["Communication.Directory.Inbox"] = communicationRootDir + "%CN%\\Inbox\\";
            defaults["Communication.Directory.Processed"] = communicationRootDir + "%CN%\\Processed\\"; // received but not accepted yet
        }

        /// <summary>
        /// Uses Add, so it must run only once per instance; the constructor is its single caller.
        /// </summary>
        private void loadDefaults()
        {
            defaults.Add("Communication.Transmission.Chunksize", "1024");
            StringBuilder sb = new StringBuilder();
            sb.Append("MIICyjCCAjOgAwIBAgIQYHxewDq6jYBNJoXyjPWgzDANBgkqhkiG9w0BAQQFADBZ");
            sb.Append("MQswCQYDVQQGEwJQTDEUMBIGA1UECBMLbWFsb3BvbHNraWUxEDAOBgNVBAoTB0NP");
            sb.Append("TUFSQ0gxDDAKBgNVBAsTA0NETjEUMBIGA1UEAxMLQURFIFJvb3QgQ0EwHhcNMDgw");
            sb.Append("NjAzMTAzNzE0WhcNMTgwNjAzMTAzNzEzWjBZMQswCQYDVQQGEwJQTDEUMBIGA1UE");
            sb.Append("CBMLbWFsb3BvbHNraWUxEDAOBgNVBAoTB0NPTUFSQ0gxDDAKBgNVBAsTA0NETjEU");
            sb.Append("MBIGA1UEAxMLQURFIFJvb3QgQ0EwgZ8wDQYJKoZIhvcNAQEBBQADgY0AMIGJAoGB");
            sb.Append("AK0hjs96U231rqBadj1jHrB7kXuMetNqPGAqcOs8CWYlSB2IXah47ItKlyLZtG8p");
            sb.Append("A68bKfFrXpwMIbtuLFCQ/6xQhVBCIPHD5bJf8nM67xpoEWVCQ5AgCURHltJvaxUJ");
            sb.Append("Kiuo9/k2uvNHezk6TLF6IGsx1t08okUERUihHnMZmJmzAgMBAAGjgZIwgY8wgYwG");
            sb.Append("A1UdAQSBhDCBgYAQPKR8AuRM9euFWNZC0CqYtaFbMFkxCzAJBgNVBAYTAlBMMRQw");
            sb.Append("EgYDVQQIEwttYWxvcG9sc2tpZTEQMA4GA1UEChMHQ09NQVJDSDEMMAoGA1UECxMD");
            sb.Append("Q0ROMRQwEgYDVQQDEwtBREUgUm9vdCBDQYIQYHxewDq6jYBNJoXyjPWgzDANBgkq");
            sb.Append("hkiG9w0BAQQFAAOBgQB6cyIODkB2baWNiiU42oHBjz8nJU9rSvj9lteM35se3BJp");
            sb.Append("8QQNSJWVRmzZ/s4Qb+3VzZA+KCTjY3CqC7+WFt0ZMNCqlcGBW8ZB6Sf/r/PTItVY");
            sb.Append("WMOhmRhnkzAsAWfp4oZScIuyzC3lgtXyar4m+Vxsyf7LVZcJKuXUPmGl9RIqZg==");
            // The concatenated base64 text is stored as one value under
            // Communication.RootCA_Release.
            defaults.Add("Communication.RootCA_Release", sb.ToString());
        }

        /// <summary>
        /// A null value removes the stored row, so later reads fall back to the default or an empty
        /// string.
        /// </summary>
        public void SetValue(string key, string value)
        {
            if (value != null)
            {
                setDBValue(key, value);
            }
            else
            {
                deleteDBValue(key);
            }
        }

        public void SetValue(string key, long value)
        {
            SetValue(key, value.ToString() ?? "");

        }

        /// <summary>
        /// Example: with no database row, Communication.Directory.Inbox for firm "F1" gives the
        /// ApplicationData path followed by F1\Inbox\; without a login "dummyCompany" replaces F1.
        /// </summary>
        public string GetValue(string key)
        {
            // Rebuilt on every read so the path defaults always reflect the current
            // ApplicationData folder.
            loadPathsDefaults();
            string value = getValue(key);
            if (value == null)
            {
                // try to retrieve default value
                if (defaults.ContainsKey(key))
                {
                    value = defaults[key];
                }
            }
            if (value == null)
            {
                value = "";
            }
            if (login != null)
            {
                value = value.Replace("%CN%", login.Firm.Name);
            }
            else
            {
                value = value.Replace("%CN%", "dummyCompany");
            }

            return value;
        }

        public int GetIntValue(string key)
        {
            // An unset key yields an empty string here, which makes Int32.Parse throw a
            // FormatException.
            return Int32.Parse(GetValue(key), System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Returns defaultValue when the stored text is empty, not a number or outside the int
        /// range; other exceptions from GetValue still propagate.
        /// </summary>
        public int GetIntValue(string key, int defaultValue)
        {
            int val = defaultValue;
            try
            {
                val = Int32.Parse(GetValue(key), System.Globalization.CultureInfo.InvariantCulture);
             }
            catch (FormatException)
            {
            }
            catch (ArgumentNullException)
            {
            }
            catch (OverflowException)
            {
            }
            return val;

        }

        /// <summary>
        /// Deletes every row in CDN.KonfigText regardless of suffix and returns the affected row
        /// count reported by Execute.
        /// </summary>
        public int Clear()
        {
            if (login == null)
            {
                throw new Exception("Use SetLogin() first");
            }
            object reca = new object();
            login.Application.Configuration.Connection.Execute("DELETE FROM CDN.KonfigText", out reca, 1);
            Log.Write("clear: Deleted " + ((int)reca).ToString() + " items from CDN.KonfigText");
            return (int) reca;
        }

        private void deleteDBValue(string key)
        {
                // The suffix is added before the login check, so the key matches the one setValue
                // and getValue use.
                key = key + suffix;
                if (login == null)
                {
                    throw new Exception("Use SetLogin() first");
                }

                string sql = "DELETE FROM CDN.KonfigText WHERE KTx_key='@key'";
                // Single quotes are doubled so the key stays inside the quoted SQL literal; for
                // example O'K becomes O''K.
                sql = sql.Replace("@key", key.Replace("'", "''"));
                object reca = new object();
                login.Application.Configuration.Connection.Execute(sql, out reca, 1);
                Log.Write("deleteDBValue: Deleted " + ((int)reca).ToString() + " items from CDN.KonfigText");
        }

        private string getValue(string key)
        {
            key = key + suffix;
            Log.Write("getValue(" + key + ")");
            // Returning null here makes GetValue fall back to defaults when there is no
            // connection.
            if (this.canAccessConfigText == false)
            {
                return null;
            }
            string sql = "SELECT * from CDN.KonfigText WHERE KTx_key = '@key'";
            sql = sql.Replace("@key", key.Replace("'", "''"));
            object record = new object();
            Recordset ree = login.Application.Configuration.Connection.Execute(sql, out record, 1);
            // More than one row for one key is treated as a broken uniqueness rule; no row means
            // unset.
            if (ree.RecordCount > 1)
            {
                ree.Close();
                throw new Exception("PK constraint violation");
            }
            if (ree.RecordCount < 1)
            {
                ree.Close();
                return null;
            }
            string value = (string)ree.Fields["KTx_value"].Value;
            ree.Close();
            return value;
        }

        /// <summary>
        /// Tries an UPDATE first and inserts only when it touched no row, all inside one
        /// transaction. Any failure, including an insert that does not add exactly one row or an
        /// update touching several, rolls back and rethrows.
        /// </summary>
        private void setDBValue(string key, string value)
        {
            key = key + suffix;
            Log.Write("setValue(" + key + ")");
            string sqlupdate = "update CDN.KonfigText set KTx_value='@value' where KTx_key='@key'";
            sqlupdate = sqlupdate.Replace("@key", key.Replace("'", "''"));
            sqlupdate = sqlupdate.Replace("@value", value.Replace("'", "''"));
            string sqlinsert = "INSERT INTO CDN.KonfigText(KTx_key, KTx_value) VALUES('@key', '@value')";
            sqlinsert = sqlinsert.Replace("@key", key.Replace("'", "''"));
            sqlinsert = sqlinsert.Replace("@value", value.Replace("'", "''"));
            object records = null;

            login.Application.Configuration.Connection.BeginTrans();
            try
            {
                records = new object();
                login.Application.Configuration.Connection.Execute(sqlupdate, out records, 1);
                // Zero updated rows means the key is new, so the INSERT adds it.
                if ((int)records == 0)  // when nothing to update use insert
                {
                    records = new object();
                    login.Application.Configuration.Connection.Execute(sqlinsert, out records, 1);
                    if ((int)records != 1)
                    {
                        throw new Exception("Insert failed");
                    }
                }
                else if ((int)records > 1)
                {
                    throw new Exception("PK constraint violation");
                }
            }
            catch (Exception)
            {
                login.Application.Configuration.Connection.RollbackTrans();
                throw;
            }
            login.Application.Configuration.Connection.CommitTrans();
        }

        public void SetLogin(CDNBase.ILogin login, string suffix)
        {
            // A null suffix is rejected before any field changes, so the object keeps its previous
            // login.
            if(suffix == null)
                throw new ArgumentNullException("suffix");
            this.login = login;
            if (login == null)
            {
                this.canAccessConfigText = false;
                GC.Collect();
            }
            else
            {
                // Database reads are enabled only when the login exposes a connection.
                this.canAccessConfigText = login.Application.Configuration.Connection != null;
            }
            this.suffix = suffix;
        }
    }
}
