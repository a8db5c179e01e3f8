/*
 * iBard24 login view with LoginSuccessful, LoginFailed and LoginCancelled events, each paired with
 * an On method, plus InitializeLogin, ShowInfo for an OptimaMessageException and settable LoginFor
 * and LoginPrompt.
 */
using System;
using Optima.Common.Exceptions;

namespace Optima.Common.View.IBard24.Login
{
    public interface IIBard24LoginView : IView
    {
        event EventHandler LoginSuccessful;
        event EventHandler LoginFailed;
        event EventHandler LoginCancelled;

        void OnLoginCancelled();
        void OnLoginSuccessful();
        void InitializeLogin(string login);
        void OnLoginFailed();
        void ShowInfo(OptimaMessageException message);

        string LoginFor { get; set; }
        string LoginPrompt { get; set; }
    }
}
