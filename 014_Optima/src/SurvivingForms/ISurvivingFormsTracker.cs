/*
 * Tracks forms through add, remove and release, reports whether any remain, and registers warning
 * handlers through a method pair.
 */
using System;
using System.Windows.Forms;
using Optima.Common.View.WinForms.GCHelpers;

namespace SurvivingForms;

internal interface ISurvivingFormsTracker
{
	bool HasSurvivingForms();

	void Add(Form pForm);

	void Remove(Form pForm);

	void Release(Form pForm);

	void AddSurvivingFormsWarning(EventHandler<SurvivingFormsWarningEventArgs> pHandler);

	void RemoveSurvivingFormsWarning(EventHandler<SurvivingFormsWarningEventArgs> pHandler);
}
