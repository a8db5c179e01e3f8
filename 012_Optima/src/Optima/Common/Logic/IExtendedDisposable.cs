using System;

namespace Optima.Common.Logic
{
    /// <summary>
    /// Obiekt zwalniany, który udostępnia informację o tym, czy został już zwolniony.
    /// </summary>
    public interface IExtendedDisposable : IDisposable
    {
        /// <summary>
        /// Czy obiekt został zwolniony.
        /// </summary>
        bool disposed { get; }
    }
}
