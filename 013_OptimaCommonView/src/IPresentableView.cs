namespace Optima.Common.View
{
    /// <summary>
    /// Dodaje możliwość prezentacji widoków dostarczająca metody <code>Show</code>, <code>ShowModal</code> i <code>ShowDialog</code>. 
    /// Jest także posiadaczem <code>ViewResult</code> - kodu rezultatu interakcji użytkownika z oknem
    /// </summary>
    /// <seealso cref="IView"/>
    public interface IPresentableView : IView, ICreationalView
    {
        /// <summary>
        /// Shows the window without an owner.
        /// </summary>
        void Show();

        /// <param name="parent">okno-wlaściciel</param>
        void Show(IView parent);

        /// <summary>
        /// Modal show with an owner, without a result.
        /// </summary>
        void ShowModal(IView parent);

        /// <summary>
        /// Forces the window to be shown as an MDI child.
        /// </summary>
        void ForceShowMdiChild();

        /// <summary>
        /// The result is also kept in ViewResult.
        /// </summary>
        Optima.Common.Logic.Messages.ViewResult ShowDialog();

        Optima.Common.Logic.Messages.ViewResult ShowModalDialog(IView parent);

        /// <summary>
        /// Zwraca wartość otrzymaną z poprzednio użytych metod okien
        /// </summary>
        Optima.Common.Logic.Messages.ViewResult ViewResult { get; }
    }
}
