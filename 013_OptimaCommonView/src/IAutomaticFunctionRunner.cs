/*
 * Three automatic-function hooks; the before-save hook can also cancel saving through its out
 * parameter.
 */
namespace Optima.Common.View
{
    public interface IAutomaticFunctionRunner
    {
        bool RunAutomaticFunctionOnStart();
        bool RunAutomaticFunctionBeforeSave(out bool cancelSave);
        bool RunAutomaticFunctionAfterSave();
    }
}
