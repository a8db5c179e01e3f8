/*
 * Walks a WinForms control tree depth-first to collect, test or act on controls, starting from one
 * parent control or a form. Searches started through FindAll can widen their starting set with a
 * form's MDI children, its active MDI child and its owned forms. Results gather in the shared
 * resultControls list, which each collecting method resets before recursing, so one traverser runs
 * one collection at a time. The nested ControlIndexPath orders controls by their chain of TabIndex
 * values, which picks the first control with a validation error in tab order. ShowControl then
 * expands groups and switches tab pages so that control can be brought into view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Inner;

namespace Optima.Common.View.WinForms.Settings.Common
{
	public class ControlRecursiveTraverser
	{
		/// <summary>
		/// A control's position given as the TabIndex of each ancestor from the outermost down, for
		/// example 0.2.1; used as a sortable dictionary key.
		/// </summary>
		private struct ControlIndexPath: IComparable<ControlIndexPath>
		{
			private readonly int[] indexes;
			private static readonly char sep = '.';

			/// <summary>
			/// Parses a dotted string such as "1.3.0" into [1, 3, 0]; int.Parse throws on a part
			/// that is not a number.
			/// </summary>
			private ControlIndexPath( string locStr )
			{
				this.indexes = locStr.Split( sep ).Select( s => int.Parse( s ) ).ToArray();
			}

			private ControlIndexPath( params int[] indexes )
			{
				this.indexes = indexes;
			}

			public static ControlIndexPath FromControl( Control c )
			{
				return FromControlUpTo( c, null );
			}

			/// <summary>
			/// Climbs from c through its parents, inserting at the front so the outermost index
			/// comes first; parent's own TabIndex is included, and a null parent climbs to the top.
			/// </summary>
			public static ControlIndexPath FromControlUpTo( Control c, Control parent )
			{
				var locs = new List<int>();

				while( c != null )
				{
					locs.Insert(0, c.TabIndex);
					c = c == parent ? null : c.Parent;
				}
				return new ControlIndexPath( locs.ToArray() );
			}

			public override bool Equals(object obj)
			{
				if (obj is ControlIndexPath)
				{
					ControlIndexPath ls = (ControlIndexPath) obj;
					// Equal only when both paths have the same length and no position differs.
					return this.indexes.Length == ls.indexes.Length
					    && !this.indexes.Where( (t, i) => t != ls.indexes[i] ).Any();
				}
				else
					return false;
			}

			public override int GetHashCode()
			{
				// XOR ignores order, so 1.2 and 2.1 share a hash; Equals still tells them apart.
				return indexes.Aggregate((i1, i2) => i1 ^ i2);
			}

			#region IComparable<ControlIndexPath> Members

			/// <summary>
			/// Compares position by position, with a prefix sorting first: 1.2 vs 1.3 gives Sign(2
			/// - 3) = -1; 1.2.0 vs 1.2 reaches i = 2 &gt; lastI = 1 and gives 1; 1.2 vs 1.2.0
			/// leaves the loop with lastI + 1 = 3 &gt; 2 and gives -1.
			/// </summary>
			public int CompareTo( ControlIndexPath other )
			{
				var maxI = indexes.Length;
				var lastI = other.indexes.Length - 1;
				for( int i = 0; i < maxI; i++ )
				{
					if( i > lastI )
					{
						return 1;
					}
					if( indexes[i] != other.indexes[i] )
					{
						return Math.Sign( indexes[i] - other.indexes[i] );
					}
				}
				if( lastI + 1 > maxI )
					return -1;
				else
					return 0;
			}

			#endregion

			public override string ToString()
			{
				return string.Join(sep.ToString(), indexes.Select(i => i.ToString()).ToArray());
			}
		}

		/// <summary>
		/// TraverseOwnedForms is defined as both MDI bits together, and All has the same value.
		/// </summary>
		[Flags]
		public enum FormTraverseOptions
		{
			Standard = 0,
			TraverseActiveMdiChild = 1,
			TraverseMdiChildren = 2,
			TraverseOwnedForms = TraverseActiveMdiChild | TraverseMdiChildren,
			All = TraverseOwnedForms
		}

		private readonly Control parent;
		private readonly Form parentForm;
		private readonly FormTraverseOptions formTraverseOptions;
		private ICollection<Control> resultControls;

		/// <summary>
		/// Options stay Standard and parentForm stays null, so the searches start only from
		/// parent's direct children.
		/// </summary>
		public ControlRecursiveTraverser( Control parent )
		{
			formTraverseOptions = FormTraverseOptions.Standard;
			this.parent = parent;
		}

		public ControlRecursiveTraverser( Form parent, FormTraverseOptions traverseOptions )
			: this( (Control) parent )
		{
			this.parentForm = parent;
			this.formTraverseOptions = traverseOptions;
		}

		/// <summary>
		/// Returns parent itself followed by every descendant in depth-first preorder, with no
		/// filtering.
		/// </summary>
		public ICollection<Control> GetControls()
		{
			resultControls = new List<Control>();

			resultControls.Add( parent );

			FindAll( parent );

			return resultControls;
		}

		/// <summary>
		/// Matching controls come from the starting set and below, but never parent itself; a
		/// control that does not match is always descended into, while a matching one is descended
		/// into only when traverseAllHierarchy is true.
		/// </summary>
		public ICollection<Control> FindAll(Predicate<Control> predicate, bool traverseAllHierarchy)
		{
			this.resultControls = new List<Control>();

			FindAll( GetRootControls(), predicate, traverseAllHierarchy );

			return resultControls;
		}

		/// <summary>
		/// Same search, but whether to descend into a matching control is decided per control by
		/// the second predicate.
		/// </summary>
		public ICollection<Control> FindAll(
			Predicate<Control> predicate, Predicate<Control> predicateTraverseAllHierarchy)
		{
			this.resultControls = new List<Control>();

			FindAll(GetRootControls(), predicate, predicateTraverseAllHierarchy);

			return resultControls;
		}

		/// <summary>
		/// Starts from parent's children; TraverseMdiChildren adds every MDI child, otherwise
		/// TraverseActiveMdiChild adds only the active child if there is one, and owned forms are
		/// added afterwards. Union and Distinct keep each control once.
		/// </summary>
		private IEnumerable<Control> GetRootControls()
		{
			IEnumerable<Control> controls = parent.Controls.Cast<Control>();

			if (parentForm != null)
			{
				if (formTraverseOptions.ContainsFlag(FormTraverseOptions.TraverseMdiChildren))
				{
					controls = controls.Union(parentForm.MdiChildren);
				}
				else if (formTraverseOptions.ContainsFlag(FormTraverseOptions.TraverseActiveMdiChild))
				{
					if (parentForm.ActiveMdiChild != null)
						controls = controls.Union(new Control[] {parentForm.ActiveMdiChild});
				}

				if (formTraverseOptions.ContainsFlag(FormTraverseOptions.TraverseOwnedForms))
				{
					controls = controls.Union(parentForm.OwnedForms);
				}
			}

			return controls.Distinct();
		}

		/// <summary>
		/// True if any descendant matches, not counting parent itself; Any stops at the first hit.
		/// </summary>
		public bool Contains(Predicate<Control> predicate)
		{
			return PrivateContains( parent, predicate );
		}

		/// <summary>
		/// Visits parent and then every descendant in preorder; a null predicate applies the action
		/// to every control.
		/// </summary>
		public void ForEach(Predicate<Control> predicate, Action<Control> action)
		{
			PrivateForEach( parent, predicate, action );
		}


		public Control FirstControlWithNotEmptyErrorText
		{
			get
			{
				return FindFirstControlWithErrorText( parent, new VisibilityManager());
			}
		}

		public void ShowAndSelectControl(Control control)
		{
			ShowControl(control);
			// Select is attempted only when ShowControl has made the control visible.
			if (control.Visible)
			{
				control.Select();
			}
		}

		public void ShowControl(Control control)
		{
			// When the owning OpForm has focus moves locked, nothing is expanded or switched.
			var form = (parentForm ?? control.FindForm()) as OpForm;
			if (form != null && form.IsFocusMoveLocked)
			{
				return; 
			}
			// Every ancestor is handled, so each collapsed OpGroup is expanded and each enclosing
			// OpTabPage becomes the selected page of its OpTabControl, including nested tabs.
			for (Control c = control; c != null; c = c.Parent)
			{
				if (c is OpGroup && (c as OpGroup).IsCollapsed)
				{
					(c as OpGroup).CollapsingChange(false);
				}
				else if (c is OpTabPage && c.Parent != null && c.Parent is OpTabControl)
				{
					(c.Parent as OpTabControl).SelectedTabPage = (c as OpTabPage);
				}
			}
		}

		/// <summary>
		/// Candidates are visible BaseEdit controls with ErrorText, found anywhere below the
		/// starting set. With several, they are keyed by TabIndex path relative to parent and the
		/// smallest path wins; for example 0.1.5 beats 0.3 because 1 &lt; 3 at the second position.
		/// </summary>
		private Control FindFirstControlWithErrorText(Control parent, VisibilityManager visManager)
		{
			Control[] shadowFillingEditors = FindAll(c => IsShadowFillingEditor(c, visManager), true).Distinct().ToArray();
			if (shadowFillingEditors.Count() > 1)
			{
				// Of candidates with identical TabIndex paths, the first found stands for the path.
				Dictionary<ControlIndexPath, Control> d = shadowFillingEditors.GroupBy( c => ControlIndexPath.FromControlUpTo( c, parent ) )
					.ToDictionary( g => g.Key, g => g.First() );
				List<ControlIndexPath> l = d.Keys.ToList();
				l.Sort();
				return d[l.First()];

			}
			else
			{
				return shadowFillingEditors.FirstOrDefault();
			}
		}

		private bool IsShadowFillingEditor( Control c, VisibilityManager visManager )
		{
			BaseEdit e = c as BaseEdit;
			return e != null 
				&& !string.IsNullOrEmpty( e.ErrorText) 
				&& visManager.GetRealVisibility( c );
		}

		/// <summary>
		/// Preorder search that includes parent itself; Select is lazy, so FirstOrDefault stops at
		/// the first child subtree that yields a match.
		/// </summary>
		public Control FirstControl(Control parent, Predicate<Control> predicate)
		{
			if( predicate( parent ) )
			{
				return parent;
			}
			else
			{
				return parent.Controls.Cast<Control>().Select( control => FirstControl( control, predicate ) )
					.FirstOrDefault( resultControl => resultControl != null );
			}
		}

		private void FindAll( Control parent )
		{
			foreach( Control control in parent.Controls )
			{
				resultControls.Add( control );
				FindAll( control );
			}
		}

		private bool PrivateContains(Control parent, Predicate<Control> predicate)
		{
			return parent.Controls.Cast<Control>().Any( control => predicate( control ) || PrivateContains( control, predicate ) );
		}

		/// <summary>
		/// When a control matches and traverseAllHierarchy is false, its subtree is skipped, so
		/// nested matches below it are not collected.
		/// </summary>
		private void FindAll(IEnumerable<Control> parent, Predicate<Control> predicate, bool traverseAllHierarchy)
		{
			foreach (Control control in parent)
			{
				if (predicate(control))
				{
					resultControls.Add(control);
					if (traverseAllHierarchy)
					{
						FindAll(control.Controls.Cast<Control>(), predicate, traverseAllHierarchy);
					}
				}
				else
				{
					FindAll(control.Controls.Cast<Control>(), predicate, traverseAllHierarchy);
				}
			}
		}

		private void FindAll(IEnumerable<Control> parent, Predicate<Control> predicate,
			Predicate<Control> predicateTraverseAllHierarchy)
		{
			foreach (Control control in parent)
			{
				if (predicate(control))
				{
					resultControls.Add(control);
					if (predicateTraverseAllHierarchy(control))
					{
						FindAll(control.Controls.Cast<Control>(), predicate, predicateTraverseAllHierarchy);
					}
				}
				else
				{
					FindAll(control.Controls.Cast<Control>(), predicate, predicateTraverseAllHierarchy);
				}
			}
		}

		private void PrivateForEach( Control parent, Predicate<Control> predicate, Action<Control> action )
		{
			// A null control ends that branch without acting.
			if( parent != null )
			{
				if (predicate == null || predicate(parent))
				{
					action( parent );
				}

				foreach (Control control in parent.Controls)
				{
					PrivateForEach(control, predicate, action);
				}
			}
		}
	}
}
