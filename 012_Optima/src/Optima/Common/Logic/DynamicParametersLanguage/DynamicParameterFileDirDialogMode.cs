/*
 * Dialog mode for file or folder parameters; None, 0, is the default.
 */
namespace Optima.Common.Logic.DynamicParametersLanguage
{
    public enum DynamicParameterFileDirDialogMode
    {
        None,
        Open,
        Save
    }
}
