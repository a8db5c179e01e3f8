/*
 * Styled, identifiable HTML control that holds child HTML controls in a read-only collection.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.HtmlControls.Interfaces
{
	public interface IContainerHtmlControl : IStylizedHtmlControl, IHtmlControl, IIdentifiableHtmlControl
	{
		IReadOnlyCollection<IHtmlControl> HtmlControls { get; }
	}
}
