/*
 * Scheduler resource checklist that raises CheckedItemChanged on each check toggle and supports
 * Shift-click range checking. _checkedItems holds only the most recently checked index, which
 * anchors the range. CheckOnlyOneItem and CheckItems set checks by item text. The checked items
 * can be read as strings or as a comma-joined list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraScheduler.UI;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Controls
{
	[ToolboxItem( true )]
	public class OpResourcesCheckedListBoxControl : ResourcesCheckedListBoxControl
	{
		List<int> _checkedItems = new List<int>();
		/// <summary>
		/// Set while a Shift range is being filled, so any CheckSingle call during the fill returns
		/// at once.
		/// </summary>
		bool _autocheckingInProgress;

		public OpResourcesCheckedListBoxControl()
			: base()
		{ }

		private static readonly object CheckedItemChangedEventKey = new object();

		[Category( "Behavior" ), Description( "Zmieniono zaznaczenie pozycji." )]
		public event EventHandler CheckedItemChanged
		{
			add { Events.AddHandler( CheckedItemChangedEventKey, value ); }
			remove { Events.RemoveHandler( CheckedItemChangedEventKey, value ); }
		}

		protected void OnCheckedItemChanged( EventArgs e )
		{
			var handler = Events[ CheckedItemChangedEventKey ] as EventHandler;
			if( handler != null )
			{
				handler( this, e );
			}
		}

		/// <summary>
		/// The event fires before the range logic runs, so handlers see the state before any Shift
		/// fill.
		/// </summary>
		protected override void OnChangeCheck( int index )
		{
			base.OnChangeCheck( index );
			OnCheckedItemChanged( EventArgs.Empty );
			CheckSingle( index );
		}

		private void CheckSingle( int a )
		{
			if( _autocheckingInProgress ) return;

			if( _checkedItems.Count == 1 )
			{
				// Only Shift alone counts. With the anchor at 2 and a Shift-click on 5, indices 2,
				// 3 and 4 are checked here and 5 by the click itself; either direction covers both
				// ends because the anchor is already checked.
				if( ModifierKeys == Keys.Shift )
				{
					var fromA = _checkedItems[ 0 ];
					var toB = a;
					var max = Math.Max( fromA, toB );
					var min = Math.Min( fromA, toB );
					_autocheckingInProgress = true;
					for( var i = min; i < max; i++ )
					{
						SetItemCheckState( i, CheckState.Checked );
					}
					_autocheckingInProgress = false;
				}
			}

			CheckingStateChanged( a );
		}

		private void CheckingStateChanged( int a )
		{
			// Unchecking leaves the anchor as it was; a checked item replaces it.
			if( !GetItemChecked( a ) ) return;
			_checkedItems.Clear();
			_checkedItems.Add( a );
		}

		public void CheckOnlyOneItem( string name )
		{
			// IsInAutoCheckMode reads true for as long as this method is changing checks.
			IsInAutoCheckMode = true;

			// jesli nie podana nazwa lub nie zostanie odnalezione
			// to zaznaczony bedzie pierwszy element listy;
			UnCheckAll();
			bool isAnyItemChecked = false;

			for( int i = 0; i < ItemCount; i++ )
			{
				if( !string.Equals( name, Items[ i ].ToString() ) )
				{
					continue;
				}

				SetItemChecked( i, true );
				isAnyItemChecked = true;
				CheckingStateChanged( i );

				break;
			}

			// Guards the fallback, so an empty list leaves nothing checked and the anchor
			// unchanged.
			if( !isAnyItemChecked
			&& ItemCount > 0 )
			{
				SetItemChecked( 0, true );
				CheckingStateChanged( 0 );
			}

			IsInAutoCheckMode = false;
		}

		/// <summary>
		/// Items are matched by text, and each item gets an explicit checked or unchecked state;
		/// the last checked index becomes the anchor. A null list changes nothing.
		/// </summary>
		public void CheckItems( IList<string> checkedItemCollection )
		{
			if( checkedItemCollection == null ) return;
			IsInAutoCheckMode = true;

			for( int i = 0; i < ItemCount; i++ )
			{
				var isChecked = checkedItemCollection.Any( item => item.ToString()
					.Equals( Items[ i ].ToString() ) );

				SetItemChecked( i, isChecked );
				CheckingStateChanged( i );
			}

			IsInAutoCheckMode = false;
		}

		public string CommaDelimitedList
		{
			get { return CheckedItemsIdList.ToListWithComma(); }
		}

		public bool IsInAutoCheckMode { get; set; }

		public IList<string> CheckedItemsIdList
		{
			get
			{
				// uwaga - tworzenie listy idków pozycji - bedzie zawierac aktulanie zaznaczone pozycje

				IList<string> checkedItemIdCollection = new List<string>( CheckedItems.Count );

				foreach( var item in CheckedItems )
				{
					checkedItemIdCollection.Add( item.ToString() );
				}

				return checkedItemIdCollection;
			}
		}

		public bool AllItemsAreChecked
		{
			// True for an empty list, since both counts are zero.
			get { return Items.Count == CheckedItems.Count; }
		}
	}
	
}
