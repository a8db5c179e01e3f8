/*
 * Edit view contract for an item held in a CDNBase collection. It exposes the collection, the
 * current and previous item, and a clone-handled flag, and offers a callback that receives COM
 * errors.
 */
using System.Runtime.InteropServices;
using CDNBase;
using Optima.Common.Enums;
using Optima.Common.Exceptions;

namespace Optima.Common.View
{
    public interface IEditCollectionItemView : IEditView
    {

        /// <summary>
        /// kolekcja zawierająca przetwarzany element
        /// </summary>
        CDNBase.ICollection Collection { get; set; }

        bool CloneHandled { get; set; }

        object PreviousItem { get; set; }

        object Item { get; set; }

        void OnComError(COMException comException);
    }
}
