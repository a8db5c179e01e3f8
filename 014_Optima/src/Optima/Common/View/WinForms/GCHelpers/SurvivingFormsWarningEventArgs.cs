/*
 * Carries a warning message and optional details as immutable event data.
 */
using System;

namespace Optima.Common.View.WinForms.GCHelpers
{
  public class SurvivingFormsWarningEventArgs : EventArgs
  {
    /// <summary>
    /// Omitted details become an empty string.
    /// </summary>
    public SurvivingFormsWarningEventArgs(string warning, string details = "") 
    {
      Warning = warning;
      Details = details;
    }
    public string Warning { get; }
    public string Details { get; }
  }
}
