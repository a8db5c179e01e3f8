/*
 * Month view that builds an OpInnerMonthView as its inner view and adjusts the appearance the base
 * creates. Outside design mode, the cell header, today header and selection captions use their own
 * font settings and align their text to the far side.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;

namespace Optima.Common.View.WinForms.Scheduler.Views
{
	public class OpMonthView : MonthView
	{
		public OpMonthView(SchedulerControl control) : base(control)
		{
			
		}

        protected override InnerSchedulerViewBase CreateInnerView()
        {
            return new OpInnerMonthView(this, new MonthViewProperties());
        }

        protected override BaseViewAppearance CreateAppearance()
        {
            // The cast relies on the base returning a MonthViewAppearance; any other type would
            // throw InvalidCastException here.
            MonthViewAppearance appearance = (MonthViewAppearance)base.CreateAppearance();
            // In design mode the base appearance is returned without these changes.
            if (!DesignModeCheck.DesignMode)
            {
                appearance.CellHeaderCaption.Options.UseFont = true;
                appearance.CellHeaderCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                appearance.TodayCellHeaderCaption.Options.UseFont = true;
                appearance.TodayCellHeaderCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                appearance.Selection.Options.UseFont = true;
                appearance.Selection.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            }

            return appearance;
        }

    }
}
