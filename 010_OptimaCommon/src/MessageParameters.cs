namespace Optima.Common
{
    /// <summary>
    /// Values run from 0 to 20 without gaps, with P1 at 0, so they line up with zero-based
    /// positions.
    /// </summary>
    public enum MessageParameters
    {
        P1 = 0,
        P2 = 1,
        P3 = 2,
        P4 = 3,
        GID = 4,
        Procedure = 5,
        File = 6,
        FileError = 7,
        FileErrorCode = 8,
        ErrorCode = 9,
        ErrorText = 10,
        Error = 11,
        Message = 12,
        Field = 13,
        Opis = 14,
        Opis1 = 15,
        mag = 16,
        COMDesc = 17,
        Stawka = 18,
        s1 = 19,
        s2 = 20
    }
}
