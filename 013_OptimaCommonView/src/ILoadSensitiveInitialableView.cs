namespace Optima.Common.View
{
    /// <summary>
    /// Reprezentuje obiekty inicjalizowalne możliwe do zainicjowania nie tylko na etapie OnLoad, ale też wcześniej i/lub później.
    /// </summary>
    public interface ILoadSensitiveInitialableView : IInitialableView
    {
        /// <summary>
        /// Initialised before load, after load, or both, depending on these flags, in addition to
        /// OnLoad.
        /// </summary>
        bool InitializeBeforeLoad { get; }

        bool InitializeAfterLoad { get; }
    }
}
