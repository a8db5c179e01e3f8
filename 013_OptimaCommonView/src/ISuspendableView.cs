namespace Optima.Common.View
{
    /// <summary>
    /// Interfejs widoku zawierającego kontrolki, po których można się poruszać przy użyciu tabulatora.
    /// </summary>
    public interface ISuspendableView
    {
        /// <summary>
        /// Metoda zawiesza obsługę rozmieszczenia kontrolek w oknie.
        /// </summary>
        void SuspendLayout();

        /// <summary>
        /// Metoda wznawia obsługę rozmieszczenia kontrolek w oknie po uprzednim jego zawieszeniu.
        /// </summary>
        void ResumeLayout();
    }
}
