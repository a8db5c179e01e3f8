/*
 * Renders a WinForms control into an image shown on a designer panel, optionally scaled.
 * CaptureControlScaled does the whole job in a fixed order. It detaches the children of a docking
 * ControlContainer and applies the requested Enabled state. It then sizes the panel, swaps the
 * control's base images for gray copies and draws the control to a bitmap. Finally it restores the
 * images, the Enabled state and the children in reverse order. The containerChildren list is the
 * only state shared between calls, so HandleContainer and ReHandleContainer must run as a pair
 * around each capture.
 */
using Optima.Common.View.WinForms.Common;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Designer.Panels;

namespace Optima.Common.View.WinForms.Settings.Customization
{
    public class ControlConversionHelper
    {
        /// <summary>
        /// Children taken out of a ControlContainer during one capture; ReHandleContainer empties
        /// it again at the end of every capture.
        /// </summary>
        private List<Control> containerChildren;
        
        /// <summary>
        /// Unscaled capture: a factor of 1 gives the panel the control's own size and uses the
        /// drawn bitmap without resizing.
        /// </summary>
        internal void CaptureControl(Control control, OpPanel panel, bool controlEnabled)
        {
            CaptureControlScaled(control, panel, controlEnabled, 1);
        }

        /// <summary>
        /// size is a scale factor, not pixels. The Enabled state, base images and container
        /// children are all put back before return. The temporary gray images and any unscaled
        /// bitmap that was resized are disposed, and the panel keeps the final image.
        /// </summary>
        internal void CaptureControlScaled(Control control,
                                            OpPanel panel,
                                            bool controlEnabled,
                                            float size)
        {
            #region Usuniecie pojemnika
            HandleContainer(control);
            #endregion

            // Tree lists and grids keep their current Enabled state when a disabled capture is
            // requested, so for them neither the switch nor the later restore happens.
            var ignoreEnabled = !controlEnabled && 
                                (control is Controls.TreeLists.OpTreeListBase ||
                                control is Controls.Infrastructure.OpGridBase);
            // Holds the control's original Enabled value so the final step can put it back.
            var needToRevertEnabled = false;

            Controls.IGlobalResourceImageWithBackGround gControl = null;
            Priteno.Common.View.WinForms.Controls.IGlobalResourcePictureCheckedUnchecked gPictureControl = null;

            Image gImage = null, gPictureChecked = null, gPictureUnchecked = null;
            Image nImage = null, nPictureChecked = null, nPictureUnchecked = null;

            // The cast truncates toward zero: with size 0.5, a 201x100 control gives a 100x50
            // panel.
            Size newControlSize = new Size((int)(control.Size.Width * size),
                                            (int)(control.Size.Height * size));

            if (!ignoreEnabled)
            {
                needToRevertEnabled = control.Enabled;
                control.Enabled = controlEnabled;
            }

            panel.Size = newControlSize;
            panel.Margin = control.Margin;

            // Enabled is read after the switch above, so this branch follows controlEnabled,
            // except for tree lists and grids, which keep their own state.
            if (control.Enabled)
            {
                // User controls mark the designer panel ready and drop its border; the cast
                // requires the panel to be a DesignerBoundOpPanel.
                if (control is OpUserControl)
                {
                    ((DesignerBoundOpPanel)panel).SetReady(true);
                    panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                }

                // A control managed by its parent filter panel locks the designer panel.
                if (control.Parent != null &&
                    control.Parent is Controls.OpFilterPanel &&
                    ((Controls.OpFilterPanel)control.Parent).IsManagedControl(control))
                {
                    ((DesignerBoundOpPanel)panel).SetLocked(true);
                }

                // OpImage controls are left alone. For other controls, base images exposed through
                // the two interfaces are replaced with gray copies so the drawn bitmap shows them
                // gray. The originals stay in the g* variables for restoring.
                if (!(control is Controls.OpImage))
                {
                    gControl = (control as Controls.IGlobalResourceImageWithBackGround);
                    if (gControl != null && gControl.ImageBase != null)
                    {
                        gImage = gControl.ImageBase;
                        nImage = gControl.ImageBase.CreateDisabledImage(Color.Gray);
                        gControl.ImageBase = nImage;
                    }

                    gPictureControl = (control as Priteno.Common.View.WinForms.Controls.IGlobalResourcePictureCheckedUnchecked);
                    if (gPictureControl != null)
                    {
                        gPictureChecked = gPictureControl.PictureCheckedBase;
                        if (gPictureChecked != null)
                        {
                            nPictureChecked = gPictureControl.PictureCheckedBase.CreateDisabledImage(Color.Gray);
                            gPictureControl.PictureCheckedBase = nPictureChecked;
                        }

                        gPictureUnchecked = gPictureControl.PictureUncheckedBase;
                        if (gPictureUnchecked != null)
                        {
                            nPictureUnchecked = gPictureControl.PictureUncheckedBase.CreateDisabledImage(Color.Gray);
                            gPictureControl.PictureUncheckedBase = nPictureUnchecked;
                        }
                    }
                }
            }
            else
            {
                panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            }

            // No bitmap is drawn for a zero-sized panel (for example size 0) or for the inner
            // container types and user controls; ContentImage is then left as it was.
            if (panel.Height > 0 &&
                panel.Width > 0 &&
                !(control is OpInnerFlowLayoutPanel) && 
                !(control is OpInnerPanel) && 
                !(control is OpUserControl) && 
                !(control is OpInnerTableLayoutPanel)
                )
            {
                // The bitmap is drawn at the control's unscaled size; scaling happens afterwards.
                System.Drawing.Bitmap tmpBitmap = new Bitmap((int)control.Width, (int)control.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                Rectangle drawRectangle = new Rectangle(new Point(0, 0), control.Size);
                control.DrawToBitmap(tmpBitmap, drawRectangle);

                // At factor 1 the drawn bitmap becomes the panel's image directly. Otherwise a
                // resized copy, built with the factor on both axes, is used and the original is
                // disposed at once.
                if (size == 1)
                {
                    panel.ContentImage = tmpBitmap;
                }
                else
                {
                    Image newImage = tmpBitmap.Resize(new SizeF(size, size));
                    tmpBitmap.Dispose();
                    panel.ContentImage = newImage;
                }
            }

            // Restoring is keyed on the saved originals, so only images that were actually swapped
            // are put back, and the gray copies are disposed once the control no longer holds
            // them.
            if (gImage != null)
            {
                gControl.ImageBase = gImage;
                nImage.DisposeIfNotNull();
            }

            if (gPictureControl != null)
            {
                gPictureControl.PictureCheckedBase = gPictureChecked;
                nPictureChecked.DisposeIfNotNull();

                gPictureControl.PictureUncheckedBase = gPictureUnchecked;
                nPictureUnchecked.DisposeIfNotNull();
            }

            // Restores the original Enabled value and repaints, so the control looks as it did
            // before the capture.
            if (!ignoreEnabled)
            {
                control.Enabled = needToRevertEnabled;
                control.Refresh();
            }

            #region Dodanie do pojemnika
            ReHandleContainer(control);
            #endregion
        }

        private void HandleContainer(Control control)
        {
            // w wypadku, gdy kontrolka jest kontenerem (ControlContainer), musimy tymczasowo usunac jej dzieci.
            // Zapamietane elementy zostana powrotnie wstawione w ReHandleContainer.

            if (control is DevExpress.XtraBars.Docking.ControlContainer)
            {
                // The children are copied out first; Controls.Clear only detaches them, so the
                // same instances can be added back later.
                foreach (Control ctrl in control.Controls)
                {
                    containerChildren.Add(ctrl);
                }

                control.Controls.Clear();
            }
        }

        /// <summary>
        /// Children are re-added in the order they were removed. The list is cleared even when the
        /// control is not a container, so no stale entries carry into the next capture.
        /// </summary>
        private void ReHandleContainer(Control control)
        {
            if (control is DevExpress.XtraBars.Docking.ControlContainer)
            {
                foreach (Control ctrl in containerChildren)
                {
                    control.Controls.Add(ctrl);
                }
            }

            containerChildren.Clear();
        }

        public ControlConversionHelper()
        {
            // Every capture reuses this one list.
            containerChildren = new List<Control>();
        }
    }
}
