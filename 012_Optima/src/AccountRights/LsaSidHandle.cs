namespace AccountRights
{
    /// <summary>
    /// Rodzaj konta wskazanego przez SID (SID_NAME_USE), pierwsze pole wpisu LSA_TRANSLATED_SID2 zwracanego
    /// przez LsaLookupNames2; zajmuje 4 bajty jak w strukturze natywnej.
    /// </summary>
    internal enum LsaSidHandle : int
    {
        User = 1,
        Group = 2,
        Domain = 3,
        Alias = 4,
        WellKnownGroup = 5,
        DeletedAccount = 6,
        Invalid = 7,
        Unknown = 8,
        Computer = 9,
        Label = 10,
        LogonSession = 11
    }
}
