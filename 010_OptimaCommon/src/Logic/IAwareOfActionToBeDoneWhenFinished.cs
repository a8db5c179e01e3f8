/*
 * Contract for objects that hold a settable Action in DoItWhenFinished.
 */
using System;

namespace Optima.Common.Logic
{
    public interface IAwareOfActionToBeDoneWhenFinished
    {
        Action DoItWhenFinished { get; set; }
    }
}
