// PlaceholderLayout: the plainest layout in place of the one the forms' missing .resx files hold, for
// PlaceholderComponentResourceManager (see there). A component the designer code hands to ApplyResources gets its
// name's words as an empty Text, Caption or Description (controls: only where the text is a caption, not an
// editor's value), a control its tab order (the designer's order), and grid and tree columns are made visible (in
// that order). Once a form is shown (and again when such a control joins it later), the controls handed to
// ApplyResources are stacked in that order in their forms, user controls, panels, group boxes and pages, below and
// beside docked siblings, in columns of at most MaxColumnHeight; labels, buttons, check boxes and radio groups get
// the width of their texts, grids and trees room for rows, text areas room for a few lines, controls of no size a
// small one; and each container, else the control that sizes it (a tab control, a wizard, the form), grows to hold
// what it holds. Docked controls and controls the designer code did not hand to ApplyResources stay where they are.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Properties
{
	internal static class PlaceholderLayout
	{
		private const int Margin = 8;
		private const int Spacing = 6;
		private const int MaxColumnHeight = 560;
		private static readonly Size DataViewSize = new Size(400, 200);
		private static readonly Size NoSizeOfItsOwn = new Size(100, 20);
		private static readonly Size TextAreaSize = new Size(360, 80);

		private sealed class Order
		{
			public int Value;
		}

		private sealed class FormState
		{
			public bool Shown;
			public bool Pending;
		}

		private static readonly ConditionalWeakTable<object, Order> Recorded = new ConditionalWeakTable<object, Order>();
		private static readonly ConditionalWeakTable<Form, FormState> Forms = new ConditionalWeakTable<Form, FormState>();
		private static int next;

		/// <summary>What ApplyResources gives a component whose resources are missing.</summary>
		public static void Apply(object value, string objectName)
		{
			if (value == null)
				return;
			bool root = objectName == "$this";
			string words = Words(root ? value.GetType().Name : objectName);
			bool first = !Recorded.TryGetValue(value, out Order order);
			if (first)
				Recorded.Add(value, order = new Order { Value = ++next });
			if (!(value is Control) && !(value is ToolStripControlHost) || ShowsTextAsCaption(value as Control))
			{
				SetCaption(value, "Text", words);
				SetCaption(value, "Caption", words);
				SetCaption(value, "Description", words);
			}
			if (value is DevExpress.XtraGrid.Columns.GridColumn gridColumn && !gridColumn.Visible)
				gridColumn.Visible = true;
			if (value is DevExpress.XtraTreeList.Columns.TreeListColumn treeColumn && !treeColumn.Visible)
				treeColumn.Visible = true;
			if (value is Control control && first)
			{
				if (!root)
					control.TabIndex = order.Value;
				if (control is Form form)
					Watch(form);
				else
					control.ParentChanged += (sender, e) => Watch(((Control)sender).FindForm());
			}
		}

		/// <summary>A name's words: "uxOperatorTextbox" gives "Operator Textbox", "label_connectInfo" "label connect Info".</summary>
		public static string Words(string name)
		{
			if (string.IsNullOrEmpty(name))
				return name;
			if (name.StartsWith("ux") && name.Length > 2 && (char.IsUpper(name[2]) || name[2] == '_'))
				name = name.Substring(2);
			var text = new StringBuilder();
			for (int i = 0; i < name.Length; i++)
			{
				char c = name[i];
				if (c == '_' || c == '.')
				{
					text.Append(' ');
					continue;
				}
				if (i > 0 && char.IsUpper(c) && (char.IsLower(name[i - 1]) || i + 1 < name.Length && char.IsLower(name[i + 1]) && char.IsUpper(name[i - 1])))
					text.Append(' ');
				text.Append(c);
			}
			return Regex.Replace(text.ToString(), " +", " ").Trim();
		}

		/// <summary>Controls whose Text is a caption (for the others, edits, it is their value).</summary>
		private static bool ShowsTextAsCaption(Control control) =>
			control is Form || control is Label || control is ButtonBase || control is GroupBox || control is TabPage
			|| control is DevExpress.XtraEditors.LabelControl || control is DevExpress.XtraEditors.BaseButton
			|| control is DevExpress.XtraEditors.CheckEdit || control is DevExpress.XtraEditors.GroupControl
			|| control is DevExpress.XtraWizard.BaseWizardPage;

		private static void SetCaption(object value, string property, string words)
		{
			PropertyInfo info = value.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance, null, typeof(string), Type.EmptyTypes, null);
			if (info != null && info.CanRead && info.CanWrite && info.GetIndexParameters().Length == 0 && string.IsNullOrEmpty((string)info.GetValue(value)))
				info.SetValue(value, words);
		}

		private static bool IsRecorded(Control control) => Recorded.TryGetValue(control, out _);

		private static int OrderOf(Control control) => Recorded.TryGetValue(control, out Order order) ? order.Value : int.MaxValue;

		/// <summary>Lays the form out once it is shown, and again when a recorded control joins it later.</summary>
		private static void Watch(Form form)
		{
			if (form == null)
				return;
			if (!Forms.TryGetValue(form, out FormState state))
			{
				Forms.Add(form, state = new FormState());
				form.Shown += (sender, e) =>
				{
					state.Shown = true;
					Layout(form);
				};
			}
			if (state.Shown && !state.Pending && form.IsHandleCreated)
			{
				state.Pending = true;
				form.BeginInvoke((Action)(() =>
				{
					state.Pending = false;
					Layout(form);
				}));
			}
		}

		private static void Layout(Form form)
		{
			if (!form.IsDisposed)
				Arrange(form);
		}

		/// <summary>Containers that this layout stacks (the others place their children themselves).</summary>
		private static bool Stacks(Control control) =>
			control is Form || control is UserControl || control is GroupBox || control is Panel && !Flows(control)
			|| control is DevExpress.XtraEditors.XtraScrollableControl || control is DevExpress.XtraEditors.HtmlContentControl;

		private static bool Flows(Control control) => control is FlowLayoutPanel || control is TableLayoutPanel;

		/// <summary>Lays out the children first, then the control's own recorded children, then fits it.</summary>
		private static void Arrange(Control control)
		{
			foreach (Control child in control.Controls.Cast<Control>().ToArray())
				Arrange(child);
			if (!IsRecorded(control))
				return;
			Control parent = control.Parent;
			if (parent != null && control.Dock == DockStyle.None && (Stacks(parent) || Flows(parent)))
				MakeShow(control);
			Size deficit;
			if (Stacks(control))
				deficit = Stack(control);
			else if (Flows(control))
				deficit = control.GetPreferredSize(Size.Empty) - control.Size;
			else
				return;
			if (deficit.Width <= 0 && deficit.Height <= 0)
				return;
			if (parent != null && !(control is Form) && !Stacks(parent) && !Flows(parent))
			{
				// A page: its parent sizes all its pages alike, so the parent grows by what the page lacks over the
				// largest of them.
				Size largest = parent.Controls.Cast<Control>().Where(page => IsRecorded(page) && (Stacks(page) || Flows(page)))
					.Aggregate(control.Size, (size, page) => new Size(Math.Max(size.Width, page.Width), Math.Max(size.Height, page.Height)));
				Grow(parent, deficit + (control.Size - largest));
			}
			else
				Grow(control, deficit);
		}

		/// <summary>
		/// Stacks the recorded, undocked children in their order, below and beside the docked ones; gives what the
		/// container lacks to hold them.
		/// </summary>
		private static Size Stack(Control container)
		{
			List<Control> children = container.Controls.Cast<Control>()
				.Where(child => child.Dock == DockStyle.None && IsRecorded(child)).OrderBy(OrderOf).ToList();
			if (children.Count == 0)
				return Size.Empty;
			Rectangle area = container.DisplayRectangle;
			foreach (Control docked in container.Controls.Cast<Control>().Where(child => child.Dock != DockStyle.None && child.Dock != DockStyle.Fill))
			{
				switch (docked.Dock)
				{
					case DockStyle.Top: area.Y += docked.Height; area.Height -= docked.Height; break;
					case DockStyle.Bottom: area.Height -= docked.Height; break;
					case DockStyle.Left: area.X += docked.Width; area.Width -= docked.Width; break;
					case DockStyle.Right: area.Width -= docked.Width; break;
				}
			}
			// Children the designer code placed itself stay: the stack starts below them.
			int top = container.Controls.Cast<Control>().Where(child => child.Dock == DockStyle.None && !IsRecorded(child))
				.Select(child => child.Bottom).DefaultIfEmpty(area.Top).Max();
			int x = area.Left + Margin, y = Math.Max(area.Top, top) + Margin, columnTop = y, columnWidth = 0, right = x, bottom = y;
			foreach (Control child in children)
			{
				if (y > columnTop && y + child.Height > columnTop + MaxColumnHeight)
				{
					x += columnWidth + Spacing;
					y = columnTop;
					columnWidth = 0;
				}
				child.Location = new Point(x, y);
				y += child.Height + Spacing;
				columnWidth = Math.Max(columnWidth, child.Width);
				right = Math.Max(right, child.Right);
				bottom = Math.Max(bottom, child.Bottom);
			}
			return new Size(right + Margin - area.Right, bottom + Margin - area.Bottom);
		}

		/// <summary>
		/// Makes a label, button or check box wide enough for its text, a radio group for its items, a grid or tree big
		/// enough for rows, a text area for a few lines, a control of no size of its own a small one.
		/// </summary>
		private static void MakeShow(Control control)
		{
			if (control is DevExpress.XtraGrid.GridControl || control is DevExpress.XtraTreeList.TreeList)
			{
				control.Size = new Size(Math.Max(control.Width, DataViewSize.Width), Math.Max(control.Height, DataViewSize.Height));
				return;
			}
			if (control is DevExpress.XtraEditors.MemoEdit)
			{
				control.Size = new Size(Math.Max(control.Width, TextAreaSize.Width), Math.Max(control.Height, TextAreaSize.Height));
				return;
			}
			if (control is DevExpress.XtraEditors.RadioGroup radio)
			{
				var items = radio.Properties.Items.Cast<DevExpress.XtraEditors.Controls.RadioGroupItem>().ToList();
				int columns = radio.Properties.Columns > 0 ? radio.Properties.Columns : Math.Max(1, items.Count);
				int rows = Math.Max(1, (items.Count + columns - 1) / columns);
				int item = items.Select(i => TextRenderer.MeasureText(i.Description ?? string.Empty, radio.Font).Width + 28).DefaultIfEmpty(60).Max();
				radio.Size = new Size(Math.Max(radio.Width, columns * item + 8), Math.Max(radio.Height, rows * 24 + 4));
				return;
			}
			if (!ShowsTextAsCaption(control) || string.IsNullOrEmpty(control.Text))
			{
				if (control.Width < 16 || control.Height < 8)
					control.Size = new Size(Math.Max(control.Width, NoSizeOfItsOwn.Width), Math.Max(control.Height, NoSizeOfItsOwn.Height));
				return;
			}
			Size text = TextRenderer.MeasureText(control.Text, control.Font);
			int extra = control is ButtonBase || control is DevExpress.XtraEditors.BaseButton ? 24
				: control is DevExpress.XtraEditors.CheckEdit || control is CheckBox || control is RadioButton ? 28 : 8;
			control.Size = new Size(Math.Max(control.Width, text.Width + extra), Math.Max(control.Height, text.Height + 4));
		}

		/// <summary>
		/// Grows the control; what its parent does not let it take (a docked control, a page) the parent takes, up to
		/// the form.
		/// </summary>
		private static void Grow(Control control, Size deficit)
		{
			deficit = new Size(Math.Max(deficit.Width, 0), Math.Max(deficit.Height, 0));
			if (deficit.IsEmpty)
				return;
			Size before = control.Size;
			control.Size = before + deficit;
			control.Parent?.PerformLayout();
			Size rest = deficit - (control.Size - before);
			if (!(control is Form) && control.Parent != null && (rest.Width > 0 || rest.Height > 0))
				Grow(control.Parent, rest);
		}
	}
}
