/*
 * Holds the custom caption buttons of a form, lays them out and paints them, and raises
 * CollectionChanged after every change. CalcSize gives the space the visible buttons need, and
 * CalcBounds places them from the right edge inward and returns the space left over. Draw and
 * GetButton both depend on the Bounds that CalcBounds set, so layout must run before painting or
 * hit-testing. Buttons that are hidden or do not fit keep empty Bounds, so they are neither drawn
 * nor hit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpFormCustomCaptionButton = Optima.Common.View.WinForms.Controls.OpFormCustomCaptionButton;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    public class OpFormCustomCaptionButtonCollection : CollectionBase, ICollection<OpFormCustomCaptionButton>
    {
        public const int ButtonInterval = 2;

        public event EventHandler CollectionChanged;

        public int Add(OpFormCustomCaptionButton button)
        {
            return List.Add(button);
        }

        public bool Contains(OpFormCustomCaptionButton item)
        {
            return List.Contains(item);
        }

        public void CopyTo(OpFormCustomCaptionButton[] array, int arrayIndex)
        {
            List.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Returns false without touching the list when the button is absent, so no change event
        /// fires in that case.
        /// </summary>
        public bool Remove(OpFormCustomCaptionButton item)
        {
            bool result = Contains(item);
            if (result) List.Remove(item);
            return result;
        }

        public bool IsReadOnly
        {
            get { return false; }
        }
        /// <summary>
        /// Walks from the last button to the first, so the last button ends up rightmost. For
        /// example, with bounds X=0, Width=100 and a 16-pixel button, the width first drops to 98,
        /// the button spans 82 to 98, and the width then drops to 80. The next button therefore
        /// ends at 78. Hidden buttons still use up one ButtonInterval.
        /// </summary>
        public Rectangle CalcBounds(Graphics g, ObjectPainter painter, Rectangle bounds, Rectangle desiredBounds)
        {
            Rectangle resultBounds = bounds;
            for (int i = Count - 1; i >= 0; i--)
            {
                resultBounds.Width -= ButtonInterval;
                OpFormCustomCaptionButton button = this[i];
                // Clearing Bounds first leaves hidden buttons with empty bounds, which Draw and
                // GetButton skip.
                button.Bounds = Rectangle.Empty;
                if (!button.Visible) continue;

                Size buttonSize = desiredBounds.Size;
                // The button is centred vertically; a 16-pixel button in a 20-pixel-high area sits
                // 2 pixels below the top.
                Rectangle buttonBounds = new Rectangle(resultBounds.Right - buttonSize.Width,
                    resultBounds.Y + (resultBounds.Height - buttonSize.Height) / 2, buttonSize.Width, buttonSize.Height);
                // Stops laying out when the button would cross the left edge and returns the space
                // that is still free.
                if (buttonBounds.X < bounds.X) return resultBounds;

                button.Bounds = buttonBounds;
                resultBounds.Width -= (ButtonInterval + buttonSize.Width);

            }
            return resultBounds;
        }
        /// <summary>
        /// Uses the same size as CalcSize, because the buttons cannot shrink.
        /// </summary>
        public Size CalcMinSize(Graphics g, ObjectPainter painter)
        {
            return CalcSize(g, painter);
        }

        /// <summary>
        /// Adds each visible button's minimum width plus one interval and keeps the largest height,
        /// so three 16x16 buttons give 54x16.
        /// </summary>
        public Size CalcSize(Graphics g, ObjectPainter painter)
        {
            Size size = Size.Empty;
            for (int i = 0; i < Count; i++)
            {
                OpFormCustomCaptionButton button = this[i];
                if (!button.Visible) continue;
                Size buttonSize = ObjectPainter.CalcObjectMinBounds(g, painter, button).Size;
                size.Height = Math.Max(buttonSize.Height, size.Height);
                size.Width += buttonSize.Width + ButtonInterval;
            }
            return size;
        }

        public void Draw(DevExpress.Utils.Drawing.GraphicsCache cache, DevExpress.Utils.Drawing.ObjectPainter painter, bool useClip)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Bounds.IsEmpty) continue;
                ObjectPainter.DrawObject(cache, painter, this[i]);
                if (useClip)
                {
                    // Excluding each drawn button from the clip keeps later caption painting from
                    // drawing over it.
                    cache.ClipInfo.ExcludeClip(this[i].Bounds);
                }
            }
        }

        public OpFormCustomCaptionButton GetButton(Point pt)
        {
            // Returns the first button in index order whose laid-out bounds contain the point, or
            // null if there is none.
            return this.FirstOrDefault(button => !button.Bounds.IsEmpty && button.Bounds.Contains(pt.X, pt.Y));
        }
        public OpFormCustomCaptionButton GetButton(MouseEventArgs e)
        {
            return GetButton(new Point(e.X, e.Y));
        }

        public new OpFormCustomCaptionButton this[int index]
        {
            // The as cast makes an element of any other type come back as null.
            get { return List[index] as OpFormCustomCaptionButton; }
        }

        /// <summary>
        /// Hides CollectionBase's non-generic enumerator; Cast throws if InnerList holds an element
        /// of another type.
        /// </summary>
        public new IEnumerator<OpFormCustomCaptionButton> GetEnumerator()
        {
            return InnerList.Cast<OpFormCustomCaptionButton>().GetEnumerator();
        }

        void ICollection<OpFormCustomCaptionButton>.Add(OpFormCustomCaptionButton item)
        {
            Add(item);
        }


        /// <summary>
        /// CollectionBase calls these hooks after each insert, clear, remove or replace made
        /// through List, so every change path raises CollectionChanged.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            RaiseCollectionChanged();
        }

        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            RaiseCollectionChanged();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            RaiseCollectionChanged();
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            RaiseCollectionChanged();
        }

        private void RaiseCollectionChanged()
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, EventArgs.Empty);
            }
        }
    }
}
