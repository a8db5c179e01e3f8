/*
 * Values run from None = 0 to Template = 3, so the default value is None.
 */
namespace Optima.Common.View.WinForms.Wydruki.EMail
{
	public enum MailTemplateItemType
	{
		None,
		Root,
		Procedure,
		Template
	}
}
