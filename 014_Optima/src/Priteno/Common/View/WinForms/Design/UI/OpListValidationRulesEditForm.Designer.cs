using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

using DevExpress.XtraEditors;

using Optima.Common.View.WinForms.Design.UI;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Design.UI
{
    // The validation rules stand in Optima's Components namespace (Priteno's Components has no Validation).
    using Components = Optima.Common.View.WinForms.Components;

    [Localizable(false)]
    public class OpListValidationRulesEditForm : XtraForm
    {
        private readonly IComponentChangeService changeService;
        private readonly System.Collections.Hashtable designComponents;
        private readonly IDesignerHost designerHost;
        private readonly System.Collections.Hashtable validatingComponents;
        private readonly Optima.Common.View.WinForms.Components.OpListValidationProvider validationProvider;
        private readonly System.Collections.Hashtable validationRulesCache;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl bottomPanel;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.CheckEdit comparedValidationCheck;
        private DevExpress.XtraEditors.CheckEdit condtionValidationCheck;
        private DevExpress.XtraEditors.ComboBoxEdit selectedControlsCombo;
        private DevExpress.XtraEditors.LabelControl columnLabel;
        private DevExpress.XtraEditors.CheckEdit noValidationCheck;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private System.Windows.Forms.PropertyGrid ruleProperties;
        private DevExpress.XtraEditors.PanelControl topPanel;
        private System.Windows.Forms.ContextMenuStrip propertyGridMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        private DevExpress.XtraEditors.CheckEdit peselValidationCheck;
        private DevExpress.XtraEditors.CheckEdit nipValidationCheck;
        private DevExpress.XtraEditors.CheckEdit dataSourceValidationCheck;
        private DevExpress.XtraEditors.LabelControl propertiesLabel;
        private DevExpress.XtraEditors.CheckEdit inactiveValueCheck;
        private DevExpress.XtraEditors.CheckEdit emailValidationCheck;
        protected Optima.Common.View.WinForms.Components.OpLicenseComponent uxLicenseComponent;

        public OpListValidationRulesEditForm()
        {
            this.components = null;
            this.validatingComponents = new System.Collections.Hashtable();
            this.designComponents = new System.Collections.Hashtable();
            this.validationRulesCache = new System.Collections.Hashtable();
            this.InitializeComponent();
        }

        public OpListValidationRulesEditForm(IDesignerHost designerHost,
            Optima.Common.View.WinForms.Components.OpListValidationProvider validationProvider,
            System.Collections.ICollection selectedComponents)
        {
            this.components = null;
            this.designerHost = designerHost;
            this.validatingComponents = new System.Collections.Hashtable();
            this.designComponents = new System.Collections.Hashtable();
            this.validationRulesCache = new System.Collections.Hashtable();
            this.validationProvider = validationProvider;
            this.changeService = (IComponentChangeService)designerHost.GetService(typeof(IComponentChangeService));
            this.InitializeComponent();
            this.FillComponentsList();
            this.FillValidatingComponentsList(selectedComponents);
            this.FillValidationRulesCache();
            this.Initialize(selectedComponents);
        }

        protected virtual void AddCompareAgainstControlValidationRuleToCache()
        {
            string controlName = GetSelectedComponentName();
            Components.Validation.OpCompareAgainstColumnValidationRule validationRule = null;
            if (validationRulesCache.Contains(controlName))
            {
                validationRule = validationRulesCache[controlName] as Components.Validation.OpCompareAgainstColumnValidationRule;
                if (validationRule == null)
                {
                    this.validationRulesCache.Remove(controlName);
                    validationRule = this.CreateCompareAgainstColumnValidationRule(controlName);
                }
            }
            else
            {
                validationRule = this.CreateCompareAgainstColumnValidationRule(controlName);
            }
            if (validationRule != null)
            {
                this.validationRulesCache[controlName] = validationRule;
                this.FillValidationRuleControlsList(validationRule);
            }
            this.ruleProperties.SelectedObject = validationRule;
            this.ruleProperties.Refresh();
        }

        protected virtual void AddConditionValidationRuleToCache()
        {
            string controlName = GetSelectedComponentName();
            Components.Validation.Rule.OpConditionValidationRule validationRule = null;
            if (validationRulesCache.Contains(controlName))
            {
                validationRule = validationRulesCache[controlName] as Components.Validation.Rule.OpConditionValidationRule;
                if (validationRule == null)
                {
                    this.validationRulesCache.Remove(controlName);
                    validationRule = this.CreateConditionValidationRule(controlName);
                }
            }
            else
            {
                validationRule = this.CreateConditionValidationRule(controlName);
            }
            if (validationRule != null)
            {
                this.validationRulesCache[controlName] = validationRule;
            }
            this.ruleProperties.SelectedObject = validationRule;
            this.ruleProperties.Refresh();
        }

        private void AddUniqueListValidationRuleToCache()
        {
            string controlName = GetSelectedComponentName();
            Components.Validation.OpUniqueListValidation validationRule = null;
            if (validationRulesCache.Contains(controlName))
            {
                validationRule = validationRulesCache[controlName] as Components.Validation.OpUniqueListValidation;
                if (validationRule == null)
                {
                    this.validationRulesCache.Remove(controlName);
                    validationRule = this.CreateUniqueListValidationRule(controlName);
                }
            }
            else
            {
                validationRule = this.CreateUniqueListValidationRule(controlName);
            }
            if (validationRule != null)
            {
                this.validationRulesCache[controlName] = validationRule;
            }
            this.ruleProperties.SelectedObject = validationRule;
            this.ruleProperties.Refresh();
        }

        private void AddInactiveValueValidationRuleToCache()
        {
            string controlName = GetSelectedComponentName();
            Components.Validation.Rule.OpInactiveValueValidationRule validationRule = null;
            if (validationRulesCache.Contains(controlName))
            {
                validationRule = validationRulesCache[controlName] as Components.Validation.Rule.OpInactiveValueValidationRule;
                if (validationRule == null)
                {
                    this.validationRulesCache.Remove(controlName);
                    validationRule = this.CreateInactiveValueValidationRule(controlName);
                }
            }
            else
            {
                validationRule = this.CreateInactiveValueValidationRule(controlName);
            }
            if (validationRule != null)
            {
                this.validationRulesCache[controlName] = validationRule;
            }
            this.ruleProperties.SelectedObject = validationRule;
            this.ruleProperties.Refresh();
        }

        private void AddPeselValidationRuleToCache()
        {
            string controlName = GetSelectedComponentName();
            Components.Validation.OpPeselValidationRule validationRule = null;
            if (validationRulesCache.Contains(controlName))
            {
                validationRule = validationRulesCache[controlName] as Components.Validation.OpPeselValidationRule;
                if (validationRule == null)
                {
                    this.validationRulesCache.Remove(controlName);
                    validationRule = this.CreatePeselValidationRule(controlName);
                }
            }
            else
            {
                validationRule = this.CreatePeselValidationRule(controlName);
            }
            if (validationRule != null)
            {
                this.validationRulesCache[controlName] = validationRule;
            }
            this.ruleProperties.SelectedObject = validationRule;
            this.ruleProperties.Refresh();
        }

        private void AddNipValidationRuleToCache()
        {
            string controlName = GetSelectedComponentName();
            Components.Validation.OpNipValidationRule validationRule = null;
            if (validationRulesCache.Contains(controlName))
            {
                validationRule = validationRulesCache[controlName] as Components.Validation.OpNipValidationRule;
                if (validationRule == null)
                {
                    this.validationRulesCache.Remove(controlName);
                    validationRule = this.CreateNipValidationRule(controlName);
                }
            }
            else
            {
                validationRule = this.CreateNipValidationRule(controlName);
            }
            if (validationRule != null)
            {
                this.validationRulesCache[controlName] = validationRule;
                this.FillValidationRuleControlsList(validationRule);
            }
            this.ruleProperties.SelectedObject = validationRule;
            this.ruleProperties.Refresh();
        }

        private void AddEmailValidationRuleToCache()
        {
            string controlName = GetSelectedComponentName();
            Components.Validation.Rule.OpEmailValidationRule validationRule = null;
            if (validationRulesCache.Contains(controlName))
            {
                validationRule = validationRulesCache[controlName] as Components.Validation.Rule.OpEmailValidationRule;
                if (validationRule == null)
                {
                    this.validationRulesCache.Remove(controlName);
                    validationRule = this.CreateEmailValidationRule(controlName);
                }
            }
            else
            {
                validationRule = this.CreateEmailValidationRule(controlName);
            }
            if (validationRule != null)
            {
                this.validationRulesCache[controlName] = validationRule;
            }
            this.ruleProperties.SelectedObject = validationRule;
            this.ruleProperties.Refresh();
        }

        private void FillValidationRuleControlsList(Components.Validation.OpCompareAgainstColumnValidationRule validationRule)
        {
            System.Collections.Hashtable  availableComponents = ((System.Collections.Hashtable)designComponents.Clone());
            Optima.Common.View.WinForms.Controls.IListColumn selectedComponent = availableComponents[GetSelectedComponentName()] as Optima.Common.View.WinForms.Controls.IListColumn;
            availableComponents.Remove(GetSelectedComponentName());
            System.Collections.Generic.List<object> keysToRemove = new System.Collections.Generic.List<object>();
            foreach (object key in availableComponents.Keys)
            {
                if (availableComponents[key] is Optima.Common.View.WinForms.Controls.IListColumn column)
                {
                    if ((object)column.DataViewer != (object)selectedComponent.DataViewer)
                    {
                        keysToRemove.Add(key);
                    }
                }
            }
            foreach (object key in keysToRemove)
            {
                availableComponents.Remove(key);
            }
            ((Components.Validation.IValidatingColumnCollection)validationRule).Columns =
                new System.Collections.ArrayList(availableComponents.Values);
        }

        private void FillValidationRuleControlsList(Components.Validation.OpNipValidationRule validationRule)
        {
            System.Collections.Hashtable availableComponents = ((System.Collections.Hashtable)designComponents.Clone());
            availableComponents.Remove(GetSelectedComponentName());
            ((DevExpress.XtraEditors.DXErrorProvider.IValidatingControlCollection)validationRule).Controls =
                new  System.Collections.ArrayList(availableComponents.Values);
        }

        private void validationCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ruleProperties.Enabled = this.propertiesLabel.Enabled = !noValidationCheck.Checked;
            if (noValidationCheck.Checked)
            {
                this.RemoveValidationRuleFromCache();
            }
            else if (comparedValidationCheck.Checked)
            {
                this.AddCompareAgainstControlValidationRuleToCache();
            }
            else if (condtionValidationCheck.Checked)
            {
                this.AddConditionValidationRuleToCache();
            }
            else if (dataSourceValidationCheck.Checked)
            {
                this.AddUniqueListValidationRuleToCache();
            }
            else if (nipValidationCheck.Checked)
            {
                this.AddNipValidationRuleToCache();
            }
            else if (peselValidationCheck.Checked)
            {
                this.AddPeselValidationRuleToCache();
            }
            else if (inactiveValueCheck.Checked)
            {
                this.AddInactiveValueValidationRuleToCache();
            }
            else if (emailValidationCheck.Checked)
            {
                this.AddEmailValidationRuleToCache();
            }
        }

        private void selectedControlsCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string selectedControl = GetSelectedComponentName();
            if (selectedControl != null)
            {
                this.emailValidationCheck.Enabled =
                this.inactiveValueCheck.Enabled =
                this.peselValidationCheck.Enabled =
                this.nipValidationCheck.Enabled =
                this.dataSourceValidationCheck.Enabled =
                this.noValidationCheck.Enabled =
                this.condtionValidationCheck.Enabled =
                this.comparedValidationCheck.Enabled =
                true;
                if (!this.validationRulesCache.Contains(selectedControl))
                {
                    this.noValidationCheck.Checked = true;
                }
                else
                {
                    DevExpress.XtraEditors.DXErrorProvider.ValidationRuleBase rule = this.validationRulesCache[selectedControl]
                        as DevExpress.XtraEditors.DXErrorProvider.ValidationRuleBase;
                    if (rule is Components.Validation.Rule.OpConditionValidationRule)
                    {
                        this.condtionValidationCheck.Checked = true;
                        this.AddConditionValidationRuleToCache();
                    }
                    if (rule is Components.Validation.OpCompareAgainstColumnValidationRule)
                    {
                        this.comparedValidationCheck.Checked = true;
                        this.AddCompareAgainstControlValidationRuleToCache();
                    }
                    if (rule is Components.Validation.OpNipValidationRule)
                    {
                        this.nipValidationCheck.Checked = true;
                        this.AddNipValidationRuleToCache();
                    }
                    if (rule is Components.Validation.OpPeselValidationRule)
                    {
                        this.peselValidationCheck.Checked = true;
                        this.AddPeselValidationRuleToCache();
                    }
                    if (rule is Components.Validation.OpUniqueListValidation)
                    {
                        this.dataSourceValidationCheck.Checked = true;
                        this.AddUniqueListValidationRuleToCache();
                    }
                    if (rule is Components.Validation.Rule.OpInactiveValueValidationRule)
                    {
                        this.inactiveValueCheck.Checked = true;
                        this.AddInactiveValueValidationRuleToCache();
                    }
                    if (rule is Components.Validation.Rule.OpEmailValidationRule)
                    {
                        this.emailValidationCheck.Checked = true;
                        this.AddEmailValidationRuleToCache();
                    }
                }
            }
        }

        private void selectedControlsCombo_DrawItem(
            object sender,
            ListBoxDrawItemEventArgs e)
        {
            if (validationRulesCache.Contains((string)e.Item))
            {
                e.Appearance.ForeColor = System.Drawing.Color.Blue;
            }
            else
            {
                e.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
            }
        }

        protected virtual Components.Validation.OpCompareAgainstColumnValidationRule CreateCompareAgainstColumnValidationRule(
            string componentName)
        {
            Components.Validation.OpCompareAgainstColumnValidationRule validationRule =
                new Components.Validation.OpCompareAgainstColumnValidationRule(
                componentName + "ValidationRule");
            this.FillValidationRuleControlsList(validationRule);
            return validationRule;
        }

        protected virtual Components.Validation.Rule.OpConditionValidationRule CreateConditionValidationRule(
            string componentName)
        {
            Components.Validation.Rule.OpConditionValidationRule validationRule =
                new Components.Validation.Rule.OpConditionValidationRule(
                componentName + "ValidationRule",
                DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.None);
            return validationRule;
        }

        private Components.Validation.OpUniqueListValidation CreateUniqueListValidationRule(string controlName)
        {
            Components.Validation.OpUniqueListValidation validationRule = new Components.Validation.OpUniqueListValidation(
                controlName + "ValidationRule",
                validatingComponents[controlName] as Optima.Common.View.WinForms.Controls.IListColumn);
            return validationRule;
        }

        private Components.Validation.OpPeselValidationRule CreatePeselValidationRule(string controlName)
        {
            Components.Validation.OpPeselValidationRule validationRule = new Components.Validation.OpPeselValidationRule(
                controlName + "ValidationRule");
            return validationRule;
        }

        private Components.Validation.OpNipValidationRule CreateNipValidationRule(string controlName)
        {
            Components.Validation.OpNipValidationRule validationRule = 
                new Components.Validation.OpNipValidationRule(controlName + "ValidationRule");
            this.FillValidationRuleControlsList(validationRule);
            return validationRule;
        }

        private Components.Validation.Rule.OpInactiveValueValidationRule CreateInactiveValueValidationRule(string controlName)
        {
            Components.Validation.Rule.OpInactiveValueValidationRule validationRule = new Components.Validation.Rule.OpInactiveValueValidationRule(
                controlName + "ValidationRule");
            return validationRule;
        }

        private Components.Validation.Rule.OpEmailValidationRule CreateEmailValidationRule(string controlName)
        {
            Components.Validation.Rule.OpEmailValidationRule validationRule = new Components.Validation.Rule.OpEmailValidationRule(
                controlName + "ValidationRule");
            return validationRule;
        }

        private void ExtractValidationComponents(System.Collections.ICollection components, System.Collections.Hashtable dictionary, bool recursive)
        {
            if (components != null)
            {
                foreach (System.ComponentModel.IComponent component in components)
                {
                    if (component != null)
                    {
                        if (validationProvider.CanExtend(component))
                        {
                            dictionary.Add(System.ComponentModel.TypeDescriptor.GetComponentName(component), component);
                        }
                        if (recursive)
                        {
                            Optima.Common.View.WinForms.Design.Designers.IControlDesigner designer = designerHost.GetDesigner(component) as Optima.Common.View.WinForms.Design.Designers.IControlDesigner;
                            if (designer != null)
                            {
                                System.ComponentModel.INestedContainer nc = designer.GetService(typeof(System.ComponentModel.INestedContainer)) as System.ComponentModel.INestedContainer;
                                if (nc != null)
                                {
                                    this.ExtractValidationComponents(nc.Components, dictionary, false);
                                }
                            }
                        }
                    }
                }
            }
        }

        protected virtual void FillComponentsList()
        {
            if (designerHost != null && designerHost.Container != null)
            {
                this.ExtractValidationComponents(designerHost.Container.Components, designComponents, true);
            }
        }

        protected virtual void FillValidatingComponentsList(System.Collections.ICollection selectedComponents)
        {
            if (selectedComponents != null && selectedComponents.Count > 0)
            {
                ExtractValidationComponents(selectedComponents, validatingComponents, false);
            }
            else
            {
                if (designerHost != null && designerHost.Container != null)
                {
                    ExtractValidationComponents(designerHost.Container.Components, validatingComponents, true);
                }
            }
            if (validatingComponents.Count > 0)
            {
                this.selectedControlsCombo.Properties.Items.AddRange(validatingComponents.Keys);
            }
        }

        protected virtual void FillValidationRulesCache()
        {
            if (designerHost != null && designerHost.Container != null &&
                designerHost.Container.Components != null)
            {
                foreach (System.ComponentModel.IComponent component in designerHost.Container.Components)
                {
                    FillValidationRulesCache(component, true);
                }
            }
        }

        protected virtual void FillValidationRulesCache(
            System.ComponentModel.IComponent component,
            bool allowNested)
        {
            if (component != null)
            {
                if (validationProvider.CanExtend(component))
                {
                    DevExpress.XtraEditors.DXErrorProvider.ValidationRuleBase validationRule = validationProvider.GetValidationRule(
                        component as System.ComponentModel.Component);
                    if (validationRule != null)
                    {
                        this.validationRulesCache.Add(System.ComponentModel.TypeDescriptor.GetComponentName(component), validationRule);
                    }
                }
                if (allowNested)
                {
                    Optima.Common.View.WinForms.Design.Designers.IControlDesigner designer = designerHost.GetDesigner(component) as Optima.Common.View.WinForms.Design.Designers.IControlDesigner;
                    if (designer != null)
                    {
                        System.ComponentModel.INestedContainer nc = designer.GetService(typeof(System.ComponentModel.INestedContainer))
                            as System.ComponentModel.INestedContainer;

                        if (nc != null)
                        {
                            foreach (System.ComponentModel.IComponent comp in nc.Components)
                            {
                                FillValidationRulesCache(comp, false);
                            }
                        }
                    }
                }
            }
        }

        protected string GetSelectedComponentName()
        {
            return selectedControlsCombo.SelectedItem.ToString();
        }

        protected virtual void Initialize(System.Collections.ICollection selectedComponents)
        {
            this.selectedControlsCombo.Text = "(empty)";
            if (validatingComponents.Count > 0)
            {
                this.selectedControlsCombo.Text = "(select)";
            }
            this.noValidationCheck.Checked = true;
            if (validatingComponents.Count == 1)
            {
                this.selectedControlsCombo.SelectedIndex = 0;
                this.selectedControlsCombo.Properties.ReadOnly = true;
            }
            else if (selectedComponents != null &&
                selectedComponents.Count > 1 && validatingComponents.Count > 1)
            {
                this.selectedControlsCombo.SelectedIndex = 0;
            }
            else
            {
                this.emailValidationCheck.Enabled =
                this.inactiveValueCheck.Enabled =
                this.peselValidationCheck.Enabled =
                this.nipValidationCheck.Enabled =
                this.dataSourceValidationCheck.Enabled =
                this.noValidationCheck.Enabled =
                this.condtionValidationCheck.Enabled =
                this.comparedValidationCheck.Enabled =
                false;
            }
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            foreach (System.Collections.DictionaryEntry entry in validationRulesCache)
            {
                System.ComponentModel.IComponent selectedControl =
                    validatingComponents[entry.Key] as System.ComponentModel.IComponent;
                if (selectedControl != null && entry.Value != null)
                {
                    changeService.OnComponentChanging(selectedControl, null);
                    validationProvider.SetValidationRule(selectedControl as System.ComponentModel.Component,
                        entry.Value as DevExpress.XtraEditors.DXErrorProvider.ValidationRuleBase);
                    changeService.OnComponentChanged(selectedControl, null, null, null);
                }
            }
            foreach (System.Collections.DictionaryEntry entry in validatingComponents)
            {
                string controlName = (string)entry.Key;
                if (!this.validationRulesCache.Contains(controlName))
                {
                    System.ComponentModel.IComponent selectedControl =
                        entry.Value as System.ComponentModel.IComponent;
                    if (selectedControl != null)
                    {
                        changeService.OnComponentChanging(selectedControl, null);
                        validationProvider.SetValidationRule(selectedControl as System.ComponentModel.Component, null);
                        changeService.OnComponentChanged(selectedControl, null, null, null);
                    }
                }
            }
            this.Close();
        }

        protected virtual void RemoveValidationRuleFromCache()
        {
            string controlName = GetSelectedComponentName();
            if (this.validationRulesCache.Contains(controlName))
            {
                this.validationRulesCache.Remove(controlName);
            }
            this.ruleProperties.SelectedObject = null;
            this.ruleProperties.Refresh();
        }

        private void ruleProperties_ResetClickMenuItem(
            object sender,
            System.EventArgs e)
        {
            System.Windows.Forms.GridItem item = this.ruleProperties.SelectedGridItem;
            if (item != null && item.PropertyDescriptor.CanResetValue(this.ruleProperties.SelectedObject))
            {
                item.PropertyDescriptor.ResetValue(this.ruleProperties.SelectedObject);
                item.Select();
            }
        }

        private void ruleProperties_OpeningContextMenu(
            object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            System.Windows.Forms.GridItem item = this.ruleProperties.SelectedGridItem;
            if (item == null || item.PropertyDescriptor == null)
            {
                e.Cancel = true;
            }
            else
            {
                this.resetToolStripMenuItem.Enabled = item.PropertyDescriptor.CanResetValue(this.ruleProperties.SelectedObject);
            }
        }

        #region - Dispose -
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region - Windows Form Designer generated code -

        private void InitializeComponent()
        {
            this.columnLabel = new DevExpress.XtraEditors.LabelControl();
            this.topPanel = new DevExpress.XtraEditors.PanelControl();
            this.selectedControlsCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.bottomPanel = new DevExpress.XtraEditors.PanelControl();
            this.noValidationCheck = new DevExpress.XtraEditors.CheckEdit();
            this.condtionValidationCheck = new DevExpress.XtraEditors.CheckEdit();
            this.ruleProperties = new System.Windows.Forms.PropertyGrid();
            this.propertyGridMenuStrip = new System.Windows.Forms.ContextMenuStrip();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comparedValidationCheck = new DevExpress.XtraEditors.CheckEdit();
            this.peselValidationCheck = new DevExpress.XtraEditors.CheckEdit();
            this.nipValidationCheck = new DevExpress.XtraEditors.CheckEdit();
            this.dataSourceValidationCheck = new DevExpress.XtraEditors.CheckEdit();
            this.propertiesLabel = new DevExpress.XtraEditors.LabelControl();
            this.inactiveValueCheck = new DevExpress.XtraEditors.CheckEdit();
            this.emailValidationCheck = new DevExpress.XtraEditors.CheckEdit();
            this.uxLicenseComponent = new Optima.Common.View.WinForms.Components.OpLicenseComponent();
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).BeginInit();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedControlsCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.noValidationCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.condtionValidationCheck.Properties)).BeginInit();
            this.propertyGridMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comparedValidationCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.peselValidationCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nipValidationCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSourceValidationCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.inactiveValueCheck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailValidationCheck.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // columnLabel
            // 
            this.columnLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.columnLabel.Appearance.Options.UseFont = true;
            this.columnLabel.Location = new System.Drawing.Point(22, 19);
            this.columnLabel.Name = "labelControl1";
            this.columnLabel.Size = new System.Drawing.Size(48, 13);
            this.columnLabel.TabIndex = 0;
            this.columnLabel.Text = "Column: ";
            // 
            // topPanel
            // 
            this.topPanel.Appearance.BackColor = System.Drawing.Color.White;
            this.topPanel.Appearance.Options.UseBackColor = true;
            this.topPanel.Controls.Add(this.selectedControlsCombo);
            this.topPanel.Controls.Add(this.columnLabel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(347, 55);
            this.topPanel.TabIndex = 1;
            // 
            // selectedControlsCombo
            // 
            this.selectedControlsCombo.Location = new System.Drawing.Point(88, 16);
            this.selectedControlsCombo.Name = "controlsComboBox";
            this.selectedControlsCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.selectedControlsCombo.Properties.Sorted = true;
            this.selectedControlsCombo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.selectedControlsCombo.Size = new System.Drawing.Size(204, 20);
            this.selectedControlsCombo.TabIndex = 1;
            this.selectedControlsCombo.SelectedIndexChanged += new System.EventHandler(this.selectedControlsCombo_SelectedIndexChanged);
            this.selectedControlsCombo.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.selectedControlsCombo_DrawItem);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(62, 24);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(202, 24);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Close";
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Controls.Add(this.okButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 463);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(347, 59);
            this.bottomPanel.TabIndex = 5;
            // 
            // noValidationCheck
            // 
            this.noValidationCheck.Location = new System.Drawing.Point(12, 70);
            this.noValidationCheck.Name = "noValidationCheck";
            this.noValidationCheck.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.noValidationCheck.Properties.Appearance.Options.UseFont = true;
            this.noValidationCheck.Properties.Caption = "No Validation";
            this.noValidationCheck.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.noValidationCheck.Properties.RadioGroupIndex = 0;
            this.noValidationCheck.Size = new System.Drawing.Size(95, 19);
            this.noValidationCheck.TabIndex = 6;
            this.noValidationCheck.TabStop = false;
            this.noValidationCheck.CheckedChanged += new System.EventHandler(this.validationCheck_CheckedChanged);
            // 
            // condtionValidationCheck
            // 
            this.condtionValidationCheck.Location = new System.Drawing.Point(12, 120);
            this.condtionValidationCheck.Name = "condtionValidationCheck";
            this.condtionValidationCheck.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.condtionValidationCheck.Properties.Appearance.Options.UseFont = true;
            this.condtionValidationCheck.Properties.Caption = "Conditional Validation";
            this.condtionValidationCheck.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.condtionValidationCheck.Properties.RadioGroupIndex = 0;
            this.condtionValidationCheck.Size = new System.Drawing.Size(155, 19);
            this.condtionValidationCheck.TabIndex = 6;
            this.condtionValidationCheck.TabStop = false;
            this.condtionValidationCheck.CheckedChanged += new System.EventHandler(this.validationCheck_CheckedChanged);
            // 
            // ruleProperties
            // 
            this.ruleProperties.ContextMenuStrip = this.propertyGridMenuStrip;
            this.ruleProperties.HelpVisible = false;
            this.ruleProperties.Location = new System.Drawing.Point(14, 306);
            this.ruleProperties.Name = "rulePropertiesGrid";
            this.ruleProperties.Size = new System.Drawing.Size(318, 149);
            this.ruleProperties.TabIndex = 9;
            this.ruleProperties.ToolbarVisible = false;
            // 
            // propertyGridMenuStrip
            // 
            this.propertyGridMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.resetToolStripMenuItem});
            this.propertyGridMenuStrip.Name = "propertyGridMenuStrip";
            this.propertyGridMenuStrip.Size = new System.Drawing.Size(103, 26);
            this.propertyGridMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ruleProperties_OpeningContextMenu);
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.resetToolStripMenuItem.Text = "Reset";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.ruleProperties_ResetClickMenuItem);
            // 
            // comparedValidationCheck
            // 
            this.comparedValidationCheck.Location = new System.Drawing.Point(12, 95);
            this.comparedValidationCheck.Name = "comparedValidationCheck";
            this.comparedValidationCheck.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.comparedValidationCheck.Properties.Appearance.Options.UseFont = true;
            this.comparedValidationCheck.Properties.Caption = "Validate Against Another Column";
            this.comparedValidationCheck.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.comparedValidationCheck.Properties.RadioGroupIndex = 0;
            this.comparedValidationCheck.Size = new System.Drawing.Size(265, 19);
            this.comparedValidationCheck.TabIndex = 6;
            this.comparedValidationCheck.TabStop = false;
            this.comparedValidationCheck.CheckedChanged += new System.EventHandler(this.validationCheck_CheckedChanged);
            // 
            // peselValidationCheck
            // 
            this.peselValidationCheck.Location = new System.Drawing.Point(12, 220);
            this.peselValidationCheck.Name = "peselValidationCheck";
            this.peselValidationCheck.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.peselValidationCheck.Properties.Appearance.Options.UseFont = true;
            this.peselValidationCheck.Properties.Caption = "Validate PESEL";
            this.peselValidationCheck.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.peselValidationCheck.Properties.RadioGroupIndex = 0;
            this.peselValidationCheck.Size = new System.Drawing.Size(233, 19);
            this.peselValidationCheck.TabIndex = 13;
            this.peselValidationCheck.TabStop = false;
            this.peselValidationCheck.CheckedChanged += new System.EventHandler(this.validationCheck_CheckedChanged);
            // 
            // nipValidationCheck
            // 
            this.nipValidationCheck.Location = new System.Drawing.Point(12, 195);
            this.nipValidationCheck.Name = "nipValidationCheck";
            this.nipValidationCheck.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.nipValidationCheck.Properties.Appearance.Options.UseFont = true;
            this.nipValidationCheck.Properties.Caption = "Validate NIP";
            this.nipValidationCheck.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.nipValidationCheck.Properties.RadioGroupIndex = 0;
            this.nipValidationCheck.Size = new System.Drawing.Size(233, 19);
            this.nipValidationCheck.TabIndex = 12;
            this.nipValidationCheck.TabStop = false;
            this.nipValidationCheck.CheckedChanged += new System.EventHandler(this.validationCheck_CheckedChanged);
            // 
            // dataSourceValidationCheck
            // 
            this.dataSourceValidationCheck.Location = new System.Drawing.Point(12, 145);
            this.dataSourceValidationCheck.Name = "dataSourceValidationCheck";
            this.dataSourceValidationCheck.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.dataSourceValidationCheck.Properties.Appearance.Options.UseFont = true;
            this.dataSourceValidationCheck.Properties.Caption = "Validate column datasource uniqueness ";
            this.dataSourceValidationCheck.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.dataSourceValidationCheck.Properties.RadioGroupIndex = 0;
            this.dataSourceValidationCheck.Size = new System.Drawing.Size(265, 19);
            this.dataSourceValidationCheck.TabIndex = 11;
            this.dataSourceValidationCheck.TabStop = false;
            this.dataSourceValidationCheck.CheckedChanged += new System.EventHandler(this.validationCheck_CheckedChanged);
            // 
            // propertiesLabel
            // 
            this.propertiesLabel.Location = new System.Drawing.Point(14, 287);
            this.propertiesLabel.Name = "labelControl3";
            this.propertiesLabel.Size = new System.Drawing.Size(123, 13);
            this.propertiesLabel.TabIndex = 14;
            this.propertiesLabel.Text = "Validation rule properties:";
            // 
            // inactiveValueCheck
            // 
            this.inactiveValueCheck.Location = new System.Drawing.Point(12, 170);
            this.inactiveValueCheck.Name = "inactiveValueCheck";
            this.inactiveValueCheck.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.inactiveValueCheck.Properties.Appearance.Options.UseFont = true;
            this.inactiveValueCheck.Properties.Caption = "Inactive value validation (dropDowns only)";
            this.inactiveValueCheck.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.inactiveValueCheck.Properties.RadioGroupIndex = 0;
            this.inactiveValueCheck.Size = new System.Drawing.Size(278, 19);
            this.inactiveValueCheck.TabIndex = 15;
            this.inactiveValueCheck.TabStop = false;
            this.inactiveValueCheck.CheckedChanged += new System.EventHandler(this.validationCheck_CheckedChanged);
            // 
            // emailValidationCheck
            // 
            this.emailValidationCheck.Location = new System.Drawing.Point(12, 245);
            this.emailValidationCheck.Name = "emailValidationCheck";
            this.emailValidationCheck.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.emailValidationCheck.Properties.Appearance.Options.UseFont = true;
            this.emailValidationCheck.Properties.Caption = "Validate E-mail";
            this.emailValidationCheck.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.emailValidationCheck.Properties.RadioGroupIndex = 0;
            this.emailValidationCheck.Size = new System.Drawing.Size(233, 19);
            this.emailValidationCheck.TabIndex = 16;
            this.emailValidationCheck.TabStop = false;
            this.emailValidationCheck.CheckedChanged += new System.EventHandler(this.validationCheck_CheckedChanged);
            // 
            // OpListValidationRulesEditForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(347, 522);
            this.Controls.Add(this.emailValidationCheck);
            this.Controls.Add(this.inactiveValueCheck);
            this.Controls.Add(this.propertiesLabel);
            this.Controls.Add(this.peselValidationCheck);
            this.Controls.Add(this.nipValidationCheck);
            this.Controls.Add(this.dataSourceValidationCheck);
            this.Controls.Add(this.ruleProperties);
            this.Controls.Add(this.condtionValidationCheck);
            this.Controls.Add(this.comparedValidationCheck);
            this.Controls.Add(this.noValidationCheck);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpListValidationRulesEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Customize Validation Rules";
            ((System.ComponentModel.ISupportInitialize)(this.topPanel)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedControlsCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.noValidationCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.condtionValidationCheck.Properties)).EndInit();
            this.propertyGridMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comparedValidationCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.peselValidationCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nipValidationCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSourceValidationCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.inactiveValueCheck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailValidationCheck.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
