/*
 * Switches the logged-in session to another company and falls back to the previous one on failure.
 * It loads the new company's properties, narrows the module list, checks the company's database
 * state, assigns licenses and asks LoginService to perform the switch. Errors from that call are
 * shown to the user. They make the method reload the old company's properties and return false.
 */
using CDNBase;
using Optima.Common.Exceptions;
using Optima.Common.Helpers;
using Optima.Common.Licensing;
using Optima.Common.Logic;
using Optima.Common.Logic.Messages;
using Optima.Common.Logic.Services;


namespace Optima.Common.View.Presenters.Helpers
{
    public class CompanyChangeHelper
    {
        readonly OptimaContext context;
        readonly LoginService loginService;

        public CompanyChangeHelper(OptimaContext context)
        {
            this.context = context;
            this.loginService = new LoginService(context.OptimaAccess, context.LoginData, context.Data);
        }

        public bool ChangeCompany(string companyName)
        {
            ILoginData loginData = context.LoginData;

            var oldFirmName = loginData.CompanyName;

            if (loginService.GetFirmProperties(companyName))
            {
                var tempCollection = new ModuleCollection();

                // Admins keep every module chosen on the login window. Other users keep only those
                // chosen modules that are also already in their module list.
                if (loginData.IsAdmin)
                {
                    foreach (Module module in loginData.ModulesSelectedOnLoginWindow)
                    {
                        tempCollection.Add(module);
                    }
                }
                else
                {
                    foreach (Module module in loginData.ModulesSelectedOnLoginWindow)
                    {
                        if (loginData.Modules.ContainsExaclty(module))
                        {
                            tempCollection.Add(module);
                        }
                    }
                }

                // The list is cleared and refilled in place rather than replaced, so any holder of
                // this same Modules collection sees the new set.
                loginData.Modules.Clear();
                foreach (Module module in tempCollection)
                {
                    loginData.Modules.Add(module);
                }

                bool comErrorOccured = false;

                IApplication application = context.OptimaAccess.Application;
                application.Refresh();
                // The application is refreshed first so its firm list is current. The firm is then
                // looked up under the company name held in login data after GetFirmProperties.
                IFirm firm = application[loginData.CompanyName];

                if (ValidateFirm(firm))
                {
                    context.LicenseManager.SetUserLicenses(loginData.Modules);
                    try
                    {
                        // The log manager is attached only while the switch runs, and the finally
                        // block detaches it even on error.
                        this.loginService.logManager = context.LogManager;
                        this.loginService.ChangeCompany(loginData.CompanyName, loginData.Modules);
                    }
                    catch (System.Runtime.InteropServices.COMException exc)
                    {
                        context.MessageShower.ShowMessage(exc);
                        comErrorOccured = true;
                    }
                    catch (OptimaMessageException oExc)
                    {
                        context.MessageShower.ShowMessage(oExc);
                        comErrorOccured = true;
                    }
                    finally
                    {
                        this.loginService.logManager = null;
                    }

                    string message;
                    // A bad key state only shows a warning carrying the returned message; it does
                    // not fail the switch.
                    if (!comErrorOccured && context.OptimaAccess.HaspKeyStateCorrect(out message) != HASPKeyState.Ok)
                    {
                        var optimaMessage = context.MessageManager.GetMessage(OptimaMessageId.A29999);
                        optimaMessage.Format(message);
                        context.MessageShower.ShowMessage(optimaMessage);
                    }

                    if (!comErrorOccured)
                    {
                        // After a successful switch, licenses are set again from the current
                        // modules, replacing the set assigned from Modules before the switch.
                        context.LicenseManager.SetUserLicenses(loginData.CurrentModules);
                        return true;
                    }
                }

                // This is reached on a rejected firm state or a failed switch: the previous
                // company's properties are reloaded and the method returns false.
                loginService.GetFirmProperties(oldFirmName);
            }

            return false;
        }

        private bool ValidateFirm(IFirm firm)
        {
            // Companies in the Converting or Downgrade state are rejected with a message carrying
            // the firm's version; any other state is accepted.
            switch (firm.State)
            {
                case FirmStateEnum.Converting:
                case FirmStateEnum.Downgrade:
                    context.MessageShower.ShowMessage(OptimaMessageId.A20086, firm.Version.GetVersion());
                    return false;
                default:
                    return true;
            }
        }
    }
}
