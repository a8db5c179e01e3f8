/*
 * Tracks forms through weak references to report forms that stay reachable after they were closed.
 * Add registers a form, Remove marks it closed, and each Release pass walks the closed forms still
 * alive. The first pass only marks such a form, and one still alive on a later pass is logged as a
 * warning. Forms that ViewManager reports as parent views are logged at info level and skipped.
 * SurvivingFormsWarning fires only when the MemoryLeakLogging setting is Full and a handler is
 * attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Optima.Common.Helpers;
using Optima.Common.Logic.Services;

using ISurvivingFormsTracker = SurvivingForms.ISurvivingFormsTracker;
namespace Optima.Common.View.WinForms.GCHelpers
{
	[LocalizableAttribute(false)]
	internal class FormLeakDetector : ISurvivingFormsTracker
	{
		private readonly List<TrackedForm> trackedForms;
		private readonly ILog logger;
		private readonly IMdiParentView mainForm;
		private readonly ViewManager viewManager;
		
		private static readonly StringHelper StringHelper = new StringHelper();
		/// <summary>
		/// Cached per process on the first read of IsFullLoggingOn and shared by all instances.
		/// </summary>
		private static bool? isFullLoggingOn;
		public event EventHandler<SurvivingFormsWarningEventArgs> SurvivingFormsWarning;

		public void AddSurvivingFormsWarning(EventHandler<SurvivingFormsWarningEventArgs> handler)
		{
			SurvivingFormsWarning += handler;
		}

		public void RemoveSurvivingFormsWarning(EventHandler<SurvivingFormsWarningEventArgs> handler)
		{
			SurvivingFormsWarning -= handler;
		}

		public FormLeakDetector(IMdiParentView a, ViewManager b)
		{
			trackedForms = new List<TrackedForm>();
			logger = LogManager.GetLogger(typeof(FormLeakDetector));
			mainForm = a;
			viewManager = b;
		}

		public void Add(Form a)
		{
			trackedForms.Add(new TrackedForm(a));
		}

		public void Remove(Form a)
		{
			// Forms never added are ignored; if the same form was added twice, only its first
			// entry is marked.
			TrackedForm fr = GetTrackedFormByForm(a);
			if(fr != null)
				fr.IsClosed = true;
		}

		public void Release(Form a)
		{
			// Entries whose form was already collected are dropped first, so the loop sees only
			// live forms.
			RemoveNotAlive();
			List<string> survivors = new List<string>();
			List<string> survivingLogs = new List<string>();
			foreach(var f in trackedForms)
			{
				// Open forms and the form being released are skipped.
				if(!f.IsClosed || !f.FormReference.IsAlive || f.FormReference.Target == a)
					continue;
				if(viewManager != null && viewManager.IsParentView(f.FormReference.Target as Form))
				{
					logger.InfoFormat("Okno pozostaje w pamięci jako rodzic otwartego okna:{0}{1}", Environment.NewLine, f);
					continue;
				}
				// A closed form seen alive for the first time is only marked. For example, a form
				// is closed and the next Release marks it; if it is still alive at the following
				// Release, it is reported.
				if(!f.IsDisposed)
				{
					f.IsDisposed = true;
					continue;
				}

				var log = f.ToString();
				logger.WarnFormat("Okno pozostaje w pamięci po zawołaniu Dispose:{0}{1}", Environment.NewLine, log);
				survivors.Add(f.FormName);
				survivingLogs.Add(log);
			}

			RaiseSurvivingFormsWarning(survivors, survivingLogs);
		}

		public bool HasSurvivingForms()
		{
			// Returns the cached MemoryLeakLogging check, not whether any survivor was found.
			return IsFullLoggingOn;
		}

		private bool IsFullLoggingOn
		{
			get
			{
				if(isFullLoggingOn == null)
					isFullLoggingOn = new AppSettingsHelper().GetValue("MemoryLeakLogging") == "Full";
				return isFullLoggingOn.Value;
			}
		}

		private void RaiseSurvivingFormsWarning(IEnumerable<string> formsNames, IEnumerable<string> formsLogs)
		{
			if(!IsFullLoggingOn || SurvivingFormsWarning == null)
				return;

			// Duplicate names, such as two instances of one form, count once when singular or
			// plural wording is chosen; names A and A give one name and the singular text.
			string[] names = formsNames.Distinct().ToArray();
			if(names.Length == 0)
				return;

			string pluralWindowsWord = names.Length == 1 ? "zostało okno" : "zostały okna";
			string pluralNamesWord = names.Length == 1 ? "Nazwa okna" : "Nazwy okien";
			string formsNamesText = StringHelper.JoinNonEmpty(", ", names);
			string title = "Możliwy wyciek pamięci! Wykonaj zrzut pamięci Optimy wg instrukcji:" + Environment.NewLine +
				"https://wiki.example/pages/viewpage.action?pageId=223566822" + Environment.NewLine +
				Environment.NewLine + "W pamięci " + pluralWindowsWord + ": " + formsNamesText + "." + Environment.NewLine +
				"Wpisz zgłoszenie do TFS o tytule \"[Okno zostaje w pamięci] " + pluralNamesWord + "\". Opisz w treści dokładnie, co robiłeś na ostatnich 20 oknach i dołącz kompletne logi programu oraz link do pliku ze zrzutem pamięci.";
			// Logs are not de-duplicated, so each surviving entry adds its own block.
			string logsText = StringHelper.JoinNonEmpty(Environment.NewLine + Environment.NewLine, formsLogs.ToArray());
			SurvivingFormsWarning(this, new SurvivingFormsWarningEventArgs(title, logsText));
		}

		private TrackedForm GetTrackedFormByForm(object form)
		{
			return trackedForms.FirstOrDefault(fr => fr.FormReference.Target == form);
		}

		private void RemoveNotAlive()
		{
			trackedForms.RemoveAll(fr => !fr.FormReference.IsAlive);
		}

		#region Private classes

		private class TrackedForm
		{
			private readonly WeakReference reference;
			private bool isClosed;
			private bool isDisposed;
			private readonly string formName;
			private readonly string logContent;

			/// <summary>
			/// Name and log text are captured now because the form is held only weakly afterwards.
			/// </summary>
			public TrackedForm(Form a)
			{
				formName = a.Name;
				logContent = GetLogContent(a);
				reference = new WeakReference(a);
			}

			public WeakReference FormReference
			{
				get { return reference; }
			}

			public bool IsClosed
			{
				get { return isClosed; }
				set { isClosed = value; }
			}

			public bool IsDisposed
			{
				get { return isDisposed; }
				set { isDisposed = value; }
			}

			public string FormName
			{
				get { return formName; }
			}

			private string LogContent
			{
				get { return logContent; }
			}

			public override string ToString()
			{
				return LogContent;
			}

			private static string GetLogContent(Form form)
			{
				if(form == null)
					return String.Empty;

				OpForm ofrm = form as OpForm;
				// OpForm instances add Guid, ViewId and CallerViewId lines after the type and name
				// lines.
				return ofrm == null
					? string.Format("Typ: {1}{0}Nazwa: {2}{0}", Environment.NewLine, form.GetType(), form.Name)
					: string.Format("Typ: {1}{0}Nazwa: {2}{0}GUID: {3}{0}ViewId: {4}{0}CallerViewId: {5}{0}", Environment.NewLine, ofrm.GetType(), ofrm.Name,
						ofrm.Guid, ofrm.ViewId, ofrm.CallerViewId);
			}
		}

		#endregion
	}
}
