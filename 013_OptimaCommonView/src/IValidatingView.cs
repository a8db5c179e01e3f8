namespace Optima.Common.View
{
  public interface IValidatingView : IComplexView, IAfterLoadView
  {
    #region BULK_VALIDATION

    /// <summary>
    /// Właściwość informuje czy okno może przeprowadzać walidację za pomocą VeryfyAll().
    /// </summary>
    bool BulkValidation { get; }
    #endregion BULK_VALIDATION

    #region ON_SHOWN_VALIDATING
    /// <summary>
    /// Tells whether the window validates as soon as it is shown.
    /// </summary>
    bool OnShownValidating { get; }
    #endregion ON_SHOWN_VALIDATING

    #region AFTER_FIRST_VALIDATED
    /// <summary>
    /// Tells whether the first validation has already run.
    /// </summary>
    bool AfterFirstValidated { get; }
    #endregion AFTER_FIRST_VALIDATED
  }
}
