/*
 * Label plus drop-down for choosing a dziennik from a DziennikiDataSource. An ID or symbol
 * assigned before load is only stored. On load outside design mode, Init binds the list and
 * applies the stored choice. Once the presenter exists, later assignments select at once, and
 * changing OkresObrachunkowyID rebinds the list through Init. ReadOnly locks the drop-down,
 * disables the label and raises ReadOnlyChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.Common;

namespace Optima.Common.View.WinForms.Controls
{
	[ToolboxItem( true )]
	[Designer( typeof( OpDziennikControlDesigner ) )]
	public partial class OpDziennikControl : OpUserControl, IReadOnlySupport
	{
		/// <summary>
		/// dziennikID and symbol keep the last assigned values so Init can apply them once the list
		/// is bound.
		/// </summary>
		protected DziennikiDataSource presenter;
		protected string symbol = "";
		protected long? dziennikID;
		protected bool readOnly;
		private int _toExcludeDziId;

		private static readonly object ReadOnlyChangedEventKey = new object();

		public OpDziennikControl()
		{
			AutoScaleMode = AutoScaleMode.None;
			InitializeComponent();
		}

		public override void Initialize()
		{
			base.Initialize();
		}

		/// <summary>
		/// Skipped in the designer, so no presenter or data source is created at design time.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			if( !DesignModeCheck.DesignMode )
			{
				Init();
			}
		}

		/// <summary>
		/// A stored DziennikId takes precedence over Symbol. With no ID, a stored Symbol is selected,
		/// otherwise the presenter's empty-item text.
		/// </summary>
		protected void Init()
		{
			uxDziennikDropDown.DataSource = Presenter.DataSource();
			if( dziennikID.HasValue )
				DziennikId = dziennikID;
			else if( !string.IsNullOrEmpty( symbol ) )
				Symbol = symbol;
			else
				Symbol = Presenter.EmptyItemText;
		}

		/// <summary>
		/// Created on first access; ToExcludeDziId is copied only then, so it has to be set before
		/// OnLoad or any other first use.
		/// </summary>
		public DziennikiDataSource Presenter
		{
			get
			{
				if( presenter == null )
				{
					presenter = new DziennikiDataSource();
					presenter.ToExcludeDziId = _toExcludeDziId;
				}
				return presenter;
			}
		}

		public int ToExcludeDziId
		{
			get { return _toExcludeDziId; }
			set { _toExcludeDziId = value; }
		}

		public OpDropDown DziennikDropDown
		{
			get { return uxDziennikDropDown; }
		}

		public OpLabel DziennikLabel
		{
			get { return uxDziennikLabel; }
		}

		public DziennikItem SelectedItem
		{
			get { return uxDziennikDropDown.SelectedItem as DziennikItem; }
			set { uxDziennikDropDown.SelectedItem = value; }
		}

		public string SymbolDziennika
		{
			get
			{
				var item = SelectedItem;
				return item != null ? item.Nazwa : "";
			}
		}

		[Category( "Konfiguracja" ), Description( "DziID" ), Bindable( true )]
		public long? DziennikId
		{
			// Never null: design mode, no selection, or a selection that isn't a DziennikItem all
			// give 0.
			get
			{
				if( DesignModeCheck.DesignMode ) return 0L;
				if( uxDziennikDropDown.SelectedItem == null ) return 0L;

				var item = uxDziennikDropDown.SelectedItem as DziennikItem;
				if( item == null ) return 0L;

				return (long)item.ID;
			}
			set
			{
				dziennikID = value;
				// Before the presenter exists the value is only stored, and Init applies it later.
				if( presenter == null ) return;
				uxDziennikDropDown.SelectedItem = presenter.DziennikItemFromID( dziennikID );
			}
		}

		[Category( "Konfiguracja" ), Description( "Symbol Dziennika Księgowego" ), Bindable( true )]
		public string Symbol
		{
			// Returns the last assigned symbol, not the current selection; SymbolDziennika reads
			// the selected item's Nazwa instead.
			get
			{
				if( DesignModeCheck.DesignMode ) return "";
				return symbol;
			}
			set
			{
				symbol = value;
				if( presenter == null ) return;
				uxDziennikDropDown.SelectedItem = presenter.DziennikItemFromSymbol( symbol );
			}
		}

		public long OkresObrachunkowyID
		{
			get
			{
				if( DesignModeCheck.DesignMode ) return 0L;
				if( presenter == null ) return 0L;
				return presenter.OkresObrachunkowyID;
			}
			// Ignored until the presenter exists; otherwise Init reloads the list for the new
			// period and reselects the stored ID or symbol.
			set
			{
				if( presenter == null ) return;
				presenter.OkresObrachunkowyID = value;
				Init();
			}
		}

		[Category( "Behavior" ), Description( "Tryb tylko do odczytu został zmieniony." )]
		public event EventHandler ReadOnlyChanged
		{
			add { Events.AddHandler( ReadOnlyChangedEventKey, value ); }
			remove { Events.RemoveHandler( ReadOnlyChangedEventKey, value ); }
		}

		protected void OnReadOnlyChanged( EventArgs e )
		{
			var handler = Events[ ReadOnlyChangedEventKey ] as EventHandler;
			if( handler != null )
			{
				handler( this, e );
			}
		}

		[Category( "Behavior" ), Description( "Tryb tylko do odczytu." ), DefaultValue( false )]
		public bool ReadOnly
		{
			get { return readOnly; }
			set
			{
				// Returning on an unchanged value means ReadOnlyChanged fires only on a real
				// change.
				if( readOnly == value ) return;

				uxDziennikDropDown.ReadOnly = value;
				uxDziennikLabel.Enabled = !value;
				readOnly = value;
				OnReadOnlyChanged( EventArgs.Empty );
			}
		}

		[Browsable( true ), Category( "Konfiguracja" ), EditorBrowsable( EditorBrowsableState.Always )]
		public Point DropBoxLocation
		{
			get { return uxDziennikDropDown.Location; }
			set
			{
				// Re-parents the drop-down to this control before moving it, so the location is in
				// this control's coordinates.
				uxDziennikDropDown.Parent = this;
				uxDziennikDropDown.Location = value;
			}
		}

		[Browsable( true ), Category( "Konfiguracja" ), EditorBrowsable( EditorBrowsableState.Always )]
		public Point LabelLocation
		{
			get { return uxDziennikLabel.Location; }
			set
			{
				// Same re-parenting as DropBoxLocation, applied to the label.
				uxDziennikLabel.Parent = this;
				uxDziennikLabel.Location = value;
			}
		}

		[Browsable( true ), Category( "Konfiguracja" ), EditorBrowsable( EditorBrowsableState.Always )]
		public string LabelText
		{
			get { return uxDziennikLabel.Text; }
			set { uxDziennikLabel.Text = value; }
		}
	}
}
