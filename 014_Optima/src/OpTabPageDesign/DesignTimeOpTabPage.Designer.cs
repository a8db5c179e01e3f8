using System;
using System.ComponentModel;
using Optima.Common.View.WinForms.Controls;
using ControlDesigners;

namespace OpTabPageDesign
{
    [Designer(typeof (OpControlDesigner))]
    [ToolboxItem(false)]	
    [Localizable(false)]
    class DesignTimeOpTabPage : OpTabPage
    {
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (Text == null)
            {
                Text = RemoveShortcutPrefix(BaseText);
            }
        }

        string RemoveShortcutPrefix(string text)
        {
            if (text.StartsWith("&"))
            {
                int index = text.IndexOf(' ') + 1;
                return index < text.Length ? text.Substring(index) : text;
            }
            return text;
        }

        public DesignTimeOpTabPage()
        {
        }
    }
}
