/*
 * Inner scheduler control that, after base initialization, replaces the private
 * optionsCustomization field with an object created by its owner.
 */
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Native;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Scheduler
{
	public class OpInnerScheduler : WinFormsInnerSchedulerControl
	{
		private readonly IOpInnerSchedulerControlOwner _owner;

		public OpInnerScheduler(IOpInnerSchedulerControlOwner owner)
			: base(owner)
		{
			_owner = owner;
		}

		public override void Initialize()
		{
			base.Initialize();
			// Unsubscribing before the reflection write and subscribing after it brackets the swap
			// of the options object.
			UnsubscribeOptionsCustomizationEvents();
			ReflectionHelper.SetField(typeof(InnerSchedulerControl), this, "optionsCustomization", _owner.CreateOptionsCustomization());
			SubscribeOptionsCustomizationEvents();
		}
	}
}
