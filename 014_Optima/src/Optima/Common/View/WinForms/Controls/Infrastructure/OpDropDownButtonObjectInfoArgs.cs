/*
 * Paint information for a drop-down button that keeps its own two child button infos, a glyph part
 * and a combo arrow, and returns them from BaseButtonInfo and ArrowButtonInfo. The constructor
 * that takes a cache builds both children with copies of the button's appearance and links each
 * back to this object as parent. The shorter constructor builds neither child, so for such objects
 * the child properties return null and Assign or Compare would fail on them. CreateInstance always
 * uses the full constructor.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using Optima.Common.Helpers;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils;
using DevExpress.Utils.Paint;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    public class OpDropDownButtonObjectInfoArgs : DevExpress.XtraEditors.ViewInfo.DropDownButtonObjectInfoArgs
    {
        /// <summary>
        /// View info kept so CreateInstance can build a matching copy. It is set by the full
        /// constructor and by Assign.
        /// </summary>
        private DevExpress.XtraEditors.ViewInfo.DropDownButtonViewInfo dropDownViewInfo; 
        private DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs baseButtonInfo;
        private DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs arrowButtonInfo;

        public OpDropDownButtonObjectInfoArgs(DevExpress.XtraEditors.ViewInfo.DropDownButtonViewInfo viewInfo, DevExpress.XtraEditors.Controls.EditorButton button, DevExpress.Utils.AppearanceObject style) : base(viewInfo, button, style)
        {
        }

        public OpDropDownButtonObjectInfoArgs(DevExpress.Utils.Drawing.GraphicsCache cache, DevExpress.XtraEditors.ViewInfo.DropDownButtonViewInfo viewInfo, DevExpress.XtraEditors.Controls.EditorButton button, DevExpress.Utils.AppearanceObject backStyle) : base(cache, viewInfo, button, backStyle)
        {
            this.dropDownViewInfo = viewInfo;
            base.SetAppearance(button.Appearance);
            // The main part uses a glyph button and the arrow part a combo button. Each is a new
            // EditorButton with its own appearance object.
            EditorButton button2 = new EditorButton(ButtonPredefines.Glyph);
            EditorButton button3 = new EditorButton(ButtonPredefines.Combo);
            // Assign copies the appearance values, so both children start looking like the button
            // without sharing its appearance object.
            button3.Appearance.Assign(button.Appearance);
            button2.Appearance.Assign(button.Appearance);
            this.baseButtonInfo = new DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs(button2, backStyle);
            this.arrowButtonInfo = new DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs(button3, backStyle);
            // The three locals are only aliases. The net effect is that both children name this
            // object as their parent button info.
            DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs args = this.baseButtonInfo;
            DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs args2 = this.arrowButtonInfo;
            DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs args3 = this;
            args2.ParentButtonInfo = this;
            args.ParentButtonInfo = args3;
        }

        /// <summary>
        /// Precondition: this instance must have its children, that is, it must come from the full
        /// constructor, because their state is copied into the existing objects.
        /// </summary>
        public override void Assign(DevExpress.Utils.Drawing.ObjectInfoArgs info)
        {
            base.Assign(info);
            DevExpress.XtraEditors.ViewInfo.DropDownButtonObjectInfoArgs args = info as DevExpress.XtraEditors.ViewInfo.DropDownButtonObjectInfoArgs;
            if (args != null)
            {
                this.baseButtonInfo.Assign(args.BaseButtonInfo);
                this.arrowButtonInfo.Assign(args.ArrowButtonInfo);
                this.dropDownViewInfo = args.ViewInfo;
            }
        }

        public override DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs ArrowButtonInfo
        {
            get
            {
                return this.arrowButtonInfo;
            }
        }

        public override DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs BaseButtonInfo
        {
            get
            {
                return this.baseButtonInfo;
            }
        }

        public override DevExpress.Utils.Paint.XPaint Paint
        {
            get
            {
                // With no graphics cache assigned, this returns null instead of the base painter,
                // so callers must allow for null.
                if (base.Cache == null)
                {
                    return null;
                }
                return base.Paint;
            }
        }

        /// <summary>
        /// Equal only if the base state matches, the other object is also an
        /// OpDropDownButtonObjectInfoArgs, and both pairs of children compare equal. A plain
        /// DropDownButtonObjectInfoArgs therefore never compares equal.
        /// </summary>
        public override bool Compare(DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs info)
        {
            if(!base.Compare(info))
            {
                return false;
            }
            OpDropDownButtonObjectInfoArgs args = info as OpDropDownButtonObjectInfoArgs;
            if (args == null)
            {
                return false;
            }
            return this.BaseButtonInfo.Compare(args.BaseButtonInfo) && this.ArrowButtonInfo.Compare(args.ArrowButtonInfo);
        }

        protected override DevExpress.XtraEditors.Drawing.EditorButtonObjectInfoArgs CreateInstance()
        {
            // Passes a null back style, so the copy's children are built with no back style.
            return new OpDropDownButtonObjectInfoArgs(base.Cache, this.dropDownViewInfo, base.Button, null);
        }

        public override DevExpress.Utils.Drawing.GraphicsCache Cache
        {
            get
            {
                return base.Cache;
            }
            set
            {
                base.Cache = value;
            }
        }
    }
}
