/*
 * A single read/write AllowSave flag that any view can add by implementing this interface.
 */
namespace Optima.Common.View.Ksiegowosc
{
	public interface ISaveAllower
	{
		bool AllowSave { get; set; }
	}
}
