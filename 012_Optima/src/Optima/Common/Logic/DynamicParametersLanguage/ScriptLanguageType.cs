/*
 * Script language choices; None, 0, is the default, followed by JS, VB and JE.
 */
namespace Optima.Common.Logic.DynamicParametersLanguage
{
    public enum ScriptLanguageType
    {
        None,
        JS,
        VB,
        JE
    }
}
