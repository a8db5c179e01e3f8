/*
 * Shows DevExpress HTML popup alerts stacked above the bottom-right corner of the main form's MDI
 * panel, with an icon and CSS colour chosen from the alert's severity. Each request goes through
 * CreateAlert, which fills the shared template and styles, and then ShowAlertInAlertControl, which
 * runs on the main thread and either shows the alert or queues its parameters. Alerts are held
 * back while the main form is minimized or the pause counter is above zero. OnResize turns
 * minimizing and restoring into PauseAlerts and UnpauseAlerts. Pausing hides the visible popups
 * and remembers them; unpausing shows them again and then replays the queued requests.
 */
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using log4net;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.View.Alerts;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Helpers;
using Optima.Common.View.WinForms.Properties;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections;

namespace Optima.Common.View.WinForms.Alerts
{
	public class AlertManager : IAlertManager, IDisposable
	{
		/// <summary>
		/// Data bound to one popup: the AlertParameters values plus the severity icon, read back
		/// from the popup's DataContext when it is clicked.
		/// </summary>
		class AlertDataContext
		{
			public AlertSeverity Severity { get; set; }
			public string Caption { get; set; }
			public string Text { get; set; }
			public object AdditionalInformation { get; set; }
			public SvgImage SvgImage { get; set; }
			public HtmlAlertClickEventHandler ClickEventHandler { get; set; }

			public AlertDataContext(AlertSeverity severity, string caption, string text)
			{
				Severity = severity;
				Caption = caption;
				Text = text;
			}

			/// <summary>
			/// SvgImage is left null here; ShowAlertInAlertControl sets it from severityImages
			/// before showing.
			/// </summary>
			public static AlertDataContext FromAlertParameters(AlertParameters alertParameters)
			{
				return new AlertDataContext(alertParameters.Severity, alertParameters.Caption, alertParameters.Text)
				{
					AdditionalInformation = alertParameters.AdditionalInformation,
					ClickEventHandler = alertParameters.ClickEventHandler
				};
			}

			public HtmlAlertClickEventArgs ToHtmlAlertClickEventArgs()
			{
				return new HtmlAlertClickEventArgs(this.Severity, this.Caption, this.Text, this.AdditionalInformation);
			}
		}

		/// <summary>
		/// Width in pixels, written into the styles by PrepareAlertTemplate and passed to
		/// CalcBestSize when positioning a popup.
		/// </summary>
		public const int HtmlPopupWidth = 350;

		private static readonly ILog log = LogManager.GetLogger(typeof(AlertManager));
		private static readonly object pauseLock = new object();

		private readonly Form mainView;
		private readonly MdiContainerHelper mdiContainerHelper;
		private readonly OptimaContext optimaContext;
		private readonly SvgImageCollection htmlImages = new SvgImageCollection();
		private readonly IDictionary<AlertSeverity, SvgImage> severityImages = new Dictionary<AlertSeverity, SvgImage>();
		/// <summary>
		/// Popups hidden by DoPauseAlerts, kept so that DoUnpauseAlerts can show them again.
		/// </summary>
		private readonly IList<AlertHtmlPopup> pausedAlerts = new List<AlertHtmlPopup>();
		/// <summary>
		/// Alerts requested while alerts were not allowed, grouped by the control they target and
		/// replayed by DoUnpauseAlerts.
		/// </summary>
		private readonly IDictionary<AlertControl, ICollection<AlertParameters>> pausedAlertParameters = new ConcurrentDictionary<AlertControl, ICollection<AlertParameters>>();
		private OpAlertControl alertControl;
		/// <summary>
		/// Last seen window state, so that OnResize reacts only to a change into or out of
		/// Minimized.
		/// </summary>
		private FormWindowState previousWindowState;
		/// <summary>
		/// Nesting depth of PauseAlerts calls; alerts stay held back until it is back to zero.
		/// </summary>
		private int pauseCounter = 0;

		public AlertManager(Form mainView, OptimaContext optimaContext)
		{
			this.mainView = mainView;
			this.optimaContext = optimaContext;
			this.mdiContainerHelper = new MdiContainerHelper(mainView);

			mainView.Resize += OnResize;

			SetupImages();
			alertControl = PrepareAlertControl();
		}

