/*
 * Values are powers of two, so states combine: Login | Config is 0x06.
 */
using System;

namespace Optima.Common.View
{
  [Flags]
  public enum RootViewState
  {
    Normal = 0x01,
    Login = 0x02,
    Config = 0x04
  }
}
