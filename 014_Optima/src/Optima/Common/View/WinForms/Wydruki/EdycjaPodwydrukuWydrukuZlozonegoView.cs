/*
 * Edit dialog for one sub-printout entry of a combined printout, holding its name, print
 * condition, printout id and a standard-or-user type. Record turns the controls into a
 * CombinedPrintoutRecord and fills them back from one. ReadOnly locks every top-level control
 * except labels and the cancel button. On load, a validation rule on the id spin asks the
 * presenter whether the chosen type and id may be a sub-printout, and changing the type re-runs
 * that check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.Wydruki;
using Optima.Common.View.Presenters;
using Optima.Printing.Parameters;

namespace Optima.Common.View.WinForms.Wydruki
{
	[ViewAttribute((Optima.Common.View.ViewId)1962)]public class EdycjaPodwydrukuWydrukuZlozonegoView : Optima.Common.View.WinForms.OpEditForm, Optima.Common.View.Wydruki.IEdycjaPodwydrukuWydrukuZlozonegoView, IEditView, IProceduralView, IView, System.IDisposable, IChangeableSessionView, ISessionView, ISavableView, IExtendedInitialableView, IInitialableView, IComplexView, IAfterLoadView, IIdentifiedView, ISupportLogView, IContextualView, ICanTrackSession, IValidatingView
	{
		public EdycjaPodwydrukuWydrukuZlozonegoView()
		{
			// This constructor creates no presenter and leaves the excluded list empty.
			this.excludedControls = new System.Collections.Generic.List<Control>();
			
			this.InitializeComponent();
		}

		public EdycjaPodwydrukuWydrukuZlozonegoView(ViewContext context, bool addingNew)
			: base(context)
		{
			this.excludedControls = new System.Collections.Generic.List<Control>();
			
			this.InitializeComponent();

			this.presenter = new EdycjaPodwydrukuWydrukuZlozonegoPresenter(this);
			this.AttachPresenter(this.presenter);
			this.addingNew = addingNew;
			// Runs after InitializeComponent, so the cancel button is excluded before ReadOnly is
			// ever applied.
			this.InitializeExcludedControls();
		}

		public CombinedPrintoutRecord Record
		{
			get
			{
				// The spin uses a whole-number mask with float values off, so converting its value
				// to int keeps the id that was typed.
				return new CombinedPrintoutRecord(this.uxSubPrintoutNameTextBox.Text,
                                       this.uxSubPrintoutPrintConditionTextArea.Text,
                                       Convert.ToInt32(this.uxSubPrintoutIdSpin.Value),
                                       this.GetPrintoutType());
			}
			set
			{
				this.uxSubPrintoutNameTextBox.Text = value.Name;
				this.uxSubPrintoutPrintConditionTextArea.Text = value.PrintCondition;
				this.uxSubPrintoutIdSpin.Value = (decimal)value.PrintoutId;
				// A PrintoutType of zero selects index 0 and any other value selects index 1, so
				// reading Record back gives StandardPrintout for zero and UserPrintout otherwise.
				this.uxSubPrintoutTypeRadioGroup.SelectedIndex = value.PrintoutType != 0 ? 1 : 0;
			}
		}

        public bool ReadOnly
        {
            get
            {
                return this.readOnly;
            }
            set
            {
				this.readOnly = value;
				// Only direct children of the form are visited. Labels and the cancel button are
				// skipped so the cancel button stays usable. Controls that support
				// IReadOnlySupport switch to read-only and stay enabled, while all others are
				// disabled.
				base.Controls.OfType<Control>().Where(c => !this.excludedControls.Contains(c) && !(c is LabelControl)).ForEach(control =>
				{
					var readOnlySupport = control as IReadOnlySupport;
					if (readOnlySupport != null)
					{
						readOnlySupport.ReadOnly = value;
					}
					else
					{
						control.Enabled = !value;
					}
				});
            }
        }

		protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);
			// The rule reads the type and id through delegates, so every validation sees the
			// current control values rather than the values at load time.
			var filterRule = new EdycjaPodwydrukuWydrukuZlozonegoView.SubPrintoutValidationRule(this.presenter, ()=>this.GetPrintoutType(), GetPrintoutId)
			{
				ErrorText = Optima.Common.View.WinForms.Properties.Wydruki_Resources.Wydruk_musi_byc_sPrint_lub_zlozony,
				ErrorType = ErrorType.Critical
			};
			
			this.uxValidationProvider.SetValidationRule(this.uxSubPrintoutIdSpin, filterRule);
			// The title is swapped for the add-subprintout text only when a new entry is being
			// added.
			this.Text = !this.addingNew ? this.Text : Optima.Common.View.WinForms.Properties.Wydruki_Resources.Dodaj_podwydruk;
			
		}

		private void uxSubPrintoutTypeRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the type leaves the spin's value unchanged, so the spin is validated again
			// to re-run the rule against the new type.
			this.uxSubPrintoutIdSpin.ForceValidate();
		}

		private PrintoutDefinitionType GetPrintoutType()
		{
			// Index 0 maps to StandardPrintout, and every other index, including -1 for no
			// selection, maps to UserPrintout.
			if (this.uxSubPrintoutTypeRadioGroup.SelectedIndex == 0)
			{
				return PrintoutDefinitionType.StandardPrintout;
			}
			return PrintoutDefinitionType.UserPrintout;
		}

		private void InitializeExcludedControls()
		{
			this.excludedControls.Add(this.uxCancelButton);
			
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var componentResourceManager = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(EdycjaPodwydrukuWydrukuZlozonegoView));
			this.uxSubPrintoutNameTextBox = new OpTextBox();
			this.uxSubPrintoutNameLabel = new OpLabel();
			this.uxSubPrintoutPrintConditionLabel = new OpLabel();
			this.uxSubPrintoutIdLabel = new OpLabel();
			this.uxSubPrintoutPrintConditionTextArea = new OpTextArea();
			this.uxSubPrintoutTypeRadioGroup = new OpRadioGroup();
			this.uxStandardTypeRadioItem = new OpRadioGroupItem();
			this.uxUserTypeRadioItem = new OpRadioGroupItem();
			this.uxSubPrintoutIdSpin = new OpSpin();
			this.uxValidationProvider.BeginInit();
			this.uxStatusMessageProvider.BeginInit();
			this.uxHotKeyProvider.BeginInit();
			this.uxRibbon.BeginInit();
			this.uxSubPrintoutNameTextBox.Properties.BeginInit();
			this.uxSubPrintoutPrintConditionTextArea.Properties.BeginInit();
			this.uxSubPrintoutTypeRadioGroup.Properties.BeginInit();
			this.uxSubPrintoutIdSpin.Properties.BeginInit();
			this.SuspendLayout();
			// 
			// uxSaveButton
			// 
			componentResourceManager.ApplyResources(this.uxSaveButton, "uxSaveButton");
			this.uxSaveButton.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("uxSaveButton.ImageOptions.Image");
			this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			// 
			// uxCancelButton
			// 
			componentResourceManager.ApplyResources(this.uxCancelButton, "uxCancelButton");
			this.uxCancelButton.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("uxCancelButton.ImageOptions.Image");
			this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			// 
			// uxStatusMessageProvider
			// 
			this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, componentResourceManager.GetString("uxSaveButton.StatusMessage"));
			this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, componentResourceManager.GetString("uxCancelButton.StatusMessage"));
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			componentResourceManager.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxSubPrintoutNameTextBox
			// 
			componentResourceManager.ApplyResources(this.uxSubPrintoutNameTextBox, "uxSubPrintoutNameTextBox");
			this.uxSubPrintoutNameTextBox.MenuManager = this.uxRibbon;
			this.uxSubPrintoutNameTextBox.Name = "uxSubPrintoutNameTextBox";
			this.uxValidationProvider.SetRequired(this.uxSubPrintoutNameTextBox, true);
			// 
			// uxSubPrintoutNameLabel
			// 
			componentResourceManager.ApplyResources(this.uxSubPrintoutNameLabel, "uxSubPrintoutNameLabel");
			this.uxSubPrintoutNameLabel.Name = "uxSubPrintoutNameLabel";
			// 
			// uxSubPrintoutPrintConditionLabel
			// 
			componentResourceManager.ApplyResources(this.uxSubPrintoutPrintConditionLabel, "uxSubPrintoutPrintConditionLabel");
			this.uxSubPrintoutPrintConditionLabel.Name = "uxSubPrintoutPrintConditionLabel";
			// 
			// uxSubPrintoutIdLabel
			// 
			componentResourceManager.ApplyResources(this.uxSubPrintoutIdLabel, "uxSubPrintoutIdLabel");
			this.uxSubPrintoutIdLabel.Name = "uxSubPrintoutIdLabel";
			// 
			// uxSubPrintoutPrintConditionTextArea
			// 
			componentResourceManager.ApplyResources(this.uxSubPrintoutPrintConditionTextArea, "uxSubPrintoutPrintConditionTextArea");
			this.uxSubPrintoutPrintConditionTextArea.MenuManager = this.uxRibbon;
			this.uxSubPrintoutPrintConditionTextArea.Name = "uxSubPrintoutPrintConditionTextArea";
			this.uxSubPrintoutPrintConditionTextArea.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			// 
			// uxSubPrintoutTypeRadioGroup
			// 
			componentResourceManager.ApplyResources(this.uxSubPrintoutTypeRadioGroup, "uxSubPrintoutTypeRadioGroup");
			this.uxSubPrintoutTypeRadioGroup.Name = "uxSubPrintoutTypeRadioGroup";
			this.uxSubPrintoutTypeRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.uxSubPrintoutTypeRadioGroup.Properties.Appearance.Options.UseBackColor = true;
			this.uxSubPrintoutTypeRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.uxSubPrintoutTypeRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            this.uxStandardTypeRadioItem,
            this.uxUserTypeRadioItem});
			this.uxSubPrintoutTypeRadioGroup.SelectedIndexChanged += new System.EventHandler(this.uxSubPrintoutTypeRadioGroup_SelectedIndexChanged);
			// 
			// uxStandardTypeRadioItem
			// 
			componentResourceManager.ApplyResources(this.uxStandardTypeRadioItem, "uxStandardTypeRadioItem");
			// 
			// uxUserTypeRadioItem
			// 
			componentResourceManager.ApplyResources(this.uxUserTypeRadioItem, "uxUserTypeRadioItem");
			// 
			// uxSubPrintoutIdSpin
			// 
			componentResourceManager.ApplyResources(this.uxSubPrintoutIdSpin, "uxSubPrintoutIdSpin");
			this.uxSubPrintoutIdSpin.MenuManager = this.uxRibbon;
			this.uxSubPrintoutIdSpin.Name = "uxSubPrintoutIdSpin";
			this.uxSubPrintoutIdSpin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(componentResourceManager.GetObject("uxSubPrintoutIdSpin.Properties.Buttons"))))});
			this.uxSubPrintoutIdSpin.Properties.IsFloatValue = false;
			this.uxSubPrintoutIdSpin.Properties.MaskSettings.Set("mask", "N00");
			// 
			// $this
			// 
			componentResourceManager.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxSubPrintoutIdSpin);
			this.Controls.Add(this.uxSubPrintoutTypeRadioGroup);
			this.Controls.Add(this.uxSubPrintoutPrintConditionTextArea);
			this.Controls.Add(this.uxSubPrintoutIdLabel);
			this.Controls.Add(this.uxSubPrintoutPrintConditionLabel);
			this.Controls.Add(this.uxSubPrintoutNameLabel);
			this.Controls.Add(this.uxSubPrintoutNameTextBox);
			this.IconOptions.Icon = ((System.Drawing.Icon)(componentResourceManager.GetObject("EdycjaPodwydrukuWydrukuZlozonegoView.IconOptions.Icon")));
			this.Name = "EdycjaPodwydrukuWydrukuZlozonegoView";
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxCancelButton, 0);
			this.Controls.SetChildIndex(this.uxSaveButton, 0);
			this.Controls.SetChildIndex(this.uxSubPrintoutNameTextBox, 0);
			this.Controls.SetChildIndex(this.uxSubPrintoutNameLabel, 0);
			this.Controls.SetChildIndex(this.uxSubPrintoutPrintConditionLabel, 0);
			this.Controls.SetChildIndex(this.uxSubPrintoutIdLabel, 0);
			this.Controls.SetChildIndex(this.uxSubPrintoutPrintConditionTextArea, 0);
			this.Controls.SetChildIndex(this.uxSubPrintoutTypeRadioGroup, 0);
			this.Controls.SetChildIndex(this.uxSubPrintoutIdSpin, 0);
			this.uxValidationProvider.EndInit();
			this.uxStatusMessageProvider.EndInit();
			this.uxHotKeyProvider.EndInit();
			this.uxRibbon.EndInit();
			this.uxSubPrintoutNameTextBox.Properties.EndInit();
			this.uxSubPrintoutPrintConditionTextArea.Properties.EndInit();
			this.uxSubPrintoutTypeRadioGroup.Properties.EndInit();
			this.uxSubPrintoutIdSpin.Properties.EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The explicit interface members below forward to the form's own Shown, Load, Visible and
		/// Close, so the presenter can use them through the view interfaces.
		/// </summary>
		event EventHandler IEditView.Shown
		{
			add
			{
				base.Shown += value;
			}
			remove
			{
				base.Shown -= value;
			}
		}


		event EventHandler IView.Load
		{
			add
			{	
				base.Load += value;
			}
			remove
			{
				base.Load -= value;
			}
		}

		bool IView.Visible
		{
			get
			{
				return base.Visible;
			}
		}

		
		void IView.Close()
		{
			base.Close();
		}

		private int GetPrintoutId()
		{
			return Convert.ToInt32(this.uxSubPrintoutIdSpin.Value);
		}

		private readonly bool addingNew; 
	    private readonly Optima.Common.View.Presenters.EdycjaPodwydrukuWydrukuZlozonegoPresenter presenter; 
	    private bool readOnly; 
	    private System.Collections.Generic.List<Control> excludedControls;
	    private IContainer components;
	    private OpTextBox uxSubPrintoutNameTextBox;
	    private OpLabel uxSubPrintoutNameLabel;
	    private OpLabel uxSubPrintoutPrintConditionLabel;
	    private OpLabel uxSubPrintoutIdLabel;
	    private OpTextArea uxSubPrintoutPrintConditionTextArea;
	    private OpRadioGroup uxSubPrintoutTypeRadioGroup;
	    private OpRadioGroupItem uxStandardTypeRadioItem;
	    private OpRadioGroupItem uxUserTypeRadioItem;
	    private OpSpin uxSubPrintoutIdSpin;
    
		private sealed class SubPrintoutValidationRule : ValidationRule
		{
			public SubPrintoutValidationRule(EdycjaPodwydrukuWydrukuZlozonegoPresenter presenter, Func<PrintoutDefinitionType> printoutTypeProvider, Func<int> printoutIdProvider)
			{
				this.presenter = presenter;
				this.printoutTypeProvider = printoutTypeProvider;
				this.printoutIdProvider = printoutIdProvider;
			}

			/// <summary>
			/// Both arguments are ignored, and the verdict comes only from the presenter's check of
			/// the current type and id. For example, type UserPrintout with id 5 passes only if the
			/// presenter accepts that pair.
			/// </summary>
			public override bool Validate(Control control, object value)
			{
				PrintoutDefinitionType sourcePrintoutType = this.printoutTypeProvider();
				int sourcePrintoutId = this.printoutIdProvider();
				return this.presenter.CanBeSubPrintoutOfCombinedPrintout(sourcePrintoutType, sourcePrintoutId);
			}

			private readonly EdycjaPodwydrukuWydrukuZlozonegoPresenter presenter;
			private readonly Func<PrintoutDefinitionType> printoutTypeProvider;
			private readonly Func<int> printoutIdProvider;
		}
    }
}
