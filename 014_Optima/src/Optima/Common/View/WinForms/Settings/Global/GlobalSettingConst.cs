/*
 * Key prefix used for message-related global settings.
 */
namespace Optima.Common.View.WinForms.Settings.Global
{
    public static class GlobalSettingConst
    {
        public const string MessageSettingPrefix = "MsgResult_";
    }
}
