/*
 * TWAIN command codes, with Not at -1, Null at 0 and the rest at 1 to 4.
 */
namespace Optima.Common.View.WinForms.TWAIN
{
    public enum TwainCommand
    {
        Not =-1,
        Null = 0,
        TransferReady =1,
        CloseRequest =2,
        CloseOk =3,
        DeviceEvent =4
    }
}
