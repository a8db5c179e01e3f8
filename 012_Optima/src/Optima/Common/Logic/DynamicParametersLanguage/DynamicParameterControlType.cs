/*
 * Lists parameter editor kinds with implicit values, None 0 through DirDialogClient 20; inserting
 * a member mid-list renumbers every later one and breaks any stored numbers.
 */
namespace Optima.Common.Logic.DynamicParametersLanguage
{
    public enum DynamicParameterControlType
    {
        None,
        Label,
        EOL,
        TextBox,
        Spin,
        Date,
        Time,
        DateTime,
        CheckBox,
        Option,
        DropDown,
        LookupText,
        LookupNum,
        FileDialog,
        DirDialog,
        TextBoxM,
        IBard24SaveFileDialog,
        IBard24ReadFileDialog,
        IBard24DirDialog,
        FileDialogClient,
        DirDialogClient
    }
}
