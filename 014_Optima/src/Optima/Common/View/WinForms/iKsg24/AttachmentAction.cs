/*
 * Values run from Clear = 0 to Del = 3, so an unset field reads as Clear.
 */
namespace Optima.Common.View.WinForms.iKsg24;

public enum AttachmentAction
{
	Clear,
	Add,
	Open,
	Del
}
