/*
 * Implements IMessageShower by forwarding each call to a WinForms ViewManager. For dialogs, the
 * manager's result is turned into a ViewResult with ToViewResult. The manager sits in a static
 * field, so constructing any MessageShower, or setting ViewManager on any instance, changes the
 * manager that all instances use. The class keeps no other state and adds no logic of its own.
 * Message texts, buttons and logging come from the ViewManager overload that each method mirrors.
 */
using System;
using System.Runtime.InteropServices;
using Optima.Common;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Log;
using Optima.Common.Logic.Messages;
using Optima.Common.Messages;
using Optima.Common.View.WinForms;
using ViewResult = Optima.Common.Logic.Messages.ViewResult;

using ViewManager = Optima.Common.View.WinForms.ViewManager;
namespace Priteno.Common.View.WinForms.Messages
{
    public class MessageShower : IMessageShower
    {
        /// <summary>
        /// Static, so every instance shares it and the last assignment wins. If it is null, each
        /// method throws NullReferenceException when first called.
        /// </summary>
        private static ViewManager _viewManager;

        public ViewManager ViewManager
        {
            get { return _viewManager; }
            set { _viewManager = value; }
        }

        /// <summary>
        /// Sets the shared manager, replacing any manager that an earlier instance installed.
        /// </summary>
        public MessageShower(ViewManager viewManager)
        {
            ViewManager = viewManager;
        }

        #region IMessageShower Members

        #region ShowMessage

        public ViewResult ShowMessage(OptimaMessageId messageId)
        {
            return ViewManager.ShowMessage(messageId).ToViewResult();
        }

        /// <summary>
        /// The overload is chosen at compile time. ShowMessage(id, "x") binds here, ShowMessage(id,
        /// "x", 5) binds to the object[] overload, and a call whose extra arguments are all
        /// MessageParameter binds to the MessageParameter[] overload.
        /// </summary>
        public ViewResult ShowMessage(OptimaMessageId messageId, string parameter)
        {
            return ViewManager.ShowMessage(messageId, parameter).ToViewResult();
        }

        public ViewResult ShowMessage(OptimaMessageId messageId, params object[] parameters)
        {
            return ViewManager.ShowMessage(messageId, parameters).ToViewResult();
        }

        public ViewResult ShowMessage(OptimaMessageId messageId, params MessageParameter[] parameters)
        {
            return ViewManager.ShowMessage(messageId, parameters).ToViewResult();
        }

        public ViewResult ShowMessage(MessageType type, string message)
        {
            return ViewManager.ShowMessage(type, message).ToViewResult();

        }

        public ViewResult ShowMessage(MessageType type, string message, string title)
        {
            return ViewManager.ShowMessage(type, message,title).ToViewResult();

        }

        public ViewResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced)
        {
            return ViewManager.ShowMessage(type, message, title, reason, remedy, advanced).ToViewResult();
        }

        public ViewResult ShowMessage(MessageType type, string message, string title, MessageButtons buttons)
        {
            return ViewManager.ShowMessage(type, message, title,buttons).ToViewResult();

        }

        public ViewResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced, MessageButtons buttons)
        {
            return ViewManager.ShowMessage(type, message, title, reason, remedy, advanced, buttons).ToViewResult();
        }

        public ViewResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced, MessageButtons buttons, MessageButtons defaultButton)
        {
            return ViewManager.ShowMessage(type, message, title, reason, remedy, advanced, buttons, defaultButton).ToViewResult();
            
        }

        public ViewResult ShowMessage(int errorCode, string forcedMessage)
        {
            return ViewManager.ShowMessage(errorCode, forcedMessage).ToViewResult();
        }

        public ViewResult ShowMessage(int errorCode)
        {
            return ViewManager.ShowMessage(errorCode).ToViewResult();
        }

        /// <summary>
        /// Chosen by the static type: an exception held in a variable of type Exception goes to the
        /// Exception overload, even when it is a COMException at run time.
        /// </summary>
        public ViewResult ShowMessage(COMException exception)
        {
            return ViewManager.ShowMessage(exception).ToViewResult();
        }

        public ViewResult ShowMessage(OptimaMessageException exception)
        {
            return ViewManager.ShowMessage(exception).ToViewResult();
        }

        public ViewResult ShowMessage(Exception exception)
        {
            return ViewManager.ShowMessage(exception).ToViewResult();
        }

        public ViewResult ShowMessage(OptimaMessage message)
        {
            return ViewManager.ShowMessage(message).ToViewResult();
        }
        #endregion

        #region ShowQuestion

        /// <summary>
        /// rememberAnswer receives whatever the manager's overload writes to its out parameter and
        /// is passed straight back to the caller.
        /// </summary>
        public ViewResult ShowQuestion(string question, out bool rememberAnswer)
        {
            return ViewManager.ShowQuestion(question, out rememberAnswer).ToViewResult();
        }

        public ViewResult ShowQuestion(string question, out bool rememberAnswer, string rememberAnswerCheckBoxText)
        {
            return ViewManager.ShowQuestion(question, out rememberAnswer, rememberAnswerCheckBoxText).ToViewResult();
        }

        public ViewResult ShowQuestion(string question, out bool rememberAnswer, MessageButtons buttons, MessageButtons defaultButton)
        {
            return ViewManager.ShowQuestion(question, out rememberAnswer, buttons, defaultButton).ToViewResult();
        }

        public ViewResult ShowQuestion(string question, out bool rememberAnswer, string rememberAnswerCheckBoxText, MessageButtons buttons,
                                MessageButtons defaultButton)
        {
            return ViewManager.ShowQuestion(question, out rememberAnswer, rememberAnswerCheckBoxText, buttons, defaultButton).ToViewResult();
        }

        #endregion

        #region RedirectMessages

        /// <summary>
        /// Hands the log to the manager and returns nothing. How later ShowMessage calls behave
        /// after redirection is decided inside ViewManager.
        /// </summary>
        public void RedirectMessages(ILog log)
        {
            ViewManager.RedirectMessages(log);
        }

        public void RedirectMessages(IProgressEvents progress)
        {
            ViewManager.RedirectMessages(progress);
        }

        #endregion

        #endregion
    }
}
