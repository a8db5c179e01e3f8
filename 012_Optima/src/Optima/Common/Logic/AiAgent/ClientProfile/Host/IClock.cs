/*
 * Supplies the current time (Now) and date (Today) behind an interface.
 */
using System;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Host
{
  public interface IClock
  {
    DateTime Now { get; }

    DateTime Today { get; }
  }
}
