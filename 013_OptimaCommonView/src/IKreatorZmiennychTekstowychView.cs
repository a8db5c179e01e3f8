/*
 * Edit-by-key view contract whose sole extra member is WindowAccepted.
 */
namespace Optima.Common.View
{
    public interface IKreatorZmiennychTekstowychView : IEditByKeyView
    {       
        bool WindowAccepted { get; }        
    }
}
