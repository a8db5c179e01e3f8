/*
 * View exposing read-only Opis and WyslijMaila and read-write CzyBlad.
 */
namespace Optima.Common.View.WinForms.Messages
{
    public interface IOpisProblemuView : IView
    {
        string Opis { get; }
        bool CzyBlad { get; set; }
        bool WyslijMaila { get; }
    }
}
