using System.Collections.Generic;

namespace Optima.Common.View.JPK
{
  /// <summary>
  /// Widok konfiguracji generatora JPK_V7M.
  /// </summary>
  public interface IJpkV7GeneratorView : IJpkGeneratorView
  {
    /// <summary>
    /// Generates JPK for the purpose, the JPK id and the declaration id.
    /// </summary>
    void GenerujJpk(global::JPK.SubmissionPurposeEnum _cel, int _jpkId, int _dkNId);
    void WykonajUpdate(int AJpkId, int DkNId, Dictionary<string, object> AData);
    /// <summary>
    /// Makes a correction of an existing JPK_V7; AParentForm is the window that owns the dialog.
    /// </summary>
    void WykonajKorekteJpkV7(global::JPK.SubmissionPurposeEnum ARodzajKorekty, int AJpkId, int ADkNId, object AParentForm);

    /// <summary>
    /// Poprawność dokumentów w JPK.
    /// </summary>
    bool DokumentyOK(int _dknId);
  }
}
