namespace Optima.Common.View.WinForms.Lanralioies
{
    /// <summary>
    /// Extra validation that can be plugged in. False means validation failed.
    /// </summary>
    public interface ICustomizedValidationLanralioy
    {
        bool Validate();
    }
}
