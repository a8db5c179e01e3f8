/*
 * Extends the date editor's view info with a custom spin button. The button at the item's
 * SpinButtonIndex gets OpDateSpinButtonObjectInfoArgs, which GetButtonPainter routes to a
 * dedicated painter wrapping the current editor button painter. Hit testing, lookup by id and
 * state calculation split the spin into its up and down halves. ButtonInfoById and CalcButtonState
 * both use -1000 for the up half and -1001 for the down half. Focus drawing, grid in-place layout
 * and best-fit width are adjusted through shared helpers.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpDateEditViewInfo : DateEditViewInfo
    {
        OpDateSpinButtonObjectPainter dateSpinButtonPainter;

        public OpDateEditViewInfo(RepositoryItem item)
            : base(item)
        {
            this.dateSpinButtonPainter = CreateDateSpinButtonObjectPainter();
        }

        protected virtual OpDateSpinButtonObjectPainter CreateDateSpinButtonObjectPainter()
        {
            return new OpDateSpinButtonObjectPainter(this.EditorButtonPainter);
        }

        protected override void UpdatePainters()
        {
            base.UpdatePainters();
            // Recreated after the base refresh, so it wraps the EditorButtonPainter that was just
            // chosen rather than the previous one.
            dateSpinButtonPainter = CreateDateSpinButtonObjectPainter();
        }

        public new OpDateEditRepositoryItem Item
        {
            get { return base.Item as OpDateEditRepositoryItem; }
        }

        protected override EditorButtonObjectInfoArgs CreateButtonInfo(EditorButton button, int index)
        {
            // Only the button whose index equals SpinButtonIndex is replaced. Without an
            // OpDateEditRepositoryItem, every button uses the base info.
            if (this.Item != null && this.Item.SpinButtonIndex == index)
            {
                return new OpDateSpinButtonObjectInfoArgs(this, button, this.PaintAppearance, this.Item.SpinStyle);
            }

            return base.CreateButtonInfo(button, index);
        }

        protected override Size CalcMinButtonBounds(EditorButtonObjectInfoArgs info)
        {
            Size res = base.CalcMinButtonBounds(info);

            // For a horizontal spin whose painter does not wrap WindowsXPEditorButtonPainter, the
            // minimum height is doubled; for example, 10 px becomes 20 px. Every other button
            // keeps the base size.
            if (info is OpDateSpinButtonObjectInfoArgs && Item != null && Item.SpinStyle ==
SpinStyles.Horizontal && dateSpinButtonPainter != null && !(dateSpinButtonPainter.ButtonPainter is WindowsXPEditorButtonPainter))
            {
                res.Height *= 2;
            }

            return res;
        }

        public override ObjectPainter GetButtonPainter(EditorButtonObjectInfoArgs e)
        {
            if (e is OpDateSpinButtonObjectInfoArgs)
            {
                return DateSpinButtonPainter;
            }

            return base.GetButtonPainter(e);
        }

        public override EditorButtonObjectInfoArgs ButtonInfoById(int buttonId)
        {
            var res = base.ButtonInfoById(buttonId);

            if (res != null)
            {
                return res;
            }

            // When the base lookup fails, the first spin found among the right buttons, or else
            // among the left ones, supplies the two halves for the pseudo ids. Any other id, or no
            // spin at all, returns null.
            var spinButtons = FindSpinButtons(this.RightButtons);
            
            if (spinButtons == null)
            {
                spinButtons = FindSpinButtons(this.LeftButtons);
            }

            if (spinButtons != null)
            {
                if (buttonId == -1000)
                {
                    return spinButtons.UpButtonInfo;
                }

                if (buttonId == -1001)
                {
                    return spinButtons.DownButtonInfo;
                }
            }

            return null;
        }

        public override EditorButtonObjectInfoArgs ButtonInfoByPoint(Point p)
        {
            var res = base.ButtonInfoByPoint(p);

            if (!(res is SpinButtonObjectInfoArgs))
            {
                return res;
            }

            // Any point inside the spin but outside the down half's bounds is treated as the up
            // half.
            var result = res as SpinButtonObjectInfoArgs;

            if (result.DownButtonInfo.Bounds.Contains(p))
            {
                return result.DownButtonInfo;
            }

            return result.UpButtonInfo;
        }

        protected override bool IsAutoHotSingleButton
        {
            get { return false; }
        }

        protected override bool CalcButtonState(EditorButtonObjectInfoArgs info, int index)
        {
            // Non-spin buttons use the base logic. For a spin, the halves' old states are kept so
            // the method can report a change, and both new states start at Normal, so a half that
            // is neither pressed nor hot falls back to Normal.
            var currentSpin = info as SpinButtonObjectInfoArgs;

            if (currentSpin == null)
            {
                return base.CalcButtonState(info, index);
            }

            ObjectState upShiftedState = currentSpin.UpButtonInfo.State;
            ObjectState downShiftedState = currentSpin.DownButtonInfo.State;
            ObjectState upState = ObjectState.Normal;
            ObjectState downState = ObjectState.Normal;

            EditorButtonObjectInfoArgs hotSpin;

            // A failed enabled test or a disabled editor disables the spin and both of its halves,
            // and the hot and pressed logic below is skipped.
            if (!Item.enabledButtonTest(currentSpin.Button) || this.State == ObjectState.Disabled)
            {
                currentSpin.DownButtonInfo.State = currentSpin.State = ObjectState.Disabled;
                currentSpin.UpButtonInfo.State = ObjectState.Disabled;

                return upShiftedState != currentSpin.UpButtonInfo.State || downShiftedState != currentSpin.DownButtonInfo.State;
            }

            hotSpin = HotInfo.HitObject as EditorButtonObjectInfoArgs;

            // While a button is pressed, hot alone is never set on either half. Only the pressed
            // half changes, and it gains Hot too when the pointer is still over it, giving Pressed
            // | Hot.
            if (PressedInfo.HitTest == EditHitTest.Button)
            {
                EditorButtonObjectInfoArgs pressedSpin = PressedInfo.HitObject as EditorButtonObjectInfoArgs;
                EditorButtonObjectInfoArgs pressedButton = null;

                if (IsSelfInfo(pressedSpin, currentSpin.UpButtonInfo))
                {
                    pressedButton = currentSpin.UpButtonInfo;
                }

                // Checked after the up half, so if both halves' buttons share a Kind, the down
                // half is taken.
                if (IsSelfInfo(pressedSpin, currentSpin.DownButtonInfo))
                {
                    pressedButton = currentSpin.DownButtonInfo;
                }

                if (pressedButton != null)
                {
                    ObjectState state = ObjectState.Pressed;

                    if (IsSelfInfo(pressedButton, hotSpin))
                    {
                        state |= ObjectState.Hot;
                    }

                    if (pressedButton == currentSpin.DownButtonInfo)
                    {
                        downState = state;
                    }
                    else
                    {
                        upState = state;
                    }
                }
            }
            else if (IsSelfInfo(hotSpin, currentSpin.UpButtonInfo))
            {
                upState = ObjectState.Hot;
            }
            else if (IsSelfInfo(hotSpin, currentSpin.DownButtonInfo))
            {
                downState = ObjectState.Hot;
            }

            // Listeners are notified before the new states are written, using the same ids that
            // ButtonInfoById accepts.
            if (upShiftedState != upState)
            {
                OnBeforeButtonStateChanged(currentSpin.UpButtonInfo, upState, -1000);
            }

            if (downShiftedState != downState)
            {
                OnBeforeButtonStateChanged(currentSpin.DownButtonInfo, downState, -1001);
            }

            currentSpin.UpButtonInfo.State = upState;
            currentSpin.DownButtonInfo.State = downState;

            return upShiftedState != currentSpin.UpButtonInfo.State || downShiftedState != currentSpin.DownButtonInfo.State;
        }

        /// <summary>
        /// Compares only Button.Kind, so distinct infos whose buttons share a Kind count as the
        /// same; a null on either side is never a match.
        /// </summary>
        bool IsSelfInfo(EditorButtonObjectInfoArgs a, EditorButtonObjectInfoArgs b)
        {
            return a != null && b != null && a.Button.Kind == b.Button.Kind;
        }

        SpinButtonObjectInfoArgs FindSpinButtons(EditorButtonObjectCollection buttons)
        {
            SpinButtonObjectInfoArgs res = null;

            foreach (EditorButtonObjectInfoArgs info in buttons)
            {
                res = info as SpinButtonObjectInfoArgs;
                if (res != null)
                {
                    return res;
                }
            }

            return null;
        }

        protected OpDateSpinButtonObjectPainter DateSpinButtonPainter
        {
            get
            {
                return this.dateSpinButtonPainter;
            }
        }

        public override bool DrawFocusRect
        {
            get
            {
                return PainterHelper.DrawFocusRect(this);
            }
        }

        protected override void UpdateFromEditor()
        {
            base.UpdateFromEditor();
            PainterHelper.UpdateFocusFromEditor(this);
        }

        protected override void UpdateContentRectByFocusRect()
        {
            // When the editor is in-place in a grid, the content rectangle is not adjusted for the
            // focus rectangle.
            if (this.OwnerEdit != null && this.InplaceType == DevExpress.XtraEditors.Controls.InplaceType.Grid)
                return;

            base.UpdateContentRectByFocusRect();
        }

        public override Size CalcBestFit(System.Drawing.Graphics g)
        {
            var width = base.CalcBestFit(g);
            // The base width and the Owner are passed to RepositoryItemBestFitCorrector, and its
            // result is what gets returned.
            width = RepositoryItemBestFitCorrector.CorrectBestFit(width, this.Owner);
            return width;
        }
    }
}