		/// <summary>
		/// Sets the field as well as returning the control, so the constructor's assignment stores
		/// the same instance.
		/// </summary>
		private OpAlertControl PrepareAlertControl()
		{
			alertControl = new OpAlertControl();
			alertControl.HtmlImages = htmlImages;

			alertControl.AutoHeight = true;
			alertControl.AllowHtmlText = true;
			// 24 * 60 * 60 * 1000 = 86,400,000 ms, which is one day.
			alertControl.AutoFormDelay = 24 * 60 * 60 * 1000; // Alert will not be closed automatically
			alertControl.FormDisplaySpeed = AlertFormDisplaySpeed.Immediate;

			alertControl.HtmlElementMouseClick += OnHtmlElementMouseClick;
			alertControl.BeforeFormShow += OnBeforeFormShow;

			return alertControl;
		}

		/// <summary>
		/// Each icon is registered twice: by name in htmlImages for the HTML template, and by
		/// severity for the per-alert image and colour lookup.
		/// </summary>
		private void SetupImages()
		{
			SvgImage alertSuccessIcon = Optima.Common.View.WinForms.Properties.Resources.alert_success.ToSvgImage();
			SvgImage alertWarningIcon = Optima.Common.View.WinForms.Properties.Resources.alert_warning.ToSvgImage();
			SvgImage alertErrorIcon = Optima.Common.View.WinForms.Properties.Resources.alert_warning.ToSvgImage();
			SvgImage alertInfoIcon = Optima.Common.View.WinForms.Properties.Resources.alert_info.ToSvgImage();
			SvgImage messageCloseIcon = Optima.Common.View.WinForms.Properties.Resources.alert_message_close.ToSvgImage();

			htmlImages.Add("alert_success", alertSuccessIcon);
			htmlImages.Add("alert_warning", alertWarningIcon);
			htmlImages.Add("alert_error", alertErrorIcon);
			htmlImages.Add("alert_info", alertInfoIcon);
			htmlImages.Add("message_close", messageCloseIcon);

			severityImages.Add(AlertSeverity.Success, alertSuccessIcon);
			severityImages.Add(AlertSeverity.Warning, alertWarningIcon);
			severityImages.Add(AlertSeverity.Error, alertErrorIcon);
			severityImages.Add(AlertSeverity.Info, alertInfoIcon);
		}

		public void ShowAlert(AlertSeverity severity, string caption, string description, HtmlAlertClickEventHandler onAlertClick = null)
		{
			AlertParameters alertParameters = new AlertParameters(severity, caption, description)
			{
				ClickEventHandler = onAlertClick
			};
			ShowAlert(alertParameters);
		}

		public void ShowAlert(AlertParameters alertParameters)
		{
			CreateAlert(alertParameters);
		}

		private void ShowAlertInAlertControl(AlertControl alertControl, AlertParameters alertParameters)
		{
			this.InvokeOnMainThread(() =>
			{
				// While alerts are not allowed, the parameters are queued instead of shown, so
				// requests made while minimized or paused are kept for later.
				if (this.AreAlertsCurrentlyAllowed())
				{
					AlertDataContext dataContext = AlertDataContext.FromAlertParameters(alertParameters);
					// The dictionary indexer throws KeyNotFoundException for a severity that has
					// no registered image.
					dataContext.SvgImage = severityImages[alertParameters.Severity];

					alertControl.Show(dataContext, mainView);
				}
				else
				{
					if (!this.pausedAlertParameters.ContainsKey(alertControl))
					{
						this.pausedAlertParameters[alertControl] = new List<AlertParameters>();
					}
					this.pausedAlertParameters[alertControl].Add(alertParameters);
				}
			});
		}

		private void CreateAlert(AlertParameters alertParameters)
		{
			// Template and styles live on the single shared control, so they are rewritten before
			// every alert to carry that alert's severity colour.
			alertControl.HtmlTemplate.Template = AlertViewResources.AlertHtml;
			alertControl.HtmlTemplate.Styles = PrepareAlertTemplate(PrepareAlertStyles(AlertViewResources.AlertCss, alertParameters));

			ShowAlertInAlertControl(alertControl, alertParameters);
		}

