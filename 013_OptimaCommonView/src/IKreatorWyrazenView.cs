/*
 * Edit-by-key view that only adds a read-only WindowAccepted flag.
 */
namespace Optima.Common.View
{
    public interface IKreatorWyrazenView : IEditByKeyView
    {       
        bool WindowAccepted { get; }        
    }
}
