/*
 * Adds smart-tag commands to an OpSublistManager that generate its companion controls on the form
 * being designed. The nested action list fetches the designer host, selection, component-change
 * and action UI services. Its commands appear only while the manager still lacks a sublist or any
 * of its three buttons. CreateGrid and CreateTree each run inside one designer transaction and do
 * four things: create a sublist and whichever buttons are missing, place them at fixed bounds on
 * the root form, link them back to the manager, and select them. A ComponentRemoving handler
 * clears the manager's link to any linked control that gets deleted.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Sublists;
using Optima.Common.View.WinForms.Controls;
using PropertyHelpers;
using Padding = System.Windows.Forms.Padding;
using Size = System.Drawing.Size;
using Rectangle = System.Drawing.Rectangle;
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Design.Designers {
	[Localizable(false),]
	public class OpSublistManagerDesigner : ComponentDesigner {
		/// <summary>
		/// Null when the designed component is not an OpSublistManager.
		/// </summary>
		protected OpSublistManager SublistManager {
			get {
				return base.Component as OpSublistManager;
			}
		}
		/// <summary>
		/// Built anew on each access: the inherited actions first, followed by a fresh action list
		/// for the manager.
		/// </summary>
		public override DesignerActionListCollection ActionLists {
			get {
				DesignerActionListCollection actionLists = new DesignerActionListCollection();
				actionLists.AddRange(base.ActionLists);
				actionLists.Add(new OpSublistManagerDesignerActionList(SublistManager));
				return actionLists;
			}
		}
		#region DesignerActionList
		[Localizable(false),]
		public class OpSublistManagerDesignerActionList : DesignerActionList {
			static Padding SPACE = new Padding(3);
			static Size SIZE = new Size(400, 350);
			/// <summary>
			/// With a 3-pixel padding on every side this gives (3, 3, 400 - 6 - 45 = 349, 350 - 6 =
			/// 344), so the sublist's right edge is at 352.
			/// </summary>
			static Rectangle BOUNDS = new Rectangle(SPACE.Left, SPACE.Top, SIZE.Width - SPACE.Horizontal - 45, SIZE.Height - SPACE.Vertical);
	
			/// <summary>
			/// The buttons form a column at x = 352 + 6 = 358. Each button is 36x37, and their tops
			/// are 3, 47 and 91, which leaves a 7-pixel gap between buttons.
			/// </summary>
			static Rectangle ADD_BOUNDS = new Rectangle(BOUNDS.Right + 6, SPACE.Top, 36, 37);
			static Rectangle EDIT_BOUNDS = new Rectangle(BOUNDS.Right + 6, (36 + 8) * 1 + 3, 36, 37);
			static Rectangle DELETE_BOUNDS = new Rectangle(BOUNDS.Right + 6, (36 + 8) * 2 + 3, 36, 37);
			
			private DesignerActionUIService designerActionService;
			private OpSublistManager component;
			private IDesignerHost host;
			private ISelectionService selectionService;
			private IComponentChangeService componentChangeService;
	
			/// <summary>
			/// Each access to ActionLists constructs a new instance, and every instance subscribes
			/// its own ComponentRemoving handler below.
			/// </summary>
			public OpSublistManagerDesignerActionList(IComponent component) : base(component) {
				designerActionService = null;
				this.component = null;
				host = null;
				selectionService = null;
	
				designerActionService = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
				host = GetService(typeof(IDesignerHost)) as IDesignerHost;
				selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
				componentChangeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			
				componentChangeService.ComponentRemoving += componentChangeService_ComponentRemoving;
				this.component = component as OpSublistManager;
			}
	
			/// <summary>
			/// The four checks are independent. Whichever link points at the component being
			/// removed is set to null, so the manager keeps no reference to a deleted control.
			/// </summary>
			private void componentChangeService_ComponentRemoving(object sender, ComponentEventArgs e) {
				if(component.AddButton == e.Component) {
					component.AddButton = null;
				}
				if(component.EditButton == e.Component) {
					component.EditButton = null;
				}
				if(component.DeleteButton == e.Component) {
					component.DeleteButton = null;
				}
				if(component.Sublist == e.Component) {
					component.Sublist = null;
				}
			}
	
			/// <summary>
			/// When the sublist and all three buttons are set, the list is empty and no Template
			/// commands show. Method items name public methods of this class by string, so renaming
			/// those methods breaks the commands.
			/// </summary>
			public override DesignerActionItemCollection GetSortedActionItems() {
				DesignerActionItemCollection items = new DesignerActionItemCollection();
				if(component.Sublist == null || component.DeleteButton == null || component.AddButton == null || component.EditButton == null) {
					items.Add(new DesignerActionHeaderItem("Template"));
					if(component.Sublist == null) {
						items.Add(new DesignerActionMethodItem(this, "CreateGrid", "Create Grid"));
						items.Add(new DesignerActionMethodItem(this, "CreateTree", "Create Tree"));
					}
					if(component.DeleteButton == null || component.AddButton == null || component.EditButton == null) {
						items.Add(new DesignerActionMethodItem(this, "CreateButtonsCollection", "Create Buttons only"));
					}
				}
				return items;
			}
	
			/// <summary>
			/// The buttons are created and linked before the grid. After the commit, Refresh
			/// rebuilds the smart tag so GetSortedActionItems drops the commands that no longer
			/// apply.
			/// </summary>
			public void CreateGrid() {
				DesignerTransaction transaction = host.CreateTransaction("AddingGrid");
				var grid = DesignComponent(typeof(OpSublistGrid), "SubList") as OpSublistGrid;
				var buttons = CreateButtonsCollection();
				SetSublist(grid);
				InitializeWithDefauls(grid);
				// Selects the newly created buttons together with the grid.
				SelectElements(buttons.Union(new Control[] { grid}));
				transaction.Commit();
				designerActionService.Refresh(component);
			}
	
			private void SelectElements(IEnumerable<Control> collection) {
				selectionService.SetSelectedComponents(collection.ToList());
			}
	
			/// <summary>
			/// Adds the control to the root form, gives it the fixed sublist bounds and brings it
			/// to the front.
			/// </summary>
			private void InitializeWithDefauls(Control control) {
				AddControlToForm(control);
				control.Bounds = BOUNDS;
				control.BringToFront();
			}
	
			/// <summary>
			/// Null if the root component is not a Form, in which case adding controls cannot
			/// proceed.
			/// </summary>
			private Form GetForm() {
				return host.RootComponent as Form;
			}
	
			private void SetSublist(ISublistControl control) {
				component.Sublist = control;
			}
	
			public void CreateTree() {
				DesignerTransaction transaction = host.CreateTransaction("AddingTree");
				var tree = DesignComponent(typeof(OpTreeSublist), "SubList") as OpTreeSublist;
				var buttons = CreateButtonsCollection();
				SetSublist(tree);
				InitializeWithDefauls(tree);
				SelectElements(buttons.Union(new Control[] { tree }));
				transaction.Commit();
				designerActionService.Refresh(component);
			}
	
			public void CreateButtons() {
				var buttons = CreateButtonsCollection();
			}
			
			/// <summary>
			/// Creates only the buttons the manager lacks. Each one is linked to the manager, added
			/// to the form and placed in its fixed slot, and the returned list holds just these new
			/// buttons.
			/// </summary>
			public IList<Control> CreateButtonsCollection() {
				List<Control> buttons = new List<Control>();
				if(component.AddButton == null) {
					var addButton = NewAddButton();
					buttons.Add(addButton);
					AddControlToForm(addButton);
					addButton.Bounds = ADD_BOUNDS;
					addButton.BringToFront();
				}
				if(component.EditButton == null) {
					var editButton = NewLookupButton();
					buttons.Add(editButton);
					AddControlToForm(editButton);
					editButton.Bounds = EDIT_BOUNDS;
					editButton.BringToFront();
				}
				if(component.DeleteButton == null) {
					var deleteButton = NewRemoveButton();
					buttons.Add(deleteButton);
					AddControlToForm(deleteButton);
					deleteButton.Bounds = DELETE_BOUNDS;
					deleteButton.BringToFront();
				}
				return buttons;
			}
	
			private OpButton NewAddButton() {
				var result = CreateButton("AddButton");
				result.Image = "Dodaj32";
				result.ToolTip = "Dodaj";
				component.AddButton = result;
				return result;
			}
	
			private OpButton NewLookupButton() {
				var result = CreateButton("EditButton");
				result.Image = "Lupa32";
				result.ToolTip = "Otwórz";
				component.EditButton = result;
				return result;
			}
	
			private OpButton NewRemoveButton() {
				var result = CreateButton("DeleteButton");
				result.Image = "Usun32";
				result.ToolTip = "Usuń";
				component.DeleteButton = result;
				return result;
			}
	
			/// <summary>
			/// The 36x37 size matches the slot rectangles used for placement.
			/// </summary>
			private OpButton CreateButton(string suffix) {
				var result = DesignComponent(typeof(OpButton), suffix) as OpButton;
				result.Size = new Size(36, 37);
				return result;
			}
	
			/// <summary>
			/// Names the new component from the manager's site name plus a suffix; a manager sited
			/// as "mgr" gives "mgr_AddButton". The manager must therefore be sited.
			/// </summary>
			private IComponent DesignComponent(Type type, string suffix) {
				return host.CreateComponent(type, component.Site.Name + "_" + suffix);
			}
	
			/// <summary>
			/// After the control is added, the form's current Size is written back to it through
			/// PropertySetter.
			/// </summary>
			private void AddControlToForm(Control control) {
				Form form = GetForm();
				form.Controls.Add(control);
				PropertySetter.SetPropertyValue(form, "Size", form.Size);
			}
		}
		#endregion
	}
}
