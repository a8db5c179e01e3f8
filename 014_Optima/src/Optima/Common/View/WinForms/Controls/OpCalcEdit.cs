using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using PasteNativeWindow = Priteno.Common.View.WinForms.Controls.PasteNativeWindow;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
	/// <summary>
	/// Obsługa okna edycyjnego z DevExpress
	/// </summary>
	[ToolboxItem(false)]
	public class OpCalcEdit : 
		CalcEdit,
		IGlobalResourceBackgroundImage,
		IReadOnlySupportExtended,
		IReadOnlySupport,
		IEnterValidateControl,
		IEnterSensitiveControl,
		IEditValueControl,
		IEditValueView,
		INamedValue,
		IFilterElementControl,
		IErrorControl,
		Contracts2.ILockable
	{
		private readonly OpImageFromGlobalResourceManager imageResourceManager;

		private bool enterProcess;
		private bool locked;
		private bool enterPressed;
		private string backgroundImageName;

		static OpCalcEdit()
		{
			// Registered once per type, before any instance exists, so the base editor can build
			// OpCalcEditRepositoryItem as its Properties.
			OpCalcEditRepositoryItem.Register();
		}

		public OpCalcEdit()
		{
			imageResourceManager = OpImageFromGlobalResourceManager.Instance;
			enterProcess = false;
			locked = false;
			enterPressed = false;
			backgroundImageName = null;
			TabStopWhenEditable = true;
			validatingCounter = 0;

			var _ = new PasteNativeWindow(this);
		}

		public override string EditorTypeName
		{
			get
			{
				// This name must match the registered editor, or Properties, cast with "as", would
				// be null.
				return "OpCalcEdit";
			}
		}
		#region Properties

		/// <summary>
		/// Zwraca wszystkie cechy kontolki razem z bindingami.
		/// </summary>
		/// <value>The properties.</value>
		[Category("Properties")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new OpCalcEditRepositoryItem Properties
		{
			// Null if the base repository item is not an OpCalcEditRepositoryItem.
			get { return base.Properties as OpCalcEditRepositoryItem; }
		}

		/// <summary>
		/// Domyślny margines na zewnątrz kontrolki.
		/// Nie każda kontrolka tego potrzebuje, ale można to zmienić.
		/// </summary>
		protected override Padding DefaultMargin
		{
			get { return OptimaLayout.DefaultEditorMargin; }
		}

		[Description("Gets or sets the background image from local resources")]
		[Localizable(true)]
		[DefaultValue(null)]
		[Category("Appearance")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image BackgroundImageFromLocalResource
		{
			get
			{
				return imageResourceManager.GetBackgroundImageFromLocalResource(this);
			}
			set
			{
				// Dropping the name means the image is no longer tied to a global resource entry.
				base.BackgroundImage = value;
				backgroundImageName = null;
			}
		}

		[Description("Gets or sets the background image from remote resources")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Localizable(true)]
		[DefaultValue(null)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[Category("Appearance")]
		public new string BackgroundImage
		{
			get { return backgroundImageName; }
			set
			{
				// The name is kept before loading, so the getter returns the name even when the
				// lookup yields no image.
				backgroundImageName = value;
				base.BackgroundImage = ResourceManager.GetImage(value);
			}
		}

		[Description("Background image shown on control")]
		[Category("Appearance")]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image BackgroundImageBase
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}

		[Localizable(true)]
		[Browsable(false)]
		[DefaultValue(null)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image BackgroundImageSerialized
		{
			get
			{
				return imageResourceManager.GetBackgroundImageSerialized(this);
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		public void ClearBackgroundImageFromGlobalResource(bool clearImage)
		{
			// The name is passed by ref so the manager can clear it together with the image.
			imageResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref backgroundImageName);
		}

		#endregion
		#region ReadOnly
		/// <summary>
		/// One static key shared by all instances; each control keeps its own handlers in its
		/// Events list.
		/// </summary>
		static readonly object EventReadOnlyChanged = new object();

		/// <summary>
		/// Zdarzenie zmiany trybu wyłącznie do odczytu
		/// </summary>
		[Category("Behavior")]
		[Description("Tryb tylko do odczytu został zmieniony.")]
		public event EventHandler ReadOnlyChanged
		{
			add { Events.AddHandler(EventReadOnlyChanged, value); }
			remove { Events.RemoveHandler(EventReadOnlyChanged, value); }
		}

		/// <summary>
		/// Funkcja obsługi zdarzenia informującego o zmianie trybu wyłącznie do odczytu
		/// </summary>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected void OnReadOnlyChanged(EventArgs e)
		{
			// Null when nobody has subscribed.
			var handler = Events[EventReadOnlyChanged] as EventHandler;
			if (handler != null) handler(this, e);
		}

		/// <summary>
		/// Zwraca lub ustawia wartość określającą, czy kontrolka edytująca jest tylko do odczytu.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Tryb tylko do odczytu.")]
		[Category("Behavior")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get
			{
				return Properties.ReadOnly;
			}
			set
			{
				// The event fires only on a real change; assigning the current value does nothing.
				if (ReadOnly != value)
				{
					Properties.ReadOnly = value;					
					OnReadOnlyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Pobiera lub określa wartość mówiącą o tym czy do kontrolki można wejść za pomocą klawisza
		/// tabulatora w przypadku gdy jest w trybie edycji
		/// </summary>
		[Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
		[Category("Behavior")]
		[DefaultValue(true)]
		public bool TabStopWhenEditable
		{
			get { return tabstopWhenEditable; }
			set
			{
				if (tabstopWhenEditable != value)
				{
					tabstopWhenEditable = value;
				}
			}
		}
		private bool tabstopWhenEditable = true;

		#endregion
		#region EnterSensitive

		/// <summary>
		/// Czy ENTER ma być zawsze przekazywany do kontrolki
		/// </summary>
		[Category("Behavior")]
		[Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
		[DefaultValue(false)]
		public bool EnterProcess
		{
			get { return enterProcess; }
			set { enterProcess = value; }
		}
		#endregion
		#region ValidateOnEnterKey
		/// <summary>
		/// Czy po wciśnięciu ENTER ma być wywoływane Validate
		/// </summary>
		bool IEnterValidateControl.ValidateOnEnterKey
		{
			get { return ((RepositoryItemTextEdit)Properties).ValidateOnEnterKey; }
			set { ((RepositoryItemTextEdit)Properties).ValidateOnEnterKey = value; }
		}
		#endregion
		#region IFilterElementControl

		static readonly object EventRefreshFiltering = new object();

		/// <summary>
		/// Zdarzenie informujące o konieczności odświeżenia filtra
		/// </summary>
		event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
		{
			add { Events.AddHandler(EventRefreshFiltering, value); }
			remove { Events.RemoveHandler(EventRefreshFiltering, value); }
		}

		#endregion
		#region SetValidateOnEnterKey
		/// <summary>
		/// Obsługa zdarzenia informującego o zatwierdzeniu edycji wartości z użyciem
		/// klawisza Enter.
		/// </summary>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected override void OnValidated(EventArgs e)
		{
			// Base validation runs first; the filter refresh follows only once Validated has been
			// raised.
			base.OnValidated(e);
			OnRefreshFiltering(this.enterPressed);
		}

		/// <summary>
		/// Obsługa zdarzenia KeyDown
		/// </summary>
		/// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
		protected override void OnEditorKeyDown(KeyEventArgs e)
		{
			if (e.KeyData == Keys.Return && ((RepositoryItemTextEdit)Properties).ValidateOnEnterKey)
			{
				// Only marks Enter while the base handler runs, so a validation started from
				// inside it sees true in OnValidated.
				enterPressed = true;
			}

			base.OnEditorKeyDown(e);

			// Cleared afterwards, so validation from losing focus or other keys reports false.
			enterPressed = false;
		}

		/// <summary>
		/// Funkcja obsługi zdarzenia informującego o konieczności odświeżenia filtra
		/// </summary>
		/// <param name="enterkeyPressedManually">
		/// 	<c>true</c> jeżeli zdarzenie nastąpiło w efekcie naciśnięcia klawisza.
		/// </param>
		private void OnRefreshFiltering(bool enterkeyPressedManually)
		{
			// The lookup returns null when no handler is attached, hence the check below.
			EventHandler<RefreshFilteringEventArgs> handler = 
						(EventHandler<RefreshFilteringEventArgs>) Events[EventRefreshFiltering];
			if (handler != null)
			{
				handler(this, new RefreshFilteringEventArgs(enterkeyPressedManually));
			}
		}
		#endregion
		#region IFormsPermissions Members

		/// <summary>
		/// Zablokuj / odblokuj kontrolę
		/// </summary>
		/// <value><c>true</c> gdy kontrola już jest zablokowana.</value>
		bool Contracts2.ILockable.Locked
		{
			get { return locked; }
			set
			{
				locked = value;
				// While locked, the control cannot take focus and its own mouse handling is turned
				// off; unlocking restores both.
				SetStyle(ControlStyles.Selectable, !locked);
				SetStyle(ControlStyles.UserMouse, !locked);
			}
		}

		#endregion
		#region IView Members
		event EventHandler IEditValueView.EditValueChanged
		{
			add { base.EditValueChanged += value; }
			remove { base.EditValueChanged -= value; }
		}

		bool IEditValueView.Visible
		{
			get { return base.Visible; }
		}

		string INamedValue.Name
		{
			get { return Name; }
		}

		#endregion
		#region ValidationControl

		string IErrorControl.ErrorText
		{
			get { return base.ErrorText; }
			set { base.ErrorText = value; }
		}

		Image IErrorControl.ErrorIcon
		{
			get { return base.ErrorIcon; }
			set { base.ErrorIcon = value; }
		}

		event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler IErrorControl.InvalidValue
		{
			add { base.InvalidValue += value; }
			remove { base.InvalidValue -= value; }
		}

		#endregion
		#region AfterEditValueChanged
		/// <summary>
		/// Zdarzenie informujące o zmianie wartości.
		/// </summary>
		[Category("Data")]
		[Description("Po zmianie EditValue")]
		public event EventHandler AfterEditValueChanged
		{
			// Handlers are stored on the repository item, not on the control.
			add { this.Properties.AfterEditValueChanged += value; }
			remove { this.Properties.AfterEditValueChanged -= value; }
		}
		#endregion

		#region Modified
		/// <summary>
		/// flaga IsModified
		/// </summary>
		public override bool IsModified
		{
			get { return base.IsModified; }
			set
			{
				// w zależności od wartości IsValidating nie pozwalam na wykonywanie funkcji sprawdzających zmianę zawartości (zerowanie flagi)
				if (!IsValidating)
				{
					base.IsModified = value;
				}
			}
		}

		private int validatingCounter;

		private bool IsValidating
		{
			get { return validatingCounter != 0; }
		}

		/// <summary>
		/// Walidacja
		/// </summary>
		/// <param name="e">The <see cref="CancelEventArgs" /> instance containing the event data.</param>
		protected override void OnValidating(CancelEventArgs e)
		{
			// The counter rather than a flag lets nested validations stack; IsModified stays
			// frozen until the outermost pass ends.
			validatingCounter++;
			try
			{
				base.OnValidating(e);

			}
			finally
			{
				validatingCounter--;
			}
		}

		#endregion
	}
}