		private string PrepareAlertStyles(string alertCss, AlertParameters alertParameters)
		{
			// Every "@Black" in the CSS becomes "@" plus the class name; if no class name is
			// found, the CSS is returned unchanged.
			string colorClassName = GetColorClassNameForAlertSeverity(alertParameters);
			if (!string.IsNullOrEmpty(colorClassName))
			{
				alertCss = alertCss.Replace("@Black", "@" + colorClassName);
			}
			return alertCss;
		}

		private string GetColorClassNameForAlertSeverity(AlertParameters alertParameters)
		{
			SvgImage svgImage = severityImages[alertParameters.Severity];
			return GetColorClassNameForSvgElement(svgImage.Root);
		}

		/// <summary>
		/// Depth-first search that checks an element before its children in order and returns the
		/// StyleName of the first element with a non-empty Fill, or null if none has one.
		/// </summary>
		private string GetColorClassNameForSvgElement(SvgElement svgElement)
		{
			return !string.IsNullOrEmpty(svgElement.Fill) ? svgElement.StyleName : svgElement.Elements.Select(GetColorClassNameForSvgElement).FirstOrDefault(color => color != null);
		}

		private string PrepareAlertTemplate(string alertHtmlTemplate)
		{
			// CreateAlert passes the styles string here, so for example "%%POPUP_WIDTH%%" in the
			// CSS becomes "350".
			alertHtmlTemplate = alertHtmlTemplate.Replace("%%POPUP_WIDTH%%", HtmlPopupWidth.ToString());
			return alertHtmlTemplate;
		}

		private void OnHtmlElementMouseClick(object sender, AlertHtmlElementMouseEventArgs e)
		{
			// An element counts as the close button when its closest ancestor with a non-empty id
			// has the id "closeButton"; any other element counts as content.
			if (IsCloseButton(e.Element))
			{
				e.HtmlPopup.Close();
			}
			else if (IsContentButton(e.Element))
			{
				AlertDataContext dataContext = (AlertDataContext)e.HtmlPopup.DataContext;
				// Handler exceptions are logged and not rethrown, so the popup is still closed
				// afterwards.
				try
				{
					dataContext.ClickEventHandler?.Invoke(e.HtmlPopup, dataContext.ToHtmlAlertClickEventArgs());
				}
				catch (Exception ex)
				{
					log.Error(ex);
				}
				e.HtmlPopup.Close();
			}
		}

		private bool IsCloseButton(DevExpress.Utils.Html.DxHtmlElement element)
		{
			return element.GetClosestAncestorNonEmptyId() == "closeButton";
		}

		private bool IsContentButton(DevExpress.Utils.Html.DxHtmlElement element)
		{
			return !IsCloseButton(element);
		}

		public int GetCurrentAlertsHeight()
		{
			return GetAlertHeight(alertControl);
		}

		private int GetAlertHeight(AlertControl alertControl)
		{
			int height = alertControl.AlertFormList.Sum(alertForm => alertForm.Height);
			// The HTML popup height is read from the non-public AlertWindow property through
			// ReflectionHelper.
			int popupHeight = alertControl.HtmlPopupList.Sum(htmlPopup => ((AlertHtmlPopup.AlertHtmlContentWindow)ReflectionHelper.GetProperty(htmlPopup, "AlertWindow")).Height);

			int alertsHeight = height + popupHeight + 5; // Bottom margin

			return alertsHeight;
		}

		/// <summary>
		/// Places the new alert above the ones already shown. Example: a 1000x800 panel, a best
		/// size of 350x120 and 200 px of existing alerts give x = 1000 - 15 - 350 = 635 and y = 800
		/// - 20 - 120 - 200 = 460, which are then converted to screen coordinates.
		/// </summary>
		private void OnBeforeFormShow(object sender, AlertFormEventArgs e)
		{
			AlertControl alertControl = e.AlertForm != null ? e.AlertForm.AlertControl : e.HtmlPopup.AlertControl;

			int alertServiceHeight = GetAlertHeight(alertControl);

			int width;
			int height;

			if (e.AlertForm != null)
			{
				width = e.AlertForm.Width;
				height = e.AlertForm.Height;
			}
			else
			{
				System.Drawing.Size bestSize = e.HtmlPopup.CalcBestSize(this.mainView, HtmlPopupWidth);
				width = bestSize.Width;
				height = bestSize.Height;
			}

			int x = mdiContainerHelper.MdiPanel.Width - /* Right margin */ 15 - width;
			int y = mdiContainerHelper.MdiPanel.Height - /* Bottom margin */ 20 - height - alertServiceHeight;

			e.Location = mdiContainerHelper.MdiPanel.PointToScreen(new Point(x, y));
		}

