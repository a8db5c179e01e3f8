/*
 * Bit flags for termination suggestion fields, so TerminationMode | LegalBasis equals 3.
 */
using System;

namespace Optima.Common.Logic.Telemetry.Events
{
  [Flags]
  public enum TerminationSuggestionFields
  {
    None = 0,
    TerminationMode = 1 << 0,
    LegalBasis = 1 << 1,
    InitiatingParty = 1 << 2,
    InsuranceDeregister = 1 << 3,
  }
}
