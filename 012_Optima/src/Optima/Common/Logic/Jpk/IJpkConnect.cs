/*
 * Takes JPK ids as object[] and an output file name, and returns an int array.
 */
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.JPK
{
    [ComVisible(true)]
    [Guid("B4B1654B-7431-4DDC-9366-DD196E691493")]
    public interface IJpkConnect
    {
        IJpkConfig Config { get; set; }
        int[] Connect(object[] jpkIds, string OutputFileName);
    }
}