		/// <summary>
		/// Each call must be matched by an UnpauseAlerts call. Current alerts are hidden again even
		/// if alerts were already paused.
		/// </summary>
		public void PauseAlerts()
		{
			lock (pauseLock)
			{
				this.pauseCounter++;
				this.DoPauseAlerts();
			}
		}

		public void UnpauseAlerts()
		{
			lock (pauseLock)
			{
				// Clamping at zero keeps surplus unpause calls from driving the counter negative,
				// which would leave it non-zero and block all alerts.
				this.pauseCounter = Math.Max(0, this.pauseCounter - 1);
				if (this.AreAlertsCurrentlyAllowed())
				{
					this.DoUnpauseAlerts();
				}
			}
		}

		private void OnResize(object sender, EventArgs eventArgs)
		{
			// Only transitions count, so repeated Resize events while the form stays minimized do
			// not raise the counter more than once.
			if (mainView.WindowState == FormWindowState.Minimized && previousWindowState != FormWindowState.Minimized)
			{
				PauseAlerts();
			}
			else if (mainView.WindowState != FormWindowState.Minimized && previousWindowState == FormWindowState.Minimized)
			{
				UnpauseAlerts();
			}

			previousWindowState = mainView.WindowState;
		}

		private void DoPauseAlerts()
		{
			// Classic alert forms are only made invisible and stay in AlertFormList; HTML popups
			// are hidden and moved into pausedAlerts.
			alertControl.AlertFormList.ForEach(alert => alert.Visible = false);
			alertControl.HtmlPopupList.ForEach(alert =>
			{
				this.pausedAlerts.Add(alert);
				alert.Hide();
			});
		}

		private void DoUnpauseAlerts()
		{
			if (! this.AreAlertsCurrentlyAllowed()) return;

			alertControl.AlertFormList.ForEach(alert => alert.Visible = true);
			this.pausedAlerts.ForEach(alert => alert.ShowForm(this.mainView, Point.Empty));
			this.pausedAlerts.Clear();

			// Alerts are allowed at this point, so each replayed request is shown and not queued
			// again into the dictionary being read. The dictionary is cleared only after the loop.
			foreach (AlertControl alertControl in this.pausedAlertParameters.Keys)
			{
				foreach (AlertParameters alertParameters in this.pausedAlertParameters[alertControl])
				{
					ShowAlertInAlertControl(alertControl, alertParameters);
				}
			}
			this.pausedAlertParameters.Clear();
		}

		private bool AreAlertsCurrentlyAllowed()
		{
			return this.mainView.WindowState != FormWindowState.Minimized && this.pauseCounter == 0;
		}

		/// <summary>
		/// Also discards queued requests and resets the pause counter, so any outstanding pauses no
		/// longer hold alerts back.
		/// </summary>
		public void CloseAllAlerts()
		{
			alertControl.AlertFormList.ForEach(alert => alert.Close());
			alertControl.HtmlPopupList.ForEach(alert => alert.Close());
			this.pausedAlertParameters.Clear();
			this.pausedAlerts.Clear();
			this.pauseCounter = 0;
		}

		/// <summary>
		/// Invoke runs the action synchronously, so a caller on another thread waits until the UI
		/// thread has shown or queued the alert.
		/// </summary>
		private void InvokeOnMainThread(Action action)
		{
			if (optimaContext.MainThreadInvoker.InvokeRequired)
			{
				optimaContext.MainThreadInvoker.Invoke(action);
			}
			else
			{
				action();
			}
		}

		public void Dispose()
		{
			htmlImages?.Dispose();
			alertControl?.Dispose();
			((IDisposable)mdiContainerHelper)?.Dispose(); // MdiContainerHelper implements Dispose explicitly
		}
	}
}
