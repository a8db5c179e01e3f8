using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using System;
using System.ComponentModel;
using Optima.Common.Helpers;

using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
using OpTextAreaPainter = Priteno.Common.View.WinForms.Controls.Infrastructure.OpTextAreaPainter;
using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>
	/// <see cref="RepositoryItem"/> dla <see cref="OpTextArea"/>.
	/// </summary>
	[UserRepositoryItem(nameof(Register))]
	public class OpTextAreaRepositoryItem: RepositoryItemMemoEdit, IGridColumnRepositoryItem
	{
		private readonly ErrorTextHelper errorTextHelper;
		private int maxLines;
		private int maxLineLength;
		private bool trimEndControlInput;
		private static readonly object EventAfterEditValueChanged = new object();
		private IBestFittableGridColumn columnForBestFit;

		static OpTextAreaRepositoryItem()
		{
			Register();
		}

		/// <summary>
		/// Nowa instancja <see cref="OpTextAreaRepositoryItem"/>.
		/// </summary>
		public OpTextAreaRepositoryItem()
		{
			maxLines = 0;
			maxLineLength = 0;
			// Trimming is on by default. A limit of 0 means unlimited.
			trimEndControlInput = true;
			this.columnForBestFit = null;
			this.errorTextHelper = new ErrorTextHelper(this);
		}
		protected override void OnOwnerEditChanged()
		{
			base.OnOwnerEditChanged();
			this.errorTextHelper.Retatch();
		}
		/// <summary>
		/// Metoda rejestrująca ten typ <see cref="OpTextArea"/> dla <see cref="EditorRegistrationInfo.Default"/> .
		/// </summary>
		public static void Register()
		{
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(nameof(OpTextArea), typeof(OpTextArea), typeof(OpTextAreaRepositoryItem), typeof(OpTextAreaViewInfo), new OpTextAreaPainter(), true, DevExpress.XtraEditors.Registrator.EditImageIndexes.TextBox, typeof(DevExpress.Accessibility.TextEditAccessible)));
		}
		/// <summary>
		/// Przeładowana wartość z nazwą edytora używanego w LayoutControlu i innych miejscach.
		/// </summary>
		public override string EditorTypeName { get { return nameof(OpTextArea); } }

		/// <summary>
		/// Właściciel repository'ego
		/// </summary>
		[Browsable(false)]
		new public OpTextArea OwnerEdit { get => base.OwnerEdit as OpTextArea; }
		/// <summary>
		/// Skopiuj właściwości z innego <see cref="RepositoryItem"/>
		/// </summary>
		/// <param name="item">Obiekt do skopiowania</param>
		public override void Assign(RepositoryItem item)
		{
			base.Assign(item);
			OpTextAreaRepositoryItem res = item as OpTextAreaRepositoryItem;
			// Handlers of AfterEditValueChanged on the source item are added to this item's, so
			// copies of the item raise them too.
			if (res != null)
			{
				this.Events.AddHandler(OpTextAreaRepositoryItem.EventAfterEditValueChanged, res.Events[OpTextAreaRepositoryItem.EventAfterEditValueChanged]);
				this.maxLines = res.maxLines;
				this.maxLineLength = res.maxLineLength;
				this.trimEndControlInput = res.trimEndControlInput;
			}
		}

		/// <summary>
		/// Czy używamy właściwości maski
		/// </summary>
		protected override bool UseMaskBox
		{
			get
			{
				// Always uses the mask box, so Mask settings apply to this multi-line editor as
				// well.
				return true;
			}
		}
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public override DevExpress.XtraEditors.Mask.MaskProperties Mask
		{
			get
			{
				// Exposed and serialized as content, so designer changes to the mask are saved.
				return base.Mask;
			}
		}
		/// <summary>
		/// Czy właściwość jest tylko do odczytu
		/// </summary>
		[DefaultValue(false)]
		public override bool ReadOnly
		{
			get
			{
				return base.ReadOnly;
			}
			set
			{
				base.ReadOnly = value;
				// The owner's tab stop is re-applied each time ReadOnly changes.
				ControlReadOnlyExtensions.ApplyTabStopWhenEditable(OwnerEdit);
			}
		}
		/// <summary>
		/// Nadpisanie z metody - ucięcie białych znaków po prawej stronie wprowadzanego tekstu, jeżeli <see cref="TrimEndControlInput"/> jest ustawione na true
		/// </summary>
		/// <param name="val">Wartość</param>
		/// <param name="handled">Czy obsłużone</param>
		/// <returns>Wynik z wartością zwrociną z metody z klasy bazowej</returns>
		protected override object DoParseEditValue(object val, out bool handled)
		{
			var result = base.DoParseEditValue(val, out handled);
			// Only string results are trimmed. Other values are returned unchanged.
			if (result is string && this.TrimEndControlInput)
				result = ((string)result).TrimEndControlInput();

			return result;
		}


		/// <summary>
		/// Zdarzenie zarejestrowane po wywołaniu zdarzenia <see cref="RepositoryItemTextEdit.EditValueChanged"/>
		/// </summary>
		public event EventHandler AfterEditValueChanged
		{
			add { this.Events.AddHandler(OpTextAreaRepositoryItem.EventAfterEditValueChanged, value); }
			remove { this.Events.RemoveHandler(OpTextAreaRepositoryItem.EventAfterEditValueChanged, value); }
		}
		/// <summary>
		/// Zdarzenie po zmianie wartości
		/// </summary>
		/// <param name="e">Dane</param>
		public void OnAfterEditValueChanged(EventArgs e)
		{
			EventHandler handler = this.Events[OpTextAreaRepositoryItem.EventAfterEditValueChanged] as EventHandler;
			if (handler != null)
				handler(this, e);
		}
		/// <summary>
		/// Nadpisanie metody <see cref="RaiseEditValueChangedCore(EventArgs)"/> z klasy bazowej, aby zamienić zdarzenie na <see cref="OpTextAreaRepositoryItem.OnAfterEditValueChanged(EventArgs)"/>
		/// </summary>
		/// <param name="e">Argumenty zdarzenia</param>
		protected override void RaiseEditValueChangedCore(EventArgs e)
		{
			// The base event runs first, so AfterEditValueChanged handlers see the state left by
			// all EditValueChanged handlers.
			base.RaiseEditValueChangedCore(e);
			this.OnAfterEditValueChanged(e);
		}

		/// <summary>
		/// Maksymalna ilość linii
		/// </summary>
		[DefaultValue(0)]
		[Browsable(true)]
		[Description("Maksymalna ilość linii tekstu możliwa do wpisania w OpTextArea. 0 = unlimited")]
		public int MaxLines
		{
			get { return this.maxLines; }
			// Stored in the range 0..int.MaxValue. Checks treat 0 as no limit.
			set { this.maxLines = value.Between(0, int.MaxValue); }
		}
		/// <summary>
		/// Maksymalna ilość znaków w jednej linii
		/// </summary>
		[Browsable(true)]
		[Description("Maksymalna ilość znaków w jednej linii możliwa do wpisania w OpTextArea. 0 = unlimited")]
		[DefaultValue(0)]
		public int MaxLineLength
		{
			get { return this.maxLineLength; }
			set { this.maxLineLength = value.Between(0, int.MaxValue); }
		}
		/// <summary>
		/// Czy ucinać białe znaki na końcu wprowadzonego tekstu
		/// </summary>
		[Description("Czy ucinać białe znaki na końcu wprowadzonego tekstu")]
		[DefaultValue(true)]
		public bool TrimEndControlInput
		{
			get { return this.trimEndControlInput; }
			set { this.trimEndControlInput = value; }
		}
		/// <summary>
		/// Nadpisana metoda - tutaj następuje walidacja maksymalnej ilości znaków
		/// </summary>
		/// <param name="e">Stan zmiany</param>
		protected override void RaiseEditValueChanging(DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			// No splitting is done when neither limit is set.
			if (MaxLines != 0 || MaxLineLength != 0)
			{
				var newValue = e.NewValue as string;

				if (newValue != null)
				{
					// Only Environment.NewLine separates lines. Lengths exclude the separator.
					// With MaxLines=2, "a\r\nb\r\nc" splits into 3 parts and is rejected. With
					// MaxLineLength=3, "abcd" is rejected.
					string[] temp = newValue.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.None);
					// Uses |= so a cancel already set on entry is never cleared.
					e.Cancel |= (temp.Length > MaxLines && MaxLines != 0);
					foreach (string tempAdd in temp)
						e.Cancel |= (tempAdd.Length > MaxLineLength && MaxLineLength != 0);
						
					if(e.Cancel)
					{
						// The caret position is read now and restored later through a posted call,
						// after the control has finished with the rejected input.
						int selectionStart = OwnerEdit.SelectionStart;
						OwnerEdit.BeginInvoke(new System.Windows.Forms.MethodInvoker(() => OwnerEdit.SelectionStart = selectionStart));
					}
				}
			}
			// A rejected value never reaches the base handlers or EditValueChanging subscribers.
			if (!e.Cancel)
				base.RaiseEditValueChanging(e);
		}

		IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit { get => columnForBestFit; set => columnForBestFit = value; }
	}
}
