/*
 * Button-panel options for OpFlyoutPanel that turn on glyph skinning and the button panel, set the
 * panel height to 20 by default, and add a ShowCloseButton switch. The three inherited properties
 * only forward to the base and are redeclared to carry designer defaults that match the
 * constructor values. Changing ShowCloseButton makes the owner rebuild its button panel and then
 * reports the change.
 */
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpFlyoutPanelButtonOptions : FlyoutPanelButtonOptions
    {
        /// <summary>
        /// Starts true, matching the DefaultValue(true) attribute.
        /// </summary>
        private bool _showCloseButton;

        public OpFlyoutPanelButtonOptions(OpFlyoutPanel owner)
            : base(owner)
        {
            // Set on the field, bypassing the setter's owner refresh and change notice.
            this._showCloseButton = true;
            this.AllowGlyphSkinning = true;
            this.ButtonPanelHeight = 20;
            this.ShowButtonPanel = true;
        }

        protected OpFlyoutPanel Owner
        {
            // The cast holds because the constructor accepts only an OpFlyoutPanel owner.
            get { return (OpFlyoutPanel)base.Owner; }
        }

        /// <summary>
        /// Gets or sets whether button glyphs are painted based on the FlyoutPanel's foreground color.
        /// </summary>
        [
        DXCategory(CategoryName.Appearance),
        DefaultValue(true),
        Description("Gets or sets whether button glyphs are painted based on the FlyoutPanel's foreground color.")
        ]

        public bool AllowGlyphSkinning
        {
            get { return base.AllowGlyphSkinning; }
            set { base.AllowGlyphSkinning = value; }
        }

        /// <summary>
        /// Gets or sets the built-in button panel's height.
        /// </summary>
        [
        DXCategory(CategoryName.Appearance),
        DefaultValue(20),
        Description("Gets or sets the built-in button panel's height.")
        ]
        public int ButtonPanelHeight
        {
            get { return base.ButtonPanelHeight; }
            set { base.ButtonPanelHeight = value; }
        }

        /// <summary>
        /// Gets or sets whether built-in button panel is displayed in the FlyoutPanel.
        /// </summary>
        [
        DXCategory(CategoryName.Appearance),
        DefaultValue(true),
        Description("Gets or sets whether built-in button panel is displayed in the FlyoutPanel.")
        ]
        public bool ShowButtonPanel
        {
            get { return base.ShowButtonPanel; }
            set { base.ShowButtonPanel = value; }
        }
        /// <summary>
        /// Określa, czy w panelu przycisków jest wyświetlany przycisk Zamknij.
        /// </summary>
        [
        DXCategory(CategoryName.Appearance),
        DefaultValue(true),
        RefreshProperties(RefreshProperties.All),
        Description("Określa, czy w panelu przycisków jest wyświetlany przycisk Zamknij.")
        ]
        public bool ShowCloseButton
        {
            get { return _showCloseButton; }
            set
            {
                // An equal value returns early, with no refresh and no change event.
                if (value == _showCloseButton)
                    return;
                _showCloseButton = value;
                Owner.RefreshButtonPanel();
                // The old value is passed as the negation of the new one, which holds because the
                // bool has just flipped.
                base.OnChanged("ShowCloseButton", !_showCloseButton, _showCloseButton);
            }
        }
    }
}
