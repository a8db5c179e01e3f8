using Optima.Common.Logic.IBard24;
using Optima.Common.View.WinForms.Controls;
using System.Linq;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.IBard24
{
    /// <summary>
    /// Shows the login dialog only when the requested login is not already signed in.
    /// </summary>
    public class IBard24Starter
    {
        private readonly IContextable _context;
        private int waiting = -1;


        public IBard24Starter(IContextable parentForm)
        {
            _context = parentForm;
            waiting = -1;
        }
        /// <summary>
        /// Prawda jeżeli nastąpiła pomyślna próba zalogowania do IBard24
        /// </summary>
        public bool IsLogged
        {
            // A new wrapper is created on every read.
            get { return new IBard24Wrapper().IsLogged; }
        }
        /// <summary>
        /// Metoda inicjalizuje IBard24. Jeżeli istnieje jakieś informacje dla użytkownika uzupełnij <paramref name="loginPrompt"/>
        /// </summary>
        /// <param name="loginPrompt">
        /// Informacja dla użytkownika</param>
        /// <returns>
        /// Prawda jeżeli inicjalizacja przebiega pomyślnie</returns>
        public bool Initialize(string loginPrompt = "", string ibardLogin = "")
        {

            // An already signed-in login returns true without showing any dialog.
            if (new Optima.Common.Logic.IBard24.IBard24().IsLoginLogged(ibardLogin))
                return true;

            bool result = false;

            using (IBard24LoginView form = new IBard24LoginView(_context.Context))
            {       
                form.LoginFor = ibardLogin;
                form.LoginPrompt = loginPrompt;
                // When the context is not a Form, null is passed and Windows Forms uses the active
                // window as owner.
                Form _parentForm = _context as Form;
                result = form.ShowDialog(_parentForm) == DialogResult.OK;
        
            }
            // Success needs both an OK dialog result and a signed-in state.
            return result && IsLogged;
        }

        /// <summary>
        /// Wait until Edited from is closed
        /// </summary>
        protected void WaitForEditedFormClosed()
        {
            do
                Application.DoEvents();
            while (waiting < 0);
        }
    }
}
