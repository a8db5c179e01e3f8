/*
 * Shows a single-line header: Text is read from and written to the inner label. The colours come
 * from the active look and feel's window colours, and a skin label line is drawn along the bottom.
 * On load, InitializeUI sets the colours and layout, and it runs again on every change to the
 * default look-and-feel style. Resizing the control adjusts the label's width. Resizing the label
 * re-centres it vertically.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Settings.View;

namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public partial class OpHeader : OpUserControl
    {
        public OpHeader()
        {
            // Creates uxHeaderLabel; Text depends on it.
            this.InitializeComponent();
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return this.uxHeaderLabel.Text;
            }
            set
            {
                this.uxHeaderLabel.Text = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UserLookAndFeel.Default.StyleChanged += this.Default_StyleChanged;
            // The default look and feel is static, so the handler is removed on dispose to stop it
            // from keeping a disposed header alive.
            this.Disposed += (s, a) => UserLookAndFeel.Default.StyleChanged -= this.Default_StyleChanged;
            this.InitializeUI();
            // Attached after the first layout pass, so later resizes keep the label's width and
            // position in step.
            this.uxHeaderLabel.SizeChanged += this.uxHeaderLabel_SizeChanged;
            this.SizeChanged += this.OpHeader_SizeChanged;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Drawn after the base paint, so the line sits on top of the background.
            this.PaintBottomLine();
        }

        private void InitializeUI()
        {
            this.BackColor = this.GetInfoBackColor();
            this.uxHeaderLabel.ForeColor = this.GetInfoForeColor();
            this.RecorrectWidth();
            this.RecorrectLeftPosition();
        }

        private Color GetInfoBackColor()
        {
            return LookAndFeelHelper.GetSystemColor(this.GetActiveLookAndFeel(), SystemColors.Window);
        }

        private Color GetInfoForeColor()
        {
            return LookAndFeelHelper.GetSystemColor(this.GetActiveLookAndFeel(), SystemColors.WindowText);
        }

        private void Default_StyleChanged(object sender, EventArgs e)
        {
            this.InitializeUI();
        }

        private void OpHeader_SizeChanged(object sender, EventArgs e)
        {
            this.RecorrectWidth();
        }

        private void uxHeaderLabel_SizeChanged(object sender, EventArgs e)
        {
            this.RecorrectLeftPosition();
        }

        /// <summary> Centers the label vertically, keeping it at the left padding. </summary>
        private void RecorrectLeftPosition()
        {
            // Example: control height 40 and label height 20 put the label at y = 10, x = left
            // padding.
            this.uxHeaderLabel.Location = new Point(this.Padding.Left, (this.Size.Height - this.uxHeaderLabel.Size.Height) / 2);
        }

        /// <summary> Changes the width of the label to fit the new form's width. </summary>
        private void RecorrectWidth()
        {
            // Example: width 300 at scale factor 1.25 leaves 300 - 40 = 260 for the label.
            this.uxHeaderLabel.Width = this.Width - (int)(32f * FontFactory.CurrentScaleFactor.Width);
        }

        /// <summary> Draw the bottom line to the header. </summary>
        private void PaintBottomLine()
        {
            using(var g = CreateGraphics())
            using(var gCache = new GraphicsCache(g))
            {
                // One pixel, scaled vertically for the current DPI factor.
                var bottomLineHeight = ScaleUtils.ScaleVertical(1, FontFactory.CurrentScaleFactor.Height);
                var lookAndFeel = this.GetActiveLookAndFeel();
                // A strip of that height along the bottom of the client area, full width.
                var bounds = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Bottom - bottomLineHeight, this.ClientRectangle.Width, bottomLineHeight);
                var info = new SkinElementInfo(CommonSkins.GetSkin(lookAndFeel)[CommonSkins.SkinLabelLine], bounds);
                ObjectPainter.DrawObject(gCache, SkinElementPainter.Default, info);
            }
        }
    }
}
