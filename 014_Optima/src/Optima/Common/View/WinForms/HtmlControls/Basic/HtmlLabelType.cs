/*
 * HTML element a label is written as, from span up to a level-three heading.
 */
using System;

namespace Optima.Common.View.WinForms.HtmlControls.Basic
{
	public enum HtmlLabelType
	{
		Span, P, Div, H1, H2, H3
	}
}
