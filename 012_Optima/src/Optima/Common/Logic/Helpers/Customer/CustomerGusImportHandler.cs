/*
 * Loads the assembly named "GusImport" through DynamicAssemblyHandler and creates
 * KontrahentGusImportView from it on the main thread. It then asks that view for customer data for
 * a NIP and raises ImportFinished when data comes back. Before the base class updates the assembly
 * version, an external updater runs under the stored login.
 */
using Optima.Common.DataAccess;
using System;
using System.Reflection;
using Optima.Common.Logic;
using Optima.Common.Helpers;
using CDNHeal;
using Optima.Common.Logic.DynamicAssembly;
using CDNKnt2;
using CDNKnt;

namespace Optima.Common.Logic.Helpers.Customer
{
    public class CustomerGusImportHandler : DynamicAssemblyHandler
    {
        private readonly CDNBase.ILogin mLogin;
        private object gusImportView;
        public event EventHandler<CustomerGusImportFinishedEventArgs> ImportFinished;
        public CustomerGusImportHandler(IDataContext dataContext, CDNBase.ILogin login) : base(dataContext, "GusImport") 
        {
            mLogin = login;
        }

        /// <summary>
        /// Returns true and raises ImportFinished only when the view returned data. errMsg stays
        /// empty when the assembly or the view could not be created.
        /// </summary>
        public bool ImportData(string nip, out string errMsg)
        {
            errMsg = string.Empty;

            string localErrMsg = string.Empty;
            dynamic kontrahentData = null;
            Assembly gusAssembly = GetAssembly();
            if (gusAssembly != null)
            {
                // The lambda writes to the captured locals, and they are read after Invoke
                // returns, so the results can be seen only if the delegate has run by then.
                OptimaContext.Instance.MainThreadInvoker.Invoke(new Action(() => {
                    dynamic gusView = gusAssembly.CreateInstance("GusImport.KontrahentGusImportView");
                    if (gusView != null) 
                    {
                        kontrahentData = gusView.GetKontrahentData(nip, out localErrMsg);
                    }
                }));
            }

            errMsg = localErrMsg;
            if (kontrahentData != null)
            {
                RaiseImportFinished(kontrahentData);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Connects the event named eventName on gusImportView to the instance method named
        /// handlerMethodName, which may be non-public. Both names must resolve, and the method must
        /// match the event's delegate type.
        /// </summary>
        public void DynamicSubscribeEvent(string eventName, string handlerMethodName)
        {
            var evInfo = gusImportView.GetType().GetEvent(eventName);
            var methodInfo = this.GetType().GetMethod(handlerMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Delegate delegateInstance = Delegate.CreateDelegate(evInfo.EventHandlerType, this, methodInfo);
            evInfo.AddEventHandler(gusImportView, delegateInstance);
        }

        protected void RaiseImportFinished(dynamic kontrahentData)
        {
            // Does nothing when there are no subscribers.
            if (ImportFinished != null) ImportFinished(this, new CustomerGusImportFinishedEventArgs(kontrahentData));
        }

        protected override void UpdateAssemblyVersion()
        {
            // Runs the external update with mLogin before the base version update.
            var gusUpdater = new OP_DBIMPLib.AktualizacjaGUSClass();
            gusUpdater.Login = mLogin;
            gusUpdater.Wykonaj();
            base.UpdateAssemblyVersion();
        }

        /// <summary>
        /// True only when a login exists, it has an Application and CIV.Condition() returns true.
        /// </summary>
        private bool IsWebServiceImportAvalibleAtLocation()
        {
            return mLogin != null && mLogin.Application != null && ((CDNBase.IApplication)mLogin.Application).CIV.Condition();
        }
    }
}
