namespace Optima.Common.View
{
    /// <summary>
    /// Definiuje właściwości obsługi formularza, będącego oknem typu "MDI Parent".
    /// </summary>
    public interface IMdiParentView : IRootView, IViewExtended
    {
        /// <summary>
        /// Raised when a different MDI child becomes active.
        /// </summary>
        event System.EventHandler MdiChildActivate;

        /// <summary>
        /// May be null after ClearFormerlyActiveMdiChild has cleared it.
        /// </summary>
        IView ActiveMdiChild { get; }

        /// <summary>
        /// powoduje, że jeśli podany view jest aktualnie zapamiętany jako ActiveMdiChild, ta zmienna przyjmuje wartość null
        /// </summary>
        void ClearFormerlyActiveMdiChild(IView view);
        
    }
}
