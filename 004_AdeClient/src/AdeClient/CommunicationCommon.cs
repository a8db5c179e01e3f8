/*
 * Base class for the communication classes. It holds the credentials, the config and the login,
 * and creates an ADO session from that login when one is first needed. SetLogin must provide a
 * login before the session or realName is used. It also converts arrays of message information
 * into either a COM collection or a DataTable with the same eight columns, mapping message types
 * to display labels.
 */
using System;
using CDNBase;
using ADODB;
using CDNLib;
using System.Data.Common;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Security.Permissions;
using System.Security.Cryptography.X509Certificates;

namespace AdeClient
{
    
    
    
    public class CommunicationCommon
    {
        
        /// <summary>
        /// Defaults to an empty string. The credentials and pin are replaced only through the
        /// subclasses' setter methods.
        /// </summary>
        protected string password;
        
        /// <summary>
        /// -1 until credentials are set.
        /// </summary>
        protected int user;
                
        protected string pin;
        
        /// <summary>
        /// Set only by the session property and reset to null by SetLogin(null).
        /// </summary>
        protected IAdoSession _session;
        
        protected Config config;
                
        protected ILogin login;

               
        /// <summary>
        /// Creates the session from login on first use and caches it. A null login throws here. A
        /// later SetLogin with a different non-null login keeps the old session.
        /// </summary>
        protected IAdoSession session
        {
            get {
                if (this._session == null) {
                    this._session = this.login.CreateSession();
                }
                
                return this._session;
            }
        }
        
        
        /// <summary>
        /// Defines the columns and item name on a Matrix first, then creates the collection through
        /// the session and assigns the Matrix before any rows are added. Rows are numbered from 1.
        /// SenderReceiver holds To for outgoing messages and From otherwise. Size uses integer
        /// division, so 1536 bytes gives "1 kB" and 500 gives "0 kB". Message types other than the
        /// two shown get the default label.
        /// </summary>
        protected IConstCollection ConvertToCollection(IMessageInformation[] msginfos)
        {
            Matrix m = new MatrixClass();
            m.AddColumn("LP", System.Type.Missing);
            m.AddColumn("Operator", System.Type.Missing);
            m.AddColumn("SenderReceiver", System.Type.Missing);
            m.AddColumn("Date", System.Type.Missing);
            m.AddColumn("Size", System.Type.Missing);
            m.AddColumn("Status", System.Type.Missing);
            m.AddColumn("MessID", System.Type.Missing);
            m.AddColumn("Type", System.Type.Missing);
            m.ItemName = "ADEPackage";
            IConstCollection result = (IConstCollection) this.session.CreateObject("{D50D21AC-A42F-42F7-A2AD-08B9E973D994}", null);

            result.Matrix = m;
            int i = 1;
            foreach (IMessageInformation msginfo in msginfos)
            {
                object rec = result.AddNew(System.Type.Missing);
                setProperty(rec, "LP", i++);
                setProperty(rec, "Operator", msginfo.Operator);
                setProperty(rec, "SenderReceiver", msginfo.Dir == Direction.Outgoing ? msginfo.To : msginfo.From);
                // The date is stored as a short-date string in the current culture, unlike
                // ConvertToDT, which keeps a DateTime.
                setProperty(rec, "Date", msginfo.Date.ToShortDateString());
                setProperty(rec, "Size", (msginfo.Size / 1024).ToString() + " kB");
                setProperty(rec, "Status", msginfo.Status);
                setProperty(rec, "MessID", msginfo.Id);

                switch (msginfo.Type)
                {
                    case "INVOICE":
                        setProperty(rec, "Type", "E-faktura");
                        break;
                    case "ACCOUNTING":
                        setProperty(rec, "Type", "Księgowe");
                        break;
                    default:
                        setProperty(rec, "Type", "Nieznane");
                        break;
                }
              

            }
            return result;
        }

        /// <summary>
        /// Builds the same eight columns as ConvertToCollection, but typed, with the same
        /// numbering, sender choice, kB rounding and type labels.
        /// </summary>
        protected DataTable ConvertToDT(IMessageInformation[] msginfos)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("LP", typeof(int));
            dt.Columns.Add("Operator", typeof(string));
            dt.Columns.Add("SenderReceiver", typeof(string));
            dt.Columns.Add("Date", typeof(DateTime));
            dt.Columns.Add("Size", typeof(string));
            dt.Columns.Add("Status", typeof(string));
            dt.Columns.Add("MessID", typeof(int));
            dt.Columns.Add("Type", typeof(string));

            int i = 1;
            foreach (IMessageInformation msginfo in msginfos)
            {
                DataRow newRow = dt.NewRow();
                newRow["LP"] = i++;
                newRow["Operator"] = msginfo.Operator;
                newRow["SenderReceiver"] = msginfo.Dir == Direction.Outgoing ? msginfo.To : msginfo.From;
                newRow["Date"] = msginfo.Date;
                newRow["Size"] = (msginfo.Size / 1024).ToString() + " kB";
                newRow["Status"] = msginfo.Status;
                newRow["MessID"] = msginfo.Id;

                switch (msginfo.Type)
                {
                    case "INVOICE":
                        newRow["Type"] = "E-faktura";
                        break;
                    case "ACCOUNTING":
                        newRow["Type"] = "Księgowe";
                        break;
                    default:
                        newRow["Type"] = ("Nieznane");
                        break;
                }

                dt.Rows.Add(newRow);
            }
            
            return dt;
        }
        
        /// <summary>
        /// Sets the property by name through reflection, which also works on the late-bound COM
        /// records returned by AddNew.
        /// </summary>
        protected void setProperty(object obj, string name, object value)
        {
            obj.GetType().InvokeMember(name, System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.IgnoreReturn, null, obj, new object[] {
                        value});
        }
        
        /// <summary>
        /// The operator's Nazwisko value is sent as the third argument of every admin.Login call.
        /// </summary>
        protected string realName()
        {
            return this.login.OperatorParam.Nazwisko;
        }
        
        public void SetLogin(ILogin login, string suffix)
        {
            // Config gets the login and suffix before the field changes. A null login drops the
            // cached session and forces a garbage collection.
            this.config.SetLogin(login, suffix);
            this.login = login;
            if ((login == null))
            {
                this._session = null;
                GC.Collect();
            }
        }
        
        public CommunicationCommon()
        {
            // These defaults apply until the subclasses' credential setters run. Config is created
            // here, so it exists before SetLogin is called.
            this.password = "";
            this.user = -1;
            this.pin = "";
            this.config = new Config();
        }
    }
}
