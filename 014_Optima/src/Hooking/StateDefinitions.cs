// StateDefinitions: missing from the first commit; written from its callers. One enum serves two uses
// in the code: the Windows hook id WindowsHook passes to SetWindowsHookEx (KeyboardHook: WH_KEYBOARD, MouseHook: WH_MOUSE),
// and the state of a menu command that grids, lists and sublists report before their context menu is
// built (MenuItemStateHelper adds the item unless Hidden and disables it when Disabled). Its default
// value is the default (shown, enabled) state. Declared in the global namespace, where all callers see it.
public static class StateDefinitions
{
	public enum HookType
	{
		Default = 0,
		Accessible = Default,
		WH_KEYBOARD = 2,
		WH_MOUSE = 7,
		Hidden = 0x100,
		Invisible = Hidden,
		Disabled = 0x101
	}
}
