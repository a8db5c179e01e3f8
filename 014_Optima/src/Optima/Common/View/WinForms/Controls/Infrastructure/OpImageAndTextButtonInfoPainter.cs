/*
 * Paints an OpImageAndTextButton's content, placing the glyph and caption according to the
 * button's ImageLocation. Each DrawContent call first maps ImageLocation to a vertical and a
 * horizontal alignment stored in fields. Centered locations, or args that are not editor-button
 * args, go to the base painter. For left or right locations it configures a reused Items2Panel
 * with scaled spacing and with the text alignment from the button's appearance. It then sizes the
 * glyph and caption, centers their block vertically at the client's left edge, draws the glyph,
 * and draws the caption with the hotkey prefix shown or hidden as the args say.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;

using OpImageAndTextButton = Priteno.Common.View.WinForms.Controls.OpImageAndTextButton;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{ 
    public class OpImageAndTextButtonInfoPainter : SkinEditorButtonPainter
    {
        /// <summary>
        /// Source of the layout settings read on each draw; the constructor rejects null.
        /// </summary>
        private readonly OpImageAndTextButton ownerButton;
        private readonly Items2Panel items2Panel;
        /// <summary>
        /// Set by PrepareLocation at the start of each DrawContent and read by PrepareItems2Panel
        /// in the same call.
        /// </summary>
        private ItemHorizontalAlignment contentHAlignment;
        private ItemVerticalAlignment contentVAlignment;

        public OpImageAndTextButtonInfoPainter(OpImageAndTextButton owner, ISkinProvider provider) : base(provider)
        {
            if (owner == null)
                throw new ArgumentNullException("owner");
            ownerButton = owner;
            // One layout helper is reused and reconfigured on each draw.
            items2Panel = new Items2Panel();
        }
        protected override void DrawContent(ObjectInfoArgs e)
        {
            var args = e as EditorButtonObjectInfoArgs;
            // Runs before the args check, so an unknown ImageLocation throws even when the base
            // painter would have drawn.
            PrepareLocation();
            if (args == null || contentHAlignment == ItemHorizontalAlignment.Center)
            {
                base.DrawContent(e);
                return;
            }

            PrepareItems2Panel();

            Size kindSize = CalcKindSize(args);
            Size captionSize = CalcCaptionSize(args);
            Size bestSize = items2Panel.CalcBestSize(kindSize, captionSize);
            Rectangle bounds = GetObjectClientRectangle(e);
            // Example: client top 10, height 40 and block height 16 give y = 10 + 12 = 22; x is
            // the client's left edge.
            Rectangle r = new Rectangle(bounds.Left, bounds.Top + (bounds.Height - bestSize.Height) / 2, bestSize.Width, bestSize.Height);
            Rectangle bounds1 = Rectangle.Empty;
            Rectangle bounds2 = Rectangle.Empty;
            // Fills bounds1 with the glyph rectangle and bounds2 with the caption rectangle.
            items2Panel.ArrangeItems(r, kindSize, captionSize, ref bounds1, ref bounds2);
            DrawKindImage(args, bounds1);
            
            StringFormat stringFormat = args.Appearance.GetStringFormat();
            // Saved and restored after the caption, so the hotkey setting does not outlast this
            // draw.
            HotkeyPrefix hotkeyPrefix = stringFormat.HotkeyPrefix;
            stringFormat.HotkeyPrefix = args.ShowHotKeyPrefix ? HotkeyPrefix.Show : HotkeyPrefix.Hide;

            Brush foreBrush = GetForeBrush(args);
            ButtonPainter.DrawCaption(args, args.Button.Caption, args.Appearance.Font, foreBrush, bounds2, stringFormat);

            stringFormat.HotkeyPrefix = hotkeyPrefix;
        }
        private void PrepareItems2Panel()
        {
            // Right puts the glyph on the right, and Left puts it on the left; Center never
            // reaches this point.
            items2Panel.Content1Location = contentHAlignment == ItemHorizontalAlignment.Right ? ItemLocation.Right : ItemLocation.Left;
            items2Panel.Content1VerticalAlignment = contentVAlignment;

            // Indent and padding are multiplied by the current scale factor from FontFactory.
            items2Panel.HorizontalIndent = GetScaledWidth(ownerButton.IndentBetweenImageAndText);
            items2Panel.HorizontalPadding = GetScaled(ownerButton.ImageAndTextPadding);
            items2Panel.Content2VerticalAlignment = GetContentVAlign(ownerButton.Appearance.TextOptions.VAlignment);
            items2Panel.Content2HorizontalAlignment = GetContentHAlign(ownerButton.Appearance.TextOptions.HAlignment);
        }
        private void PrepareLocation()
        {
            // Default is treated as MiddleLeft, and any unlisted value throws.
            switch (ownerButton.ImageLocation)
            {
                case ImageLocation.TopCenter:
                    {
                        contentVAlignment = ItemVerticalAlignment.Top;
                        contentHAlignment = ItemHorizontalAlignment.Center;
                        break;
                    }
                case ImageLocation.TopLeft:
                    {
                        contentVAlignment = ItemVerticalAlignment.Top;
                        contentHAlignment = ItemHorizontalAlignment.Left;
                        break;
                    }
                case ImageLocation.TopRight:
                    {
                        contentVAlignment = ItemVerticalAlignment.Top;
                        contentHAlignment = ItemHorizontalAlignment.Right;
                        break;
                    }
                case ImageLocation.MiddleCenter:
                    {
                        contentVAlignment = ItemVerticalAlignment.Middle;
                        contentHAlignment = ItemHorizontalAlignment.Center;
                        break;
                    }
                case ImageLocation.Default:
                case ImageLocation.MiddleLeft:
                    {
                        contentVAlignment = ItemVerticalAlignment.Middle;
                        contentHAlignment = ItemHorizontalAlignment.Left;
                        break;
                    }
                case ImageLocation.MiddleRight:
                    {
                        contentVAlignment = ItemVerticalAlignment.Middle;
                        contentHAlignment = ItemHorizontalAlignment.Right;
                        break;
                    }
                case ImageLocation.BottomCenter:
                    {
                        contentVAlignment = ItemVerticalAlignment.Bottom;
                        contentHAlignment = ItemHorizontalAlignment.Center;
                        break;
                    }
                case ImageLocation.BottomLeft:
                    {
                        contentVAlignment = ItemVerticalAlignment.Bottom;
                        contentHAlignment = ItemHorizontalAlignment.Left;
                        break;
                    }
                case ImageLocation.BottomRight:
                    {
                        contentVAlignment = ItemVerticalAlignment.Bottom;
                        contentHAlignment = ItemHorizontalAlignment.Right;
                        break;
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException();
                    }
            }
        }

        /// <summary>
        /// Maps the text's vertical alignment to the panel's, with Center becoming Middle; other
        /// values throw.
        /// </summary>
        private static ItemVerticalAlignment GetContentVAlign(VertAlignment vAlign)
        {
            switch (vAlign)
            {
                case VertAlignment.Default:
                    return ItemVerticalAlignment.Default;
                case VertAlignment.Top:
                    return ItemVerticalAlignment.Top;
                case VertAlignment.Center:
                    return ItemVerticalAlignment.Middle;
                case VertAlignment.Bottom:
                    return ItemVerticalAlignment.Bottom;
                default:
                    throw new ArgumentOutOfRangeException("vAlign");
            }
        }

        /// <summary>
        /// Near becomes Left and Far becomes Right; other values throw.
        /// </summary>
        private static ItemHorizontalAlignment GetContentHAlign(HorzAlignment hAlign)
        {
            switch (hAlign)
            {
                case HorzAlignment.Default:
                    return ItemHorizontalAlignment.Default;
                case HorzAlignment.Near:
                    return ItemHorizontalAlignment.Left;
                case HorzAlignment.Center:
                    return ItemHorizontalAlignment.Center;
                case HorzAlignment.Far:
                    return ItemHorizontalAlignment.Right;
                default:
                    throw new ArgumentOutOfRangeException("hAlign");
            }
        }

        /// <summary>
        /// Left and right use the width factor, top and bottom the height factor.
        /// </summary>
        private static Padding GetScaled(Padding marginsDip)
        {
            int left = GetScaledWidth(marginsDip.Left);
            int right = GetScaledWidth(marginsDip.Right);
            int top = GetScaled(marginsDip.Top);
            int bottom = GetScaled(marginsDip.Bottom);
            return new Padding(left, top, right, bottom);
        }

        private static int GetScaledWidth(int valueDip)
        {
            // The cast truncates: 5 at a factor of 1.5 gives 7.
            return (int)(valueDip * FontFactory.CurrentScaleFactor.Width);
        }

        private static int GetScaled(int valueDip)
        {
            var num = FontFactory.CurrentScaleFactor.Height;
            return (int)(valueDip*num);
        }
    }
}
