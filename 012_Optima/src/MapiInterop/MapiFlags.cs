namespace Optima.Common.Logic.Mail.MapiParameters
{
    /// <summary>
    /// Bity ParameterBase.Flags wysylki (MAPISendMail): EditMail pokazuje okno wiadomosci (MAPI_DIALOG).
    /// </summary>
    public enum SendFlags
    {
        Default = 0,
        EditMail = 0x8
    }

    /// <summary>
    /// Bity LogonParameters.Flags logowania (MAPILogon): Dialog - okno logowania (MAPI_LOGON_UI),
    /// NewSession - nowa sesja zamiast wspoldzielonej (MAPI_NEW_SESSION).
    /// </summary>
    public enum LogonFlags
    {
        Default = 0,
        Dialog = 0x1,
        NewSession = 0x2
    }
}
