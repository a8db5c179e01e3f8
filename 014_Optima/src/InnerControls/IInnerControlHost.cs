/*
 * Exposes the wrapped WinForms control and a flag about serializing its status message.
 */
using System.Windows.Forms;

namespace InnerControls;

internal interface IInnerControlHost
{
	Control InnerControl { get; }

	bool ShouldSerializeStatusMessageForInnerControl { get; }
}
