/*
 * Split-button view info that can make the button and its drop part look hot while a
 * shortcut-driven drop-down flag is set. Setting ShortCutDropDown changes the flag and invalidates
 * the view. CalcState and CalcDropState then pass the base state through CalcStateInternal, which
 * adds Hot when the flag is on.
 */
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.Utils.Drawing;

namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonSplitButtonItemViewInfo : RibbonSplitButtonItemViewInfo
    {
        private bool _shortcutDropDown;
        public OpRibbonSplitButtonItemViewInfo(BaseRibbonViewInfo info, IRibbonItem item)
            : base(info, item)
        {
            _shortcutDropDown = false;
        }
        protected override ObjectState CalcState()
        {
            return CalcStateInternal(base.CalcState());
        }
        protected override ObjectState CalcDropState()
        {
            return CalcStateInternal(base.CalcDropState());
        }

        /// <summary>
        /// ORs in Hot without clearing other bits, so a pressed state stays pressed and also hot;
        /// with the flag off, the base state is returned unchanged.
        /// </summary>
        private ObjectState CalcStateInternal(ObjectState state)
        {
            if (_shortcutDropDown)
            {
                state |= ObjectState.Hot;
            }
            return state;
        }

        protected internal bool ShortCutDropDown
        {
            get { return _shortcutDropDown; }
            set
            {
                // Setting the same value returns early, so no repaint is requested; a real change
                // calls Invalidate so the new state shows on the next paint.
                if (_shortcutDropDown == value)
                    return;

                _shortcutDropDown = value;
                Invalidate();
            }
        }

    }
}
