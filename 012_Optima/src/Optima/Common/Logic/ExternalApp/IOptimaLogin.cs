/*
 * Login holder: exposes a context and the COM ILogin, and LogIn returns a bool.
 */
using CDNBase;
using SmartAssembly.Attributes;

namespace Optima.Common.Logic.ExternalApp
{
    [DoNotPruneType,DoNotPrune,DoNotObfuscate]
    public interface IOptimaLogin
    {
        OptimaContext Context { get; }
        ILogin ComLogin { get; }
        bool LogIn(bool tryDomainLogin);
    }
}
