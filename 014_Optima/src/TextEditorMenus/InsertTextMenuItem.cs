/*
 * Menu item that inserts its caption at the attached text editor's caret and moves the caret past
 * it; clicking does nothing until SetTextEditor supplies an editor.
 */
namespace TextEditorMenus
{
	internal class InsertTextMenuItem : DevExpress.Utils.Menu.DXMenuItem
	{
		private DevExpress.XtraEditors.TextEdit textEditor;
		public InsertTextMenuItem(string caption) : base(caption)
		{
			textEditor = null;
		}
		public DevExpress.XtraEditors.TextEdit GetTextEditor()
		{
			return textEditor;
		}
		public void SetTextEditor(DevExpress.XtraEditors.TextEdit editor)
		{
			textEditor = editor;
		}
		protected override void OnClick()
		{
			base.OnClick();
			string text = base.Caption;
			if (GetTextEditor() != null)
			{
				int selectionStart = GetTextEditor().SelectionStart;
				GetTextEditor().Text = GetTextEditor().Text.Insert(GetTextEditor().SelectionStart, text);
				// Caret at 3 with caption "abc" ends at 6, just after the insertion.
				GetTextEditor().SelectionStart = selectionStart + text.Length;
			}
		}
	}
}
