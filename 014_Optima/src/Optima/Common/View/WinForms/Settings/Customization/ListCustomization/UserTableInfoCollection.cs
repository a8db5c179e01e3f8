/*
 * Keeps UserTableInfo items in a bindable list whose Index values stay a gapless sequence starting
 * at 1. An added item without an index gets the next number, changing one item's Index shifts the
 * items between its old and new positions, and removing an item closes the gap. Writes made during
 * this renumbering are kept from starting another round by the _indexing counter.
 * GetTablesExpression joins the items' expressions in Index order.
 */
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Optima.Common.View.WinForms.Settings.Customization.ListCustomization
{
	[XmlType]
	public class UserTableInfoCollection : BindingList<UserTableInfo>
	{
		/// <summary>
		/// Counts nested renumbering passes; above zero, list notifications are ignored.
		/// </summary>
		private int _indexing;

		/// <summary>
		/// Index of the item being removed, recorded before removal for OnItemRemoved.
		/// </summary>
		private int _removedIndex;

		public string GetTablesExpression()
		{
			StringBuilder sb = new StringBuilder();

			// Sorting by Index, not list position, so the output follows the user's ordering.
			foreach (UserTableInfo table in this.OrderBy(table => table.Index))
			{
				if (sb.Length > 0) sb.Append(System.Environment.NewLine);
				sb.Append(table.FullExpression);
			}
			return sb.ToString();
		}

		public UserTableInfoCollection()
		{
			_indexing = 0;
		}

		private bool IsIndexing
		{
			get { return _indexing > 0; }
		}

		protected override void OnListChanged(ListChangedEventArgs e)
		{
			// While renumbering, every notification is dropped, including the base event, so Index
			// writes made by this class do not start another reindex.
			if (!IsIndexing)
			{
				switch (e.ListChangedType)
				{
					case ListChangedType.ItemChanged:
						OnItemChanged(this[e.NewIndex], e.PropertyDescriptor);
						break;
					case ListChangedType.ItemDeleted:
						OnItemRemoved(e.NewIndex);
						break;
				}

				base.OnListChanged(e);

				// Handled after the base event has been raised for the new item.
				if (e.ListChangedType == ListChangedType.ItemAdded) OnItemAdded(this[e.NewIndex]);
			}
		}

		private void OnItemAdded(UserTableInfo item)
		{
			if (!item.IndexSet)
			{
				_indexing++;
				// Count already includes the new item, so the first item gets 1 and the third gets
				// 3.
				item.Index = this.Count;
				_indexing--;
			}
			
		}
		private void OnItemChanged(UserTableInfo item, PropertyDescriptor prop)
		{
			if (prop != null && prop.Name == "Index")
				reindex(item);
		}
		protected override void RemoveItem(int index)
		{
			// Read here because by the time ItemDeleted reaches OnItemRemoved the item is gone
			// from the list.
			_removedIndex = this[index].Index;
			base.RemoveItem(index);
		}

		private void OnItemRemoved(int idx)
		{
			// Moving down with no upper bound lowers every index above the removed item's index:
			// removing index 2 turns indexes 3 and 4 into 2 and 3.
			correctIndexes(null, true, int.MaxValue, _removedIndex);
		}

		void reindex(UserTableInfo item)
		{
			int newIndex = item.Index, oldIndex = item.GetPreviousIndex();
			if (newIndex == oldIndex) return;

			bool movingDown = newIndex > oldIndex;

			correctIndexes(item, movingDown, newIndex, oldIndex);
		}

		/// <summary>
		/// The moved item is excluded. Moving down from 2 to 4 turns indexes 3 and 4 into 2 and 3;
		/// moving up from 4 to 2 turns indexes 2 and 3 into 3 and 4.
		/// </summary>
		private void correctIndexes(UserTableInfo item, bool movingDown, int newIndex, int oldIndex)
		{
			_indexing++;
			foreach (UserTableInfo t in this)
				if (t != item)
				{
					if (movingDown)
					{
						if (t.Index <= newIndex && t.Index > oldIndex)
							t.Index--;
					}
					else
					{
						if (t.Index >= newIndex && t.Index < oldIndex)
							t.Index++;
					}
				}
			_indexing--;
		}
	}
}
