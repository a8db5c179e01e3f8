/*
 * Holds the CDNBase collection a control keeps as its original data source.
 */
namespace Optima.Common.View.WinForms.Controls
{
	public interface IOriginalCollectionDataControl
	{
		CDNBase.ICollection OriginalDataSourceCollection { get; set; }
	}
}
