/*
 * Shows messages and questions and returns the pressed button as a ViewResult. A message can come
 * from a message id with optional parameters, or from a type with text and an optional title,
 * reason, remedy, advanced text and buttons. It can also come from an error code, an exception or
 * an OptimaMessage. RedirectMessages takes an ILog or an IProgressEvents as its target.
 */
using System;
using Optima.Common.Exceptions;
using Optima.Common.Logic.Log;
using Optima.Common.Messages;

namespace Optima.Common.Logic.Messages
{
    public interface IMessageShower
    {
        ViewResult ShowMessage(OptimaMessageId messageId);
        /// <summary>
        /// A single string argument binds here rather than to either params overload.
        /// </summary>
        ViewResult ShowMessage(OptimaMessageId messageId, string parameter);
        ViewResult ShowMessage(OptimaMessageId messageId, params object[] parameters);
        /// <summary>
        /// With MessageParameter arguments C# picks this overload over params object[], because it
        /// is the more specific one.
        /// </summary>
        ViewResult ShowMessage(OptimaMessageId messageId, params MessageParameter[] parameters);
        ViewResult ShowMessage(MessageType type, string message);
        ViewResult ShowMessage(MessageType type, string message, string title);
        ViewResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced);
        ViewResult ShowMessage(MessageType type, string message, string title, MessageButtons buttons);
        ViewResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced, MessageButtons buttons);
        ViewResult ShowMessage(MessageType type, string message, string title, string reason, string remedy, string advanced, MessageButtons buttons, MessageButtons defaultButton);
        ViewResult ShowMessage(int errorCode, string forcedMessage);
        ViewResult ShowMessage(int errorCode);
        /// <summary>
        /// Overload choice uses the static type, so a COMException held in an Exception variable
        /// goes to ShowMessage(Exception), not here.
        /// </summary>
        ViewResult ShowMessage(System.Runtime.InteropServices.COMException exception);
        ViewResult ShowMessage(OptimaMessageException exception);
        ViewResult ShowMessage(Exception exception);
        ViewResult ShowMessage(OptimaMessage message);
        /// <summary>
        /// rememberAnswer is out, so each implementation must assign it before returning.
        /// </summary>
        ViewResult ShowQuestion(string question, out bool rememberAnswer);
        ViewResult ShowQuestion(string question, out bool rememberAnswer, string rememberAnswerCheckBoxText);
        ViewResult ShowQuestion(string question, out bool rememberAnswer, MessageButtons buttons, MessageButtons defaultButton);
        ViewResult ShowQuestion(string question, out bool rememberAnswer, string rememberAnswerCheckBoxText, MessageButtons buttons, MessageButtons defaultButton);
        void RedirectMessages(ILog log);
        void RedirectMessages(IProgressEvents progress);
    }
}
