/*
 * Checks the IWD exchange password against the context and saves it only when the check passes and
 * the view asks for saving. It also opens links through UrlRunner.
 */
using Optima.Common.Logic.Iwd;
using Optima.Common.Helpers;

namespace Optima.Common.View.Presenters
{
    public class UstawHasloWymianyIWDPresenter : Presenter<IUstawHasloWymianyIWDView>
    {
        public UstawHasloWymianyIWDPresenter(IUstawHasloWymianyIWDView view) : base(view)
        {

        }

       
        /// <summary>
        /// Any password that passes the check returns true, saved or not. False means it failed the
        /// check and nothing was saved.
        /// </summary>
        public bool CheckIWDPasswordAndSaveIfNeeded(string _password)
        {
            if (!IWDHelper.CheckIwdPassword(Context, _password))
                return false;

            //sprawdzenie czy user ma zapisac haslo?
            if (View.SavePasswordAndDontAskAgain)
            {
                IWDHelper.SaveIwdPassword(_password, Context);
                return true;
            }   
            return true;
        }

        public void OpenLink(string url)
        {
            UrlRunner ur = new UrlRunner(Context);
            ur.Run(url, "");
        }
    }
}
