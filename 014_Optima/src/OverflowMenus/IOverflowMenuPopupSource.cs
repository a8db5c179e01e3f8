/*
 * Exposes a DevExpress BeforeShowMenuEventHandler event that lets code subscribe before an
 * overflow menu appears.
 */
using DevExpress.XtraEditors.Controls;

namespace OverflowMenus;

internal interface IOverflowMenuPopupSource
{
	event BeforeShowMenuEventHandler BeforeOverflowMenuPopup;
}
