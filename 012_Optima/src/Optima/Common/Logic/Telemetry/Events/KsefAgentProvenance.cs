/*
 * Names the KSeF agent kind and, as combinable bit flags, a set of suggestion fields.
 */
using System;

namespace Optima.Common.Logic.Telemetry.Events
{
  public enum KsefAgentKind
  {
    Categorizer,
    Qualifier,
    AntiFraud,
  }

  [Flags]
  public enum KsefSuggestionFields
  {
    None = 0,
    Category = 1 << 0,
    Register = 1 << 1,
    ContractorVerification = 1 << 2,
  }
}
