/*
 * Factory that creates a BarItemMenuAdapter for a given DevExpress BarItemLink.
 */
using DevExpress.XtraBars;
using BarItemMenuAdapters;

namespace MenuConverters;

internal interface IMenuConverterFactory
{
	BarItemMenuAdapter CreateMenuConverter(BarItemLink pBarItemLink);
}
