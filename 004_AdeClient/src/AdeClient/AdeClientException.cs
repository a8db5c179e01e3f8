/*
 * Exception type that carries a COM HRESULT and a message text looked up through
 * BaseTools.GetErrorMessage. The constructors cover a plain message, a numeric message id with one
 * parameter, and a SoapException whose detail is parsed for an error type and its param values.
 * Known error types map to message ids, which are added to the 0x80050000 base to form HResult,
 * and the looked-up text is then formatted with the params. Message always returns the stored
 * text, not the base COM message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web.Services.Protocols;
using System.Xml;
using CDNBase;

namespace AdeClient
{
    public class AdeClientException : COMException
    {
        /// <summary>
        /// Created on first use and shared by every instance.
        /// </summary>
        public static BaseTools BaseTools
        {
            get
            {
                if (m_BaseTools == null) m_BaseTools = new BaseToolsClass();
                return m_BaseTools;
            }
        }
        private static BaseTools m_BaseTools;
        
        string fMessageText;
        string m_Type;
        
        public AdeClientException(string message) : base(message)
        {
            this.fMessageText = message;
        }

        public AdeClientException(uint OptimaMessageId, string param, Exception inner = null)
            : base("", inner)
        {
            // The message id is added to the base; for example, id 33658 gives 0x80050000 + 0x837A
            // = 0x8005837A, and that HResult is then used to look up the text with param.
            HResult = unchecked((int)0x80050000) + (int)OptimaMessageId;
            fMessageText = BaseTools.GetErrorMessage(this.HResult, param);
        }

        public AdeClientException(SoapException se)
        {
            List<String> ls = new List<String>();
            try
            {
                // Detail is expected to hold an error element with a type attribute and param
                // children. A missing Detail, element or attribute raises NullReferenceException,
                // which is caught below and sets Type to UnknownException; params collected before
                // the failure are kept.
                XmlNode errorinfo = se.Detail.SelectSingleNode("error");
                m_Type = errorinfo.Attributes["type"].Value;
                foreach (XmlNode n in errorinfo.ChildNodes)
                    if (n.Name == "param")
                        ls.Add(n.InnerText);
            }
            catch (NullReferenceException)
            {
                m_Type = "UnknownException";
            }

            // Maps type names from the SOAP fault to message ids; a type not listed here takes the
            // else branch.
            Dictionary<String, int> ex = new Dictionary<String, int>();
            ex.Add("InvalidLogin"           , 33658);
            ex.Add("AccountAlreadyExists"   , 33659);
            ex.Add("ParameterIncorrect"     , 33660);
            ex.Add("NoSuchDivision"         , 33692);
            ex.Add("DivisionAlreadyExists"  , 33693);
            ex.Add("HashDoesNotMatch"       , 33694);
            ex.Add("AccountDoesNotExist"    , 33695);
            ex.Add("PasswordTooWeak"        , 33696);
            ex.Add("AccountExpired"         , 33697);
            ex.Add("SendPermissionDenied"   , 33698);
            ex.Add("ListPermissionDenied"   , 33699);
            ex.Add("PermissionDenied"       , 33700);
            ex.Add("UnexpectedException"    , 33701);
            ex.Add("MessageDeleted"         , 33703);
            ex.Add("WrongDocumentFormat"    , 33721);
            ex.Add("DivisionInactive"       , 33722);
            
            if (ex.ContainsKey(m_Type))
            {
                int msgid = ex[m_Type];
                this.HResult = unchecked((int)0x80050000) + msgid;
                string s = BaseTools.GetErrorMessage(this.HResult, "");
                // For the InvalidLogin id, a second fixed message text is appended before
                // formatting.
                if (msgid == 33658) s += BaseTools.GetErrorMessage(-2147122244, "");
                // The collected param texts fill the {0}, {1} placeholders in order; a placeholder
                // beyond the number of params makes String.Format throw FormatException.
                fMessageText = String.Format(s, ls.ToArray());
            }
            else
            {
                // An unknown type gets a fixed message with the type passed as its parameter,
                // followed by the SOAP message; HResult keeps its default here.
                fMessageText = BaseTools.GetErrorMessage(-2147122245, "%1%=" + m_Type) + " " + se.Message;
            }
        }

        public string Type
        {
            get
            {
                return m_Type;
            }
            set
            {
                m_Type = value;
            }
        }
        
        public override string Message
        {
            get
            {
                return fMessageText;
            }
        }
    }
}
