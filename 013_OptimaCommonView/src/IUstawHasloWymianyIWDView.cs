/*
 * View with a settable eMail and read-only SavePasswordAndDontAskAgain and OK flags.
 */
using System;

namespace Optima.Common.View
{
    public interface IUstawHasloWymianyIWDView : IView
    {
        String eMail { set; get; }
        bool SavePasswordAndDontAskAgain { get; }
        bool OK { get;}
    }
}
