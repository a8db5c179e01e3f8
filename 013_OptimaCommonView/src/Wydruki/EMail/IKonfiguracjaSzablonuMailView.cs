/*
 * View reporting the selected template id, read-only.
 */
namespace Optima.Common.View.Wydruki.Email
{
	public interface IKonfiguracjaSzablonuMailView : IView
	{
		int SelectedTemplateId { get; } 
	}
}
