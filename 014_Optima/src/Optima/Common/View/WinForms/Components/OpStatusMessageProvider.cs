/*
 * Attaches a status-message string to each control, stored under the control's inner control when
 * it is a host, and hooks Enter and Leave at runtime so the focused control is tracked. It raises
 * StatusMessageChanged whenever the current message may have changed. Values live in the
 * serialization strategy, which also answers the designer's serialize and reset questions and is
 * bracketed by BeginInit and EndInit. Providers added with AddProvider act as fallbacks: a lookup
 * tries this provider, then the first registered provider holding a value for the control, then
 * the default. Change events from registered providers are relayed, and this provider adopts their
 * focused control.
 */
using IInnerControlHost = InnerControls.IInnerControlHost;
namespace Optima.Common.View.WinForms.Components
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Linq;
	using Optima.Common.View.WinForms.Controls.Infrastructure;
	using DevExpress.XtraEditors;

	using Optima.Common.View.WinForms.Controls;

	/// <summary>
	/// Zapowiada wyświetlanie tekstu statusu po wejściu focusu na komponent.
	///	Dzięki przypisaniu zapowiada wyświetlanie tekstu statusu dla zarejestrowanych kontrolek.
	/// </summary>
	[System.ComponentModel.ProvideProperty("StatusMessage", typeof(Control))]
	[System.ComponentModel.Design.Serialization.DesignerSerializer(typeof(global::StatusMessageDesign.StatusMessageProviderSerializer), typeof(CodeDomSerializer))]
	public class OpStatusMessageProvider : Component, IExtenderProvider, ISupportInitialize, IStatusMessageElement
	{
		#region Fields

		/// <summary>
		/// Key for the handler in the component's Events list, shared by all instances because it
		/// is static.
		/// </summary>
		private static readonly object EventStatusMessageChanged = new object();
		/// <summary>
		/// Control that currently has focus, or null after Leave; CurrentStatusMessage reads it,
		/// and relayed events from fallback providers overwrite it.
		/// </summary>
		private Control m_Control;
		readonly ExtenderProviderSerializationDecisionMakingStrategy<Control, string> serializationDecisionMakingStrategy;
		/// <summary>
		/// Fallback providers in registration order; the first one with a value for a control wins.
		/// </summary>
		private readonly IList<OpStatusMessageProvider> _statusMessageProviders = new List<OpStatusMessageProvider>();
		/// <summary>
		/// Provider whose change was last relayed; cleared by this provider's own Enter and Leave
		/// and when that provider is removed.
		/// </summary>
		private OpStatusMessageProvider _statusMessageProvider = null;

		#endregion

		#region Methods

		#region Public Methods

		/// <summary>
		/// Metoda interfejsu IExtenderProvider.
		/// </summary>
		/// <param name="extendee">Kontrolka na którą chcemy rozszerzyć funkcjonalność</param>
		/// <returns>True jeżeli można rozszerzyć funkcjonalność na dany komponent</returns>
		public bool CanExtend(Object extendee)
		{
			// Controls implementing IInsensitiveToExtenderProvider opt out, so the designer shows
			// no StatusMessage property for them.
			return extendee is Control && !(extendee is IInsensitiveToExtenderProvider);
		}

		/// <summary>
		/// Rozpoczyna inicjalizację komponentu w designerze.
		/// </summary>
		public void BeginInit()
		{
			this.serializationDecisionMakingStrategy.BeginInit();
		}

		/// <summary>
		/// Kończy inicjalizację komponentu w designerze.
		/// </summary>
		public void EndInit()
		{
			this.serializationDecisionMakingStrategy.EndInit();
		}

		#endregion

		/// <summary>
		/// Wywoływane gdy tekst statusu się zmieni.
		/// </summary>
		public event EventHandler StatusMessageChanged
		{
			add
			{
				Events.AddHandler(EventStatusMessageChanged, value);
			}
			remove
			{
				Events.RemoveHandler(EventStatusMessageChanged, value);
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public OpStatusMessageProvider()
		{
			m_Control = null;
			this.serializationDecisionMakingStrategy = new ExtenderProviderSerializationDecisionMakingStrategy<Control, string>(string.Empty, false);
		}

		#endregion

		#region IStatusMessageElement Members

		string IStatusMessageElement.StatusMessage
		{
			get { return this.CurrentStatusMessage; }
		}

		#endregion

		[Browsable(false)]
		public string CurrentStatusMessage
		{
			get
			{
				// With no focused control the result is an empty string, not the strategy's
				// default.
				return m_Control == null ? string.Empty : this.GetStatusMessage(m_Control);
			}
		}

		#region Property Get/Set

		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Description("Tekst wyświetlany na pasku statusu.")]
		[Category("Appearance")]
		[DisplayName("StatusMessage")]
		public string GetStatusMessage(Control control)
		{
			// Unwrapping makes a host and its inner control share one stored entry.
			control = GetInner(control);

			if (this.serializationDecisionMakingStrategy.HasValue(control))
			{
				return this.serializationDecisionMakingStrategy.GetValue(control);
			}
			else
			{
				// Only the first registered provider holding a value is asked; its own value is
				// then returned, because its lookup checks itself first.
				var statusMessageProvider = _statusMessageProviders.FirstOrDefault(p => p.serializationDecisionMakingStrategy.HasValue(control));
				
				return statusMessageProvider != null ? statusMessageProvider.GetStatusMessage(control) : this.serializationDecisionMakingStrategy.DefaultValue(control);
			}
		}

		private Control GetInner(Control control)
		{
			var host = control as IInnerControlHost;
			return host != null ? host.InnerControl : control;
		}

		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public void SetStatusMessage(Control control, string message)
		{
			// komunikat pomija, jeżeli występuje na rodzicu i jest taki sam jak na dzieciach
			control = GetInner(control);
			// When a fallback provider already yields the same text, the default is stored here
			// instead. For example, if the parent has "Name" and "Name" is set again, this
			// provider keeps the default.
			var statusMessageProvider = _statusMessageProviders.FirstOrDefault(p => p.serializationDecisionMakingStrategy.HasValue(control));
			if (statusMessageProvider != null && statusMessageProvider.GetStatusMessage(control) == message)
			{
				message = this.serializationDecisionMakingStrategy.DefaultValue(control);
			}

			// Handlers are detached before the value is replaced so a repeated set does not attach
			// Enter and Leave twice.
			if (this.serializationDecisionMakingStrategy.HasValue(control))
			{
				// jeżeli w kontrolkę była wcześniej przypisany status to trzeba usunąć jego obsługę
				if (!DesignModeCheck.DesignMode)  
				{                 
					control.Enter -= ControlEnter;
					control.Leave -= ControlLeave;
				}
			}

			this.serializationDecisionMakingStrategy.SetValue(control, message);

			if (this.serializationDecisionMakingStrategy.HasValue(control))
			{
				// dodaje obsługę statusu dla kontrolki
				if (!DesignModeCheck.DesignMode)
				{
					// ustawia w tooltipie tekst statusu
					SetToolTipFromStatusMessage(control, this.serializationDecisionMakingStrategy.GetValue(control));
					// Events are hooked only outside design mode, so the designer never tracks
					// focus.
					control.Enter += ControlEnter;
					control.Leave += ControlLeave;

					// If the updated control has focus now, listeners are told at once instead of
					// waiting for the next Enter.
					if (m_Control == control)
						OnProviderChanged();
				}
			}
		}

		private void SetToolTipFromStatusMessage(Control control, string value)
		{
			var baseControl = control as BaseControl;
			// A tooltip that is already set is kept; only an empty one is filled, and only with a
			// non-empty message.
			if (baseControl != null && string.IsNullOrEmpty(baseControl.ToolTip) && !string.IsNullOrEmpty(value))
			{
				baseControl.ToolTip = value;
			}
		}

		public void RefreshStatus()
		{
			OnProviderChanged();
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Found by the designer through the ShouldSerialize naming convention for the
		/// StatusMessage property; it uses the inner control like the getter does.
		/// </summary>
		private bool ShouldSerializeStatusMessage(Control control)
		{
			return this.serializationDecisionMakingStrategy.ShouldSerializeValue(GetInner(control));
		}

		private void ResetStatusMessage(Control control)
		{
			this.serializationDecisionMakingStrategy.ResetValue(GetInner(control));
		}

		#endregion

		#region Supporting Members

		/// <summary>
		/// Zwalnia zasoby używane przez ten obiekt.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// The strategy is given a callback that unhooks Enter and Leave from the controls it
			// holds.
			this.serializationDecisionMakingStrategy.Dispose(delegate(Control control)
			{
				control.Enter -= ControlEnter;
				control.Leave -= ControlLeave;
			});

			base.Dispose(disposing);
		}

		/// <summary>
		/// Obsługa eventu Enter przypisanych kontrolek.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ControlEnter(object sender, EventArgs e)
		{
			// Focus here takes priority over any control adopted from a fallback provider.
			m_Control = (Control)sender;
			_statusMessageProvider = null;
			OnProviderChanged();
		}

		/// <summary>
		/// Obsługa eventu Leave przypisanych kontrolek.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ControlLeave(object sender, EventArgs e)
		{
			m_Control = null;
			_statusMessageProvider = null;
			OnProviderChanged();
		}

		/// <summary>
		/// Powiadamia, że nastąpiła jakaś zmiana.
		/// </summary>
		private void OnProviderChanged()
		{
			// No handler is called when nothing has subscribed.
			EventHandler handler = (EventHandler)Events[EventStatusMessageChanged];
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public void AddProvider(OpStatusMessageProvider opStatusMessageProvider)
		{
			if (opStatusMessageProvider != null)
			{
				_statusMessageProviders.Add(opStatusMessageProvider);
				// Subscribing lets focus changes inside the fallback provider reach this
				// provider's listeners.
				opStatusMessageProvider.StatusMessageChanged += OpStatusMessageProviderStatusMessageChanged;
			}
		}

		public void RemoveProvider(OpStatusMessageProvider opStatusMessageProvider)
		{
			if (opStatusMessageProvider != null)
			{
				_statusMessageProviders.Remove(opStatusMessageProvider);
				opStatusMessageProvider.StatusMessageChanged -= OpStatusMessageProviderStatusMessageChanged;

				if (_statusMessageProvider == opStatusMessageProvider)
				{
					_statusMessageProvider = null;
				}
			}
		}

		private void OpStatusMessageProviderStatusMessageChanged(object sender, EventArgs e)
		{
			_statusMessageProvider = sender as OpStatusMessageProvider;
			// The fallback's focused control becomes this provider's current control, so
			// CurrentStatusMessage resolves it through this provider's own lookup order.
			m_Control = _statusMessageProvider.m_Control;

			OnProviderChanged();
		}
		#endregion
	}
}
