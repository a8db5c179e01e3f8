/*
 * Unbound, Object-typed grid column whose visibility is gated by
 * KHToysPresenter.IsKsiegowoscKontowa. When that is false, Visible reads false, any assignment is
 * stored as false, and the user can neither show the column nor see it in the customization form.
 * Inside Visual Studio every column counts as visible, so it can be designed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using Priteno.Common.View.WinForms.Controls;
using Optima.Common.View.Common;
using Optima.Common.Logic;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpGridColumn = Optima.Common.View.WinForms.Controls.OpGridColumn;
namespace Priteno.Common.View.WinForms.Controls
{
    public class OpKhGridColumn : OpGridColumn
    {
        /// <summary>
        /// Created lazily on the first run-time read of IsVisible and reused after that.
        /// </summary>
        protected KHToysPresenter presener;
        protected bool isVisible;
        
        public OpKhGridColumn()
            : base()
        {
            this.presener = null;
            this.isVisible = false;
            this.UnboundType = UnboundColumnType.Object;
        }

        /// <summary>
        /// new hides GridColumn.Visible only for references typed as this class; code reaching the
        /// column through a base-type reference uses the base property and skips this gating.
        /// </summary>
        [DefaultValue(false)]
        public new bool Visible
        {
            get
            {
                // The getter has a side effect: every read re-applies AllowShowHide and
                // ShowInCustomizationForm.
                if (this.IsVisible)
                {
                    this.AllowCustomizeInRuntime(true);
                    return base.Visible;
                }
                else
                {
                    this.AllowCustomizeInRuntime(false);
                    return false;
                }
            }
            set
            {
                if(this.IsVisible)
                {
                    this.AllowCustomizeInRuntime(true);
                    base.Visible = value;
                }
                else
                {
                    this.AllowCustomizeInRuntime(false);
                    base.Visible = false;
                }
            }
        }

        public void AllowCustomizeInRuntime(bool AValue)
        {
            this.OptionsColumn.AllowShowHide = AValue;
            this.OptionsColumn.ShowInCustomizationForm = AValue;
        }

        public void SetAllowCustomizeInRuntime(bool allowShowHide, bool visible)
        {
            if (!allowShowHide)
                visible = false;

            // The options are set after Visible because the setter overwrites them from IsVisible;
            // assigning them last lets allowShowHide win.
            this.Visible = visible;
            this.OptionsColumn.AllowShowHide = allowShowHide;
            this.OptionsColumn.ShowInCustomizationForm = allowShowHide;
        }

        protected bool IsVisible
        {
            get
            {
                if(!this.TrueDesignMode)
                {
                    if(this.presener == null)
                        this.presener = new KHToysPresenter();

                    // Read from the presenter on every call; isVisible only keeps the last result.
                    this.isVisible = this.presener.IsKsiegowoscKontowa;
                    return this.isVisible;
                }
                else
                    return true;
            }
        }

        protected bool TrueDesignMode
        {
            get
            {
                // devenv is the Visual Studio process name, so this is true only when the code
                // runs inside the IDE.
                return System.Diagnostics.Process.GetCurrentProcess().ProcessName == "devenv";
            }
        }
    }    
}
