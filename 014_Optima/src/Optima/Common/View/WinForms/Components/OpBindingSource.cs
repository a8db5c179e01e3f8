/*
 * Extends the WinForms BindingSource with four extra jobs. It sets IsDirty after a binding writes
 * successfully to the data source. It suspends and resumes control updates, list events and
 * data-source writes through nesting counters. While a ListChanged event is being dispatched, it
 * holds bindings of controls that are not yet created at ControlUpdateMode.Never, and restores
 * them when the handle is created or when the dispatch ends. It re-subscribes ItemChanged whenever
 * the data source changes and offers a RefreshValueAfterBinding extender property. Setting Site or
 * ContainerControl registers the component with its container, and disposing that container
 * disposes the component too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Optima.Common.Proxy;
using Optima.Common.View.WinForms.Common;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Components
{
	/// <summary>
	/// Komponent wiążący źródło danych z kontrolkami okna.
	/// ! Jedna instancja komponentu to jedno źródło! Jeżeli chcesz zbindować kontrolki z wieloma źródłami danych, to potrzebujesz zatem wielu wystąpień komponentu !
	/// </summary>
	[DefaultProperty("DataSource")]
	[ComplexBindingProperties("DataSource", "DataMember")]
	[ProvideProperty("RefreshValueAfterBinding", typeof(Control))]
	public class OpBindingSource : BindingSource, IBindingView, IChangeTracker, IExtenderProvider, ISupportInitialize
	{
		#region Fields
		/// <summary>
		/// Last type seen by the DataSource setter, either a Type assigned directly or the runtime
		/// type of an assigned object; a null assignment leaves it unchanged.
		/// </summary>
		private Type dataSourceType;
		/// <summary>
		/// Backs both IsDirty and IsModified; OnBindingComplete sets it, while Reset and the
		/// DataSourceTypeName setter clear it.
		/// </summary>
		private bool dataSourceModified;
		private ContainerControl containerControl;
		/// <summary>
		/// Original DataSourceUpdateMode of each binding captured by SuspendBinding; created on
		/// first use and emptied when the DataSourceUpdate counter returns to zero.
		/// </summary>
		private IDictionary<Binding /* binding */, DataSourceUpdateMode /* originalDataSourceUpdateMode */> originalDataSourceUpdateMode;
		/// <summary>
		/// Original ControlUpdateMode of each binding captured by SuspendBinding for
		/// ControlUpdateItemChanged; emptied when that counter returns to zero.
		/// </summary>
		private IDictionary<Binding /* binding */, ControlUpdateMode /* originalControlUpdateMode */> originalControlUpdateMode;
		/// <summary>
		/// Per control, the ControlUpdateMode each binding had before a ListChanged dispatch forced
		/// it to Never; having an entry here means the control's HandleCreated is subscribed.
		/// </summary>
		private IDictionary<Control /* control */, IDictionary<Binding /* binding */, ControlUpdateMode> /* originalControlUpdateMode */> originalControlsUpdateMode;
		/// <summary>
		/// Previous DataSource, kept so OnDataSourceChanged can unsubscribe ItemChanged from it.
		/// </summary>
		private object lastDataSource;
		/// <summary>
		/// The three counters track suspension nesting depth, so only the outermost ResumeBinding
		/// restores the saved modes.
		/// </summary>
		private int suspendItemChangedCounter;
		private int suspendListChangedCounter;
		private int suspendDataSourceUpdateCounter;
		/// <summary>
		/// Controls waiting for their next Validated event to re-read their bindings, each paired
		/// with its handler so the handler can be unsubscribed later.
		/// </summary>
		private readonly Dictionary<Control, EventHandler> refreshingControlsAfterBindingComplete;
		#endregion

		#region Constructors
		public OpBindingSource()
		{
			dataSourceType = null;
			dataSourceModified = false;
			containerControl = null;
			originalDataSourceUpdateMode = null;
			originalControlUpdateMode = null;
			originalControlsUpdateMode = null;
			lastDataSource = null;
			suspendItemChangedCounter = 0;
			suspendListChangedCounter = 0;
			suspendDataSourceUpdateCounter = 0;
			refreshingControlsAfterBindingComplete = new Dictionary<Control, EventHandler>();
			refreshValueAfterBindingStrategy = new ExtenderProviderSerializationDecisionMakingStrategy<Control, bool>(
				ignoreElseDefault: true, valueIfIgnored: false
			);
		}

		/// <summary>
		/// Same initial state as the parameterless constructor; the base constructor adds the
		/// component to the container.
		/// </summary>
		public OpBindingSource(IContainer container) : base(container)
		{
			dataSourceType = null;
			dataSourceModified = false;
			containerControl = null;
			originalDataSourceUpdateMode = null;
			originalControlUpdateMode = null;
			originalControlsUpdateMode = null;
			lastDataSource = null;
			suspendItemChangedCounter = 0;
			suspendListChangedCounter = 0;
			suspendDataSourceUpdateCounter = 0;
			refreshingControlsAfterBindingComplete = new Dictionary<Control, EventHandler>();
			refreshValueAfterBindingStrategy = new ExtenderProviderSerializationDecisionMakingStrategy<Control, bool>(
				ignoreElseDefault: true, valueIfIgnored: false
			);
		}
		#endregion

		#region Properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDirty { get { return dataSourceModified; } }

		/// <summary>
		/// Zeruje flagę IsDirty, wskazującą na modyfikację źródła danych.
		/// </summary>
		public void Reset()
		{
			dataSourceModified = false;
		}

		bool IChangeTracker.TrackChangesOnList { get { return false; } }

		[Category("Data")]
		[Browsable(true)]
		[Description("W przypadku, gdy źródłem danych jest typ (ustawienie przydatne w trybie design), właściwość wskazuje na nazwę tego typu")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.All)]
		public string DataSourceTypeName
		{
			// Yields the short Name only when DataSource is a Type; any other source, including
			// null, gives an empty string.
			get { return (DataSource != null && (DataSource is Type)) ? ((Type)DataSource).Name : string.Empty; }
			set
			{
				// The dirty flag is cleared first. An empty name, or one Type.GetType cannot
				// resolve, leaves DataSource null.
				dataSourceModified = false;
				DataSource = string.IsNullOrEmpty(value) ? null : Type.GetType(value);
			}
		}

		/// <summary>
		/// Źródło danych.
		/// </summary>
		[Category("Data")]
		[Description("Indicates the source of data for the BindingSource.")]
		[DefaultValue(null)]
		[AttributeProvider(typeof(IListSource))]
		[RefreshProperties(RefreshProperties.Repaint)]
		public new object DataSource
		{
			get { return base.DataSource; }
			set
			{
				// Example: the designer assigns typeof(Customer), and at run time a Customer
				// instance is assigned. IsAssignableFrom is true, so list events are switched off
				// around the base assignment and the bindings get a single reset afterwards. An
				// object of an unrelated type simply replaces dataSourceType.
				var useMembersData = false;
				if (value != null)
				{
					if (value is Type)
					{
						dataSourceType = (Type)value;
					}
					else
					{
						var type = value.GetType();
						if (dataSourceType != null && dataSourceType.IsAssignableFrom(type))
						{
							useMembersData = true;
						}
						else
						{
							dataSourceType = type;
						}
					}
				}

				if (useMembersData)
				{
					// Goes through the ListChanged counter, so an outer suspension already in
					// effect stays in effect after the matching resume.
					this.SuspendBinding(BindingContext.ControlUpdateListChanged);
				}

				base.DataSource = value;

				if (useMembersData)
				{
					this.ResumeBinding(BindingContext.ControlUpdateListChanged);
					ResetBindings(false);
				}
			}
		}
		#endregion

		#region Overrided methods
		/// <summary>
		/// Before base dispatch, bindings of uncreated controls are set to ControlUpdateMode.Never
		/// so the list change does not push values into them; the finally block restores them even
		/// if a handler throws.
		/// </summary>
		protected override void OnListChanged(ListChangedEventArgs e)
		{
			HandleRefreshingControlsAfterBindingComplete();
			try
			{
				base.OnListChanged(e);
			}
			finally
			{
				CancelHandlingRefreshingControlsAfterBindingComplete();
			}
		}

		private void HandleRefreshingControlsAfterBindingComplete()
		{
			// Mono's BindingSource raises ListChanged from its constructor, before it has a CurrencyManager (no bindings yet).
			if (CurrencyManager == null)
				return;
			// Created lazily, with capacity set to the current binding count.
			if (originalControlsUpdateMode == null)
			{
				originalControlsUpdateMode = new Dictionary<Control, IDictionary<Binding /* binding */, ControlUpdateMode /* originalControlUpdateMode */>>(CurrencyManager.Bindings.Count);
			}

			foreach (Binding binding in CurrencyManager.Bindings)
			{
				// tylko dla niezainicjalizowanych kontrolek
				if (binding.Control != null && !binding.Control.Created)
				{
					HandleRefreshingControlAfterBindingComplete(binding);
				}
			}

		}

		/// <summary>
		/// The first binding seen for a control creates its entry and subscribes HandleCreated
		/// exactly once. A binding's mode is saved only the first time, so a repeated ListChanged
		/// cannot overwrite the real original with Never.
		/// </summary>
		private void HandleRefreshingControlAfterBindingComplete(Binding binding)
		{
			var control = binding.Control;
			if (control != null && originalControlsUpdateMode != null)
			{
				if (!originalControlsUpdateMode.ContainsKey(control))
				{
					originalControlsUpdateMode[control] = new Dictionary<Binding, ControlUpdateMode>(control.DataBindings.Count);
					control.HandleCreated += Control_HandleCreated;
				}
				if (!originalControlsUpdateMode[control].ContainsKey(binding))
				{
					originalControlsUpdateMode[control][binding] = binding.ControlUpdateMode;
					binding.ControlUpdateMode = ControlUpdateMode.Never;
				}
			}
		}

		/// <summary>
		/// A control created during the dispatch gets its modes back at once instead of waiting for
		/// the dispatch to end.
		/// </summary>
		private void Control_HandleCreated(object sender, EventArgs e)
		{
			CancelHandlingRefreshingControlAfterBindingComplete((Control)sender);
		}

		private void CancelHandlingRefreshingControlsAfterBindingComplete()
		{
			if (originalControlsUpdateMode != null)
			{
				// ToArray() zabezpiecza przed System.InvalidOperationException: Kolekcja została zmodyfikowana. Wykonywanie operacji na wyliczeniu może zakończyć się niepowodzeniem.
				foreach (var control in originalControlsUpdateMode.Keys.ToArray())
				{
					CancelHandlingRefreshingControlAfterBindingComplete(control);
				}
			}
		}

		/// <summary>
		/// Expects the control to be a key of originalControlsUpdateMode; both callers guarantee
		/// this, because HandleCreated is subscribed only while the entry exists. Removing the
		/// handler when it is not attached does nothing.
		/// </summary>
		private void CancelHandlingRefreshingControlAfterBindingComplete(Control control)
		{
			control.HandleCreated -= Control_HandleCreated;
			if (originalControlsUpdateMode != null)
			{
				foreach (var item in originalControlsUpdateMode[control])
				{
					item.Key.ControlUpdateMode = item.Value;
				}
				originalControlsUpdateMode.Remove(control);
			}
		}

		#endregion

		/// <summary>
		/// Wskazuje, czy bindingSource został zmodyfikowany (za pomocą funkcjonalności przekazywania zmian do ekranu "nadrzędnego").
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsModified { get { return dataSourceModified; } }

		/// <summary>
		/// Kontrolka stosowana do przerywania bindingów w przypadku anulowania zamknięcia okna wywołany z poziomu przycisku Zamknij (kolejność i współdziałanie zdarzeń kolejnych formularzy)
		/// </summary>
		[Browsable(false)]
		public ContainerControl ContainerControl
		{
			get { return containerControl; }
			// Disposal of the new container also disposes this component. Registration happens
			// only if the container implements ICanTrackChanges or ICanTrackBindings.
			set
			{
				containerControl = value;
				if (value != null)
				{
					containerControl.Disposed += Dispose; // jeżeli okno nie zostało zwolnione, trzeba zwolnić również bindingSource (samo okno nie zwalnia już innych kontrol)
				}
				(containerControl as ICanTrackChanges)?.Register(this);
				(containerControl as ICanTrackBindings)?.Register(this);
			}
		}

		// Site may be set in the designer (when BindingSource is placed on the form), or through an owning control designer.
		public override ISite Site
		{
			get
			{
				return base.Site;
			}
			set
			{
				// The container control is derived from the new site, so placing the component on
				// a form wires ContainerControl automatically.
				base.Site = value;
				ContainerControl = ContainerControlFinder.GetContainerControl(value);
			}
		}

		protected override void OnBindingComplete(BindingCompleteEventArgs e)
		{
			base.OnBindingComplete(e);

			// Only a binding whose write to the data source succeeded (per the
			// SuccesfullDataSourceUpdate check) marks the source dirty or schedules a refresh.
			if (e.SuccesfullDataSourceUpdate())
			{
				dataSourceModified = true;

				var control = e.Binding.Control;
				// The ContainsKey check ensures Validated is subscribed at most once per control,
				// however many successful updates come before validation.
				if (control != null && GetRefreshValueAfterBinding(control) && !refreshingControlsAfterBindingComplete.ContainsKey(control))
				{
					var controlValidated = new EventHandler(Control_Validated);
					refreshingControlsAfterBindingComplete.Add(control, controlValidated);
					control.Validated += controlValidated;
				}
			}

			// AfterBindingComplete subscribers are notified after every binding completion,
			// whether or not the update succeeded.
			OnAfterBindingComplete(e);
		}

		/// <summary>
		/// Acts once per scheduled control: it unsubscribes, forgets the control and refreshes its
		/// bindings. During a bulk validation it does nothing and stays subscribed for a later
		/// Validated.
		/// </summary>
		private void Control_Validated(object sender, System.EventArgs e)
		{
			var control = (Control)sender;
			if (!IsPartOfBulkValidation(control) && refreshingControlsAfterBindingComplete.ContainsKey(control))
			{
				control.Validated -= refreshingControlsAfterBindingComplete[control];
				refreshingControlsAfterBindingComplete.Remove(control);
				control.RefreshDataBindings();
			}
		}

		private bool IsPartOfBulkValidation(Control control)
		{
			// No IValidatingView found counts as not bulk.
			var validatingView = ControlHelper.FindParent<IValidatingView>(control);
			return validatingView != null && validatingView.BulkValidation;
		}

		/// <summary>
		/// A source that is not IProxyBase casts to null, so no ItemChanged subscription is made
		/// for it.
		/// </summary>
		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);
			OnDataSourceChanged(lastDataSource as IProxyBase, DataSource as IProxyBase);
			lastDataSource = DataSource;
		}

		private void Dispose(object sender, EventArgs e)
		{
			Dispose();
		}

		/// <summary>
		/// Handlers and related sources are released only when disposing is true, but the stored
		/// references are cleared in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				UnwireRefreshingControlsAfterBindingComplete();

				if (containerControl != null)
				{
					containerControl.Disposed -= Dispose;
				}

				// Passing null as the new source only unsubscribes ItemChanged from the last
				// source.
				OnDataSourceChanged(lastDataSource as IProxyBase, null);
				DisposeRelatedBindingSources();
			}
			lastDataSource = null;

			containerControl = null;
			originalDataSourceUpdateMode = null;
			originalControlUpdateMode = null;
			originalControlsUpdateMode = null;

			base.Dispose(disposing);
		}

		private void UnwireRefreshingControlsAfterBindingComplete()
		{
			foreach (var item in refreshingControlsAfterBindingComplete)
			{
				item.Key.Validated -= item.Value;
			}
			refreshingControlsAfterBindingComplete.Clear();
		}

		private void DisposeRelatedBindingSources()
		{
			// This reads a private field of BindingSource by reflection. If the lookup gives
			// anything that is not a string-to-BindingSource dictionary, the cast yields null and
			// nothing is disposed.
			// Mono's BindingSource has no such field (it keeps no related binding sources): nothing to dispose.
			var relatedBindingSources = typeof(BindingSource).GetField("relatedBindingSources", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(this)
				as IDictionary<string, BindingSource>;
			if (relatedBindingSources != null)
			{
				// dispose() domyślnie jest wywoływane tylko na pierwszym z listy
				foreach (var relatedBindingSource in relatedBindingSources.Values)
				{
					relatedBindingSource.Dispose();
				}
			}
		}

		/// <summary>
		/// Moves the ItemChanged subscription from the old proxy to the new one; either argument
		/// may be null.
		/// </summary>
		private void OnDataSourceChanged(IProxyBase dataSourceAsProxyBase, IProxyBase newDataSourceAsProxyBase)
		{
			if (dataSourceAsProxyBase != null)
			{
				dataSourceAsProxyBase.ItemChanged -= DataSource_ItemChanged;
			}

			if (newDataSourceAsProxyBase != null)
			{
				newDataSourceAsProxyBase.ItemChanged += DataSource_ItemChanged;
			}
		}

		/// <summary>
		/// ResetCurrentItem makes the bound controls re-read the current item after the proxy
		/// reports a change.
		/// </summary>
		private void DataSource_ItemChanged(object sender, EventArgs e)
		{
			ResetCurrentItem();
		}

		#region Implementation of IBindingView
		/// <summary>
		/// Handlers are stored in the component's Events list under the static key
		/// BindingCompleteAfter.
		/// </summary>
		event BindingCompleteEventHandler IBindingView.AfterBindingComplete
		{
			add { Events.AddHandler(BindingCompleteAfter, value); }
			remove { Events.RemoveHandler(BindingCompleteAfter, value); }
		}

		private static readonly Object BindingCompleteAfter = new Object();

		protected void OnAfterBindingComplete(BindingCompleteEventArgs e)
		{
			var handler = Events[BindingCompleteAfter] as BindingCompleteEventHandler;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Example: suspending ControlUpdateItemChanged twice raises the counter to 2, but each
		/// binding's mode is saved only on the first call. The first resume brings the counter to 1
		/// and restores nothing; the second brings it to 0, restores the modes and clears the
		/// dictionary. A binding added between the two calls is captured by the second.
		/// </summary>
		public void SuspendBinding(BindingContext bindingContext)
		{
			var suspendItemChanged = EnumHelper.ContainsFlag(bindingContext, BindingContext.ControlUpdateItemChanged);
			var suspendListChanged = EnumHelper.ContainsFlag(bindingContext, BindingContext.ControlUpdateListChanged);
			var suspendDataSourceUpdate = EnumHelper.ContainsFlag(bindingContext, BindingContext.DataSourceUpdate);

			if (suspendListChanged)
			{
				suspendListChangedCounter++;
				// After the increment the counter is normally 1 or more, which turns list events
				// off; they stay on only if unmatched resumes had driven the counter below zero.
				RaiseListChangedEvents = suspendListChangedCounter <= 0;
			}

			if (suspendItemChanged && originalControlUpdateMode == null)
			{
				originalControlUpdateMode = new Dictionary<Binding, ControlUpdateMode>();
			}
			if (suspendDataSourceUpdate && originalDataSourceUpdateMode == null)
			{
				originalDataSourceUpdateMode = new Dictionary<Binding, DataSourceUpdateMode>();
			}

			// Needs a non-null CurrencyManager, because its bindings are enumerated here.
			foreach (Binding binding in CurrencyManager.Bindings)
			{
				if (suspendItemChanged && !originalControlUpdateMode.ContainsKey(binding))
				{
					originalControlUpdateMode[binding] = binding.ControlUpdateMode;
					binding.ControlUpdateMode = ControlUpdateMode.Never;
				}
				if (suspendDataSourceUpdate && !originalDataSourceUpdateMode.ContainsKey(binding))
				{
					originalDataSourceUpdateMode[binding] = binding.DataSourceUpdateMode;
					binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
				}
			}

			if (suspendItemChanged)
			{
				suspendItemChangedCounter++;
			}

			if (suspendDataSourceUpdate)
			{
				suspendDataSourceUpdateCounter++;
			}
		}

		/// <summary>
		/// Each flag should match an earlier SuspendBinding call with the same flag, or the
		/// counters drift.
		/// </summary>
		public void ResumeBinding(BindingContext bindingContext)
		{
			var resumeItemChanged = EnumHelper.ContainsFlag(bindingContext, BindingContext.ControlUpdateItemChanged);
			var resumeListChanged = EnumHelper.ContainsFlag(bindingContext, BindingContext.ControlUpdateListChanged);
			var resumeDataSourceUpdate = EnumHelper.ContainsFlag(bindingContext, BindingContext.DataSourceUpdate);


			if (resumeItemChanged)
			{
				ResumeItemChanged();
			}

			if (resumeListChanged)
			{
				ResumeListChanged();
			}

			if (resumeDataSourceUpdate)
			{
				ResumeDataSourceUpdate();
			}
		}

		void IBindingView.ResetBindings()
		{
			ResetBindings(false);
		}

		/// <summary>
		/// List events come back as soon as the counter is zero or below.
		/// </summary>
		private void ResumeListChanged()
		{
			suspendListChangedCounter--;
			RaiseListChangedEvents = suspendListChangedCounter <= 0;
		}

		/// <summary>
		/// Saved modes are restored only when the counter lands exactly on zero.
		/// </summary>
		private void ResumeDataSourceUpdate()
		{
			suspendDataSourceUpdateCounter--;
			if (originalDataSourceUpdateMode != null && suspendDataSourceUpdateCounter == 0)
			{
				foreach (var item in originalDataSourceUpdateMode)
				{
					item.Key.DataSourceUpdateMode = item.Value;
				}
				originalDataSourceUpdateMode.Clear();
			}
		}

		private void ResumeItemChanged()
		{
			suspendItemChangedCounter--;
			if (originalControlUpdateMode != null && suspendItemChangedCounter == 0)
			{
				foreach (var item in originalControlUpdateMode)
				{
					item.Key.ControlUpdateMode = item.Value;
				}
				originalControlUpdateMode.Clear();
			}
		}
		#endregion

		#region IExtenderProvider Support
		private readonly ExtenderProviderSerializationDecisionMakingStrategy<Control, bool> refreshValueAfterBindingStrategy;

		[Category("Data")]
		[Description("Czy dodatkowo odświeżać wartość w kontrolce po udanym bindingu")]
		[RefreshProperties(RefreshProperties.All)]
		public bool GetRefreshValueAfterBinding(Control control)
		{
			// OnBindingComplete reads this value to decide whether a control is refreshed after
			// its next Validated event.
			return refreshValueAfterBindingStrategy.GetValue(control);
		}

		public void SetRefreshValueAfterBinding(Control control, bool value)
		{
			refreshValueAfterBindingStrategy.SetValue(control, value);
		}

		/// <summary>
		/// The designer finds ShouldSerialize/Reset by naming convention, and both defer to the
		/// strategy.
		/// </summary>
		private bool ShouldSerializeRefreshValueAfterBinding(Control control)
		{
			return refreshValueAfterBindingStrategy.ShouldSerializeValue(control);
		}

		private void ResetRefreshValueAfterBinding(Control control)
		{
			refreshValueAfterBindingStrategy.ResetValue(control);
		}

		public bool CanExtend(object extendee)
		{
			var control = extendee as Control;
			// The property appears only on controls that have at least one binding whose
			// DataSource is this component.
			return (control != null && control.DataBindings.Find<Binding>(x => x.DataSource == (object)this) != null);
		}


		void ISupportInitialize.BeginInit()
		{
			// BindingSource implements ISupportInitialize explicitly, so its implementation is
			// reached by reflection. It runs before the strategy here and after it in EndInit,
			// mirroring the nesting.
			ReflectionHelper.InvokeExplicitMethod(typeof(BindingSource), typeof(ISupportInitialize), this, MethodBase.GetCurrentMethod().Name, null);
			refreshValueAfterBindingStrategy.BeginInit();
		}

		void ISupportInitialize.EndInit()
		{
			refreshValueAfterBindingStrategy.EndInit();
			ReflectionHelper.InvokeExplicitMethod(typeof(BindingSource), typeof(ISupportInitialize), this, MethodBase.GetCurrentMethod().Name, null);
		}
		#endregion
	}
}
