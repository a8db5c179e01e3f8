/*
 * Tracker that does nothing: it never records forms and always reports no surviving forms. It only
 * stores handlers added to its event, which nothing here raises.
 */
using System;
using System.Windows.Forms;
using Optima.Common.View.WinForms.GCHelpers;

using ISurvivingFormsTracker = SurvivingForms.ISurvivingFormsTracker;
namespace Optima.Common.View.WinForms.GCHelpers
{
	internal class NullFormLeakDetector : ISurvivingFormsTracker
	{
		public bool HasSurvivingForms()
		{
			return false;
		}

		public void Add(Form a)
		{
		}

		public void Remove(Form a)
		{
		}

		public void Release(Form a)
		{
		}

		public event EventHandler<SurvivingFormsWarningEventArgs> SurvivingFormsWarning;

		public void AddSurvivingFormsWarning(EventHandler<SurvivingFormsWarningEventArgs> handler)
		{
			SurvivingFormsWarning += handler;
		}

		public void RemoveSurvivingFormsWarning(EventHandler<SurvivingFormsWarningEventArgs> handler)
		{
			SurvivingFormsWarning -= handler;
		}
	}
}
