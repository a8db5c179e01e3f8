/*
 * Lists four attachment actions: Clear, Add, Open and Del.
 */
namespace Priteno.Common.View.WinForms.iKsiegowosc24
{
    public enum AttachmentAction
    {
        Clear,
        Add,
        Open,
        Del,
    }
}
