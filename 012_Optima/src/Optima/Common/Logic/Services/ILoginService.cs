/*
 * COM-visible login: Login takes operator, password, company and modules as strings, and LoginInfo
 * and Application expose CDNBase objects.
 */
using CDNBase;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.Services
{
    [Guid("415aa237-230a-42d2-8ae7-179d2af86471"), ComVisible(true)]
    public interface ILoginService
    {
        void Login(string oper, string password, string company, string modules);
        ILogin LoginInfo { get; }
        IApplication Application { get; }
    }
}
