/*
 * Strategy with a single Validate call that returns true or false.
 */
namespace Optima.Common.View.WinForms.Strategies
{
    public interface ICustomizedValidationStrategy
    {
        bool Validate();
    }
}
