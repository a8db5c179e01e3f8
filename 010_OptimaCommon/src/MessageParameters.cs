/*
 * Names the parameter slots a message can carry. The values run from 0 to 37 without gaps, so each
 * one can serve as a zero-based position. P1 to P4 take 0 to 3, and the named slots follow.
 */
namespace Optima.Common
{
    public enum MessageParameters
    {
        /// <summary>
        /// P1 starts at 0, so P1 to P4 sit one below their digit, e.g. P3 is 2.
        /// </summary>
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
        s2 = 20,
        // Names the messages' texts and their callers use (keyed by name, see MessageParametersExtensions).
        Body = 21,
        ExceptionCode = 22,
        ExpandChar = 23,
        FailureDescription = 24,
        FieldName = 25,
        First = 26,
        LicensesNames = 27,
        NameOfObjectOrFunction = 28,
        NazwaProcesu = 29,
        OriginalMessage = 30,
        Param0 = 31,
        Param1 = 32,
        Parameters = 33,
        Path = 34,
        ProcedureName = 35,
        ViewName = 36,
        WynikKodKomunikatu = 37
    }
}
