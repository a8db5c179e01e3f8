using CDNLib;

namespace Optima.Common.Logic.Log
{
    /// <summary>
    /// Postęp długiej operacji widziany przez obiekty COM (akcje, komunikaty, procent) i przez .NET
    /// (log, na którym postęp jest pokazywany, oraz uruchomienie akcji przez Advise).
    /// </summary>
    public interface IProgressEvents : _IProgressEvents, ILogBase<IProgressEvents>
    {
        ILog Log { get; }
    }
}
