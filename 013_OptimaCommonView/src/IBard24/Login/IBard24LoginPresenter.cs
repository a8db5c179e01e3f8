/*
 * Drives a login view for the backup service client. Initialization refuses to continue unless the
 * client is installed or already logged in. Loading takes the login from View.LoginFor or, when
 * that is empty, from the current operator's row in cdn.Operatorzy, and logs in at once if the
 * stored password decodes to non-empty text. LoginUser tries the credentials, optionally saves the
 * password in the digit form made by IBard24PasswordCoder, copies the credentials into
 * IBard24ConfigParameters and reports the outcome to the view.
 */
using System.Text;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.IBard24;
using Optima.Common.View.Presenters;

namespace Optima.Common.View.IBard24.Login
{
    public class IBard24LoginPresenter : Presenter<IIBard24LoginView>
    {
        private readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(IBard24LoginPresenter));

        /// <summary>
        /// Set by LoadAccounts and read only by ItIsCurrentOpeUserLogin; it is empty until OnLoad
        /// runs.
        /// </summary>
        private string _defaultLogin = string.Empty;

        public IBard24LoginPresenter(IIBard24LoginView view) : base(view)
        { }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Throwing here stops the view before OnLoad when IsIBard24Installed is false.
            if(!IsIBard24Installed)
                throw new OptimaMessageException(OptimaMessageId.IBardClientOperFailed);
        }

        protected override void OnLoad()
        {
            base.OnLoad();
            LoadAccounts();
        }

        private void LoadAccounts()
        {
            string login = string.Empty;
            // Without LoginFor, the operator's stored login is used, and a stored password
            // triggers an immediate login without saving it again. With LoginFor, that login is
            // used and no password is read.
            if (this.View.LoginFor.IsNullOrEmpty())
            {
                string defaultPassword = GetDefaultLogin(out login);
                _defaultLogin = login;
                if (!string.IsNullOrEmpty(defaultPassword))
                    LoginUser(login, defaultPassword, false);
            }
            else
                _defaultLogin = login = this.View.LoginFor;

            this.View.InitializeLogin(login);
        }

        private string GetDefaultLogin(out string login)
        {
            if (!this.View.LoginFor.IsNullOrEmpty())
            {
                login = View.LoginFor;
                return string.Empty;
            }
            login = string.Empty;
            string res = string.Empty;
            // Queries the logged-in operator's own row. IsNull turns a missing password into an
            // empty string, which decodes to empty and so skips the automatic login.
            string sql = string.Format("SELECT Ope_IBard24Login, IsNull(Ope_IBard24Haslo,'') FROM cdn.Operatorzy WHERE Ope_OpeId={0}", OpeId);
            object[] o = DataContext.SqlUtils.GetSqlValues(sql, true);
            // Any result other than exactly two values, including no row at all, leaves both the
            // login and the result empty.
            if (o != null && o.Length == 2)
            {
                login = o[0].GetString();
                res = IBard24PasswordCoder.Decode(o[1].GetString());
            }
            return res;
        }

        public void LoginUser(string login, string password, bool savePassword)
        {
            // The password is saved only after a successful login, and before the credentials are
            // copied into the configuration.
            if (TryLogin(login, password))
            {
                if (savePassword)
                    UpdatePassword(password);

                AplikacjaIBard24(login, password);

                OnLoginSuccessful(); // informuje widok o powodzeniu
            }
            else
                OnLoginFailed(); // informuje widok o niepowodzeniu
        }

        private void AplikacjaIBard24(string username, string password)
        {
            // Setting Login and Password on a configuration object built from Context is the whole
            // effect; the object itself is not kept.
            IBard24ConfigParameters iBard24Params = new IBard24ConfigParameters(Context);
            iBard24Params.Login = username;
            iBard24Params.Password = password;
        }

        // aktualizuje hasło dla zalogowanego operatora
        private void UpdatePassword(string password)
        {
            // mamy hasło w formie niezaszyfrowanej
            // musimy je zaszyfrować
            if (!View.LoginFor.IsNullOrEmpty())
            {
                // When the view was opened for a specific login, nothing is written to the
                // operator row.
                return;
            }

            // The stored value is the coder's output: decimal digits only, three per character.
            string sql = string.Format("UPDATE cdn.Operatorzy SET Ope_IBard24Haslo='{0}' WHERE Ope_OpeId={1}",
                                       IBard24PasswordCoder.Encode(password),
                                       OpeId);
            DataContext.SqlUtils.ExecuteSqlQuery(sql, true);
        }

        private long OpeId
        {
            get { return Context.OptimaAccess.LoginInfo.OperatorID; }
        }

        /// <summary>
        /// Returns what GetDefaultLogin writes to its out argument, which is the login, despite the
        /// local variable's name; the decoded password it returns is discarded. With LoginFor set,
        /// this is LoginFor.
        /// </summary>
        public string DefaultLogin
        {
            get
            {
                string password;
                GetDefaultLogin(out password);
                return password;
            }
        }

        public void Cancel()
        {
            this.View.OnLoginCancelled();
        }

        private bool TryLogin(string login, string password)
        {
            // An empty login or password fails without contacting the service and without showing
            // a message.
            if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password))
                return false;

            Optima.Common.Logic.IBard24.IBard24 iBard24 = new Optima.Common.Logic.IBard24.IBard24(login, password);
            // A rejected Login shows a NoAccess message and returns false. An accepted one is
            // still confirmed through IBard24Wrapper.IsLogged.
            if (!iBard24.Login(false))
            {
                View.ShowInfo(new OptimaMessageException(OptimaMessageId.NoAccess));
                // nie udało się zalogować - prawdopodobnie nie ma takiego operatora
                return false;
            }

            IBard24Wrapper bardWrapper = new IBard24Wrapper();
            return bardWrapper.IsLogged;
        }

        // informuje widok o powodzeniu
        private void OnLoginSuccessful()
        {
            this.View.OnLoginSuccessful();
        }

        // informuje widok o niepowodzeniu
        private void OnLoginFailed()
        {
            this.View.OnLoginFailed();
        }

        public bool ItIsCurrentOpeUserLogin(string text)
        {
            bool res = false;
            // Uses an ordinal, case-insensitive comparison and returns false whenever either side
            // is null or empty.
            if (!text.IsNullOrEmpty() && !_defaultLogin.IsNullOrEmpty())
                res = string.Equals(text, _defaultLogin, System.StringComparison.OrdinalIgnoreCase);
            return res;
        }


        public bool IsIBard24Installed
        {
            get
            {
                // An active login counts as installed without checking IBard24.IsInstalled.
                if(new IBard24Wrapper().IsLogged)
                    return true;
                return Optima.Common.Logic.IBard24.IBard24.IsInstalled;
            }
        }
    }

    /// <summary>
    /// Converts text to and from a string of three-digit decimal ASCII codes, one group per
    /// character.
    /// </summary>
    internal class IBard24PasswordCoder
    {
        internal static string Encode(string myStr)
        {
            myStr = myStr.Trim(); // obcinamy spacje z prawej i lewej strony
            byte myChar;
            string myResStr = string.Empty;
            // Trimmed input shorter than 340 characters is right-padded with spaces to 340, so the
            // output is always at least 1020 digits; longer input is kept whole. Example: "ab"
            // becomes 'a', 'b' and 338 spaces, encoded as 097, 098 and then 032 repeated 338
            // times.
            if (myStr.Length < 340)
                myStr += new string(' ', 340 - myStr.Length); // dopisujemy spacje do długości 340 znaków

            Encoding enc = Encoding.ASCII;
            for (int i = 1; i <= myStr.Length; i++)
            {
                // Encoding.ASCII replaces characters outside 0–127 with '?', so such characters do
                // not survive a round trip.
                myChar = enc.GetBytes(new[] { myStr[i - 1] })[0];
                // At step i the result already holds (i-1)*3 digits, so the Substring keeps all of
                // it and the new group is simply appended.
                myResStr = myResStr.Substring(0, (i - 1) * 3) + myChar.ToString("000");
            }
            return myResStr;
        }

        internal static string Decode(string myStr)
        {
            Encoding enc = Encoding.ASCII;
            string myResStr = string.Empty;
            // Reads groups of three digits. A length not divisible by 3 makes Substring throw, and
            // a group above 255 or containing non-digits makes byte.Parse throw.
            for (int i = 1; i <= myStr.Length; i += 3)
            {
                byte aChar = byte.Parse(myStr.Substring(i - 1, 3));
                // i/3 equals the number of characters decoded so far (i=1 gives 0, i=4 gives 1,
                // i=7 gives 2), so the Substring keeps all of them before appending. The final
                // Trim removes the padding that Encode added.
                myResStr = myResStr.Substring(0, (i/3)) + enc.GetChars(new[] {aChar})[0].ToString();
            }
            return myResStr.Trim();
        }
    }
}
