/*
 * Holds the MAPI logon user name, password and NullUserName flag that MapiMailSender fills in and
 * that OutlookMailSender reads to choose between anonymous and credentialed Logon.
 */
using System;
using SD = System.Diagnostics;

namespace Optima.Common.Logic.Mail.MapiParameters
{
    public class LogonParameters : ParameterBase
    {
        public LogonParameters()
            : base()
        {
            this.userName = String.Empty;
            this.password = String.Empty;
            // A new instance starts as an anonymous logon with empty strings; MapiMailSender then
            // replaces all three values from its constructor arguments.
            this.fUserName = true;
        }

        private bool fUserName;

        /// <remarks/>
        public bool NullUserName
        {
            get
            {
                return this.fUserName;
            }
            set
            {
                this.fUserName = value;
            }
        }

        private string userName;

        /// <remarks/>
        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }

        private string password;

        /// <remarks/>
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
    }
}
