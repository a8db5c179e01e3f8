// The program's own COM library OP_KALB2Lib written from its .NET callers.
using System;
using System.Runtime.InteropServices;

namespace OP_KALB2Lib
{
    /// <summary>
    /// Checks and computes employees' absence limits under the labour code; that computation is the work of the
    /// program's native payroll engine, which this library does not contain.
    /// </summary>
    [ProgId("CDNKalb.SerwisLimitow")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SerwisLimitowClass : ISerwisLimitow
    {
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        private static COMException Brak(string operacja)
        {
            return new COMException(operacja + ": operacja silnika programu, którego ta biblioteka nie zawiera.", E_NOTIMPL);
        }

        public void SprawdzLimit(IPracLimityElem limit)
        {
            throw Brak("Sprawdzenie limitu nieobecności");
        }

        public void SprawdzLimity2(IPracLimityElem limit, DateTime dataDo)
        {
            throw Brak("Sprawdzenie limitu nieobecności");
        }

        public DateTime WyliczDatePierwszy(int praId, int rok)
        {
            throw Brak("Wyliczenie daty pierwszego limitu");
        }
    }
}
