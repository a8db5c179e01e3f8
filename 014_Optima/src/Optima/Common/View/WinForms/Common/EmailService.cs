using Optima.Common.Logic;
using Optima.Common.Logic.Mail;
using Optima.Common.Logic.Wydruki;
using Optima.Common.View.Wydruki.EMail;

namespace Optima.Common.View.WinForms.Common
{
    /// <summary>
    /// Opens the program's e-mail editor (ViewId.EmailEdycja) with a new message to an address clicked in a form
    /// (an e-mail field's button, a mail link in a list), as MDI child of the form's main window.
    /// </summary>
    public class EmailService
    {
        public void Run(OptimaContext context, OpForm form, string email, OptimaObjectTypeInfoClass ooti, ProcedureId procId = default(ProcedureId))
        {
            MailService.CheckCanSendMail(context.LoginData);
            var mailInfo = new EMailManager
            {
                Action = EMailAction.SaveOrSend,
                To = email,
                OOTI = ooti,
                ProcID = procId,
                CallProcID = procId
            };
            var viewManager = form.Context.ViewManager;
            var view = viewManager.CreateView(ViewId.EmailEdycja);
            ((IMailMessageForm_EMailManager)view).MailInfo = mailInfo;
            viewManager.ShowMdiChild((System.Windows.Forms.Form)view);
        }
    }
}
