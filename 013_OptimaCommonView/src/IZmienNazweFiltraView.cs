/*
 * Edit view holding LastFilterName and CurrentFilterName, both settable strings.
 */
namespace Optima.Common.View
{
	public interface IZmienNazweFiltraView : IEditView
	{
		string LastFilterName { get; set;}
		string CurrentFilterName { get; set;}
	}
}
