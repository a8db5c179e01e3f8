/*
 * Dialog that edits a UserColumnStyleCondition in place on two tabs: a filter builder over the
 * supplied columns, and a free SQL text area. Building a filter writes the builder string to
 * CriteriaExpression and its SQL translation to SqlExpression. Typed SQL is also kept as the
 * criteria only when the builder reads it back unchanged; otherwise the condition becomes
 * advanced. Leaving the builder tab saves both strings, and returning is refused for an advanced
 * condition whose SQL has changed since then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.Infrastructure;

using ColumnInfo = Optima.Common.DataAccess.DataBase.ColumnInfo;
using OpBasicFilterBuilderControl = Optima.Common.View.WinForms.Controls.OpBasicFilterBuilderControl;
using OpDateEditRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpDateEditRepositoryItem;
using OpEditForm = Optima.Common.View.WinForms.OpEditForm;
using OpLabel = Optima.Common.View.WinForms.Controls.OpLabel;
using OpTabControl = Optima.Common.View.WinForms.Controls.OpTabControl;
using OpTabPage = Optima.Common.View.WinForms.Controls.OpTabPage;
using OpTextArea = Optima.Common.View.WinForms.Controls.OpTextArea;
using ViewContext = Optima.Common.View.WinForms.ViewContext;
namespace Priteno.Common.View.WinForms.Settings.Customization.ListCustomization
{
    public class UserColumnStyleConditionEditView : OpEditForm
    {
        /// <summary>
        /// The caller's own object; every edit lands in it directly, not in a copy.
        /// </summary>
        readonly UserColumnStyleCondition Cnd;
        readonly ColumnInfo[] cols;
        /// <summary>
        /// Maps each field name to its CLR type; InitializeColumnInfo fills it and the SQL
        /// converter reads it.
        /// </summary>
        IDictionary<string, Type> colType;

        /// <summary>
        /// Leaves Condition null and the column list empty. Only the other constructor gives OnLoad
        /// a condition to work on.
        /// </summary>
        public UserColumnStyleConditionEditView()
        {
            Cnd = null;
            cols = new ColumnInfo[0];
            colType = null;
            isIiniialized = false;
            AdvancedExpression = string.Empty;
            AdvancedExpressionText = string.Empty;

            InitializeComponent();
        }

        public UserColumnStyleConditionEditView(ViewContext context, UserColumnStyleCondition condition, ColumnInfo[] availableColumns)
            : base(context)
        {
            Cnd = null;
            cols = new ColumnInfo[0];
            colType = null;
            isIiniialized = false;
            AdvancedExpression = string.Empty;
            AdvancedExpressionText = string.Empty;

            InitializeComponent();
            Cnd = condition;
            cols = availableColumns;
        }

        #region Properties

        public UserColumnStyleCondition Condition { get { return Cnd; } }

        #endregion

        #region Events
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Columns and colType must exist before any expression is loaded, because
            // OnFilterChanged converts through colType.
            InitializeColumnInfo();
            // A simple condition whose criteria the builder reads back unchanged rebuilds its SQL
            // from the builder. Anything else, including unreadable criteria, is shown as raw SQL
            // and checked again by OnSqlChanged.
            if (!Condition.IsAdvanced && CheckFilterExpression(Condition.CriteriaExpression))
            {
                OnFilterChanged();
            }
            else
            {
                uxAdvancedFilterTextArea.Text = Condition.SqlExpression;
                OnSqlChanged();
            }
            if (Condition.IsAdvanced)
            {
                // Selecting this page fires SelectedPageChanging with the main page as the
                // previous page. Because isIiniialized is still false, no snapshot is taken.
                uxTabControl.SelectedTabPage = uxAdvancedTabPage;
            }
            isIiniialized = true;
        }

        private void uxBasicFilterBuilder_FilterStringChanged(object sender, EventArgs e)
        {
            // Only a string that differs from the stored criteria rebuilds the SQL.
            if (uxBasicFilterBuilder.FilterString != Condition.CriteriaExpression)
            {
                OnFilterChanged();
            }
        }

        private void uxAdvancedFilterTextArea_Validated(object sender, EventArgs e)
        {
            // Runs after the text area passes validation on losing focus, not on every keystroke;
            // unchanged text is ignored.
            if (uxAdvancedFilterTextArea.Text != Condition.SqlExpression)
            {
                OnSqlChanged();
            }
        }

        private void uxTabControl_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            if (e.Page == uxMainTabPage)
            { //Przełączenie na zakładkę gdzie będzie można zacząć edytować filtr
                if (Condition.IsAdvanced)
                { //Czy nastąpić ma wyzerowanie panelu filtra?
                    // Returning is allowed only if the SQL still equals the snapshot taken when
                    // the builder tab was left. The saved builder string is then restored and the
                    // SQL is rebuilt from it. Otherwise the switch is cancelled, so hand-written
                    // SQL is not replaced by the builder's filter.
                    if (Condition.SqlExpression == AdvancedExpressionText)
                    { //Filtr nie został zmieniony, można przyjąć poprzedni filtr
                        uxBasicFilterBuilder.FilterString = AdvancedExpression;
                        OnFilterChanged();
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
            else if (e.PrevPage == uxMainTabPage)
            { //Przełączenie z zakładki gdzie można było zdefiniować filtr
                // Takes a snapshot of both forms, used later to decide whether a return to the
                // builder tab is allowed.
                if (isIiniialized)
                {
                    AdvancedExpression = Condition.CriteriaExpression;
                    AdvancedExpressionText = Condition.SqlExpression;
                }
            }
        }
        #endregion

        private void InitializeColumnInfo()
        {
            colType = new Dictionary<string, Type>(cols.Length);
            foreach (ColumnInfo i in cols)
            {
                RepositoryItem repType = null;

                FilterColumnClauseClass factory= FilterColumnClauseClass.Generic;

                // NotNullType makes nullable dates match too, and they get the date editor.
                // Strings get the string clause set, and every other type uses the generic clauses
                // with the builder's default editor.
                if (i.Type.NotNullType == typeof(DateTime))
                {
                    repType = new OpDateEditRepositoryItem();
                }
                else if (i.Type.Type == typeof(string))
                {
                    factory = FilterColumnClauseClass.String;
                }

                var col = new UnboundFilterColumn(i.Name, i.Name, i.Type.Type, repType,
                                                              factory);
                uxBasicFilterBuilder.FilterColumns.Add(col);
                // The indexer overwrites, so a repeated column name keeps the last type instead of
                // throwing.
                colType[col.FieldName] = col.ColumnType;
            }
        }

        private void OnFilterChanged()
        {
            Condition.CriteriaExpression = uxBasicFilterBuilder.FilterString;
            // The SQL is built from the builder's parsed criteria plus colType, not from the
            // criteria string.
            Condition.SqlExpression = Optima.Common.View.WinForms.DevExFilterConverter.GetWhereClauseWithFieldTypes(
                uxBasicFilterBuilder.FilterCriteria,
                colType,
                null
            );
            uxAdvancedFilterTextArea.Text = Condition.SqlExpression;
            uxBasicFilterBuilderPreview.Text = Condition.SqlExpression;
        }

        private void OnSqlChanged()
        {
            Condition.SqlExpression = uxAdvancedFilterTextArea.Text;
            // SQL that the builder accepts unchanged also serves as the criteria, which keeps the
            // condition simple. Otherwise the criteria is cleared, which makes non-empty SQL
            // advanced and leaves the preview untouched.
            if (CheckFilterExpression(Condition.SqlExpression))
            {
                Condition.CriteriaExpression = Condition.SqlExpression;
                uxBasicFilterBuilderPreview.Text = Condition.SqlExpression;
            }
            else
            {
                Condition.CriteriaExpression = string.Empty;
            }
        }

        private bool CheckFilterExpression(string filterExpression)
        {
            try
            {
                // Side effect: the builder keeps the tested expression, or is emptied on a parse
                // error.
                uxBasicFilterBuilder.FilterString = filterExpression;
                // A string the builder accepts but stores in a different form still counts as a
                // failure.
                return uxBasicFilterBuilder.FilterString == filterExpression;
            }
            catch (CriteriaParserException)
            {
                uxBasicFilterBuilder.FilterString = string.Empty;
                return false;
            }
        }

        #region Components
        System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the two tabs and wires the three handlers that drive the form: tab change,
        /// builder string change, and SQL text validation.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(UserColumnStyleConditionEditView));
            uxTabControl = new OpTabControl();
            uxMainTabPage = new OpTabPage();
            uxBasicFilterBuilder = new OpBasicFilterBuilderControl();
            uxBasicFilterBuilderPreview = new OpTextArea();
            uxAdvancedTabPage = new OpTabPage();
            uxAdvancedFilterLabel = new OpLabel();
            uxAdvancedFilterTextArea = new OpTextArea();
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).BeginInit();
            this.uxTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxMainTabPage)).BeginInit();
            this.uxMainTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxBasicFilterBuilderPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAdvancedTabPage)).BeginInit();
            this.uxAdvancedTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxAdvancedFilterTextArea.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // uxSaveButton
            // 
            resources.ApplyResources(this.uxSaveButton, "uxSaveButton");
            this.uxSaveButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxSaveButton.ImageOptions.Image")));
            this.uxSaveButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            // 
            // uxCancelButton
            // 
            resources.ApplyResources(this.uxCancelButton, "uxCancelButton");
            this.uxCancelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancelButton.ImageOptions.Image")));
            this.uxCancelButton.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
            // 
            // uxCancelButtonStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxSaveButton, resources.GetString("uxSaveButton.StatusMessage"));
            // 
            // uxExitButtonStatusMessageProvider
            // 
            this.uxStatusMessageProvider.SetStatusMessage(this.uxCancelButton, resources.GetString("uxCancelButton.StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.GroupAnimationLength = 0;
            this.uxRibbon.PageAnimationLength = 0;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxTabControl
            // 
            resources.ApplyResources(this.uxTabControl, "uxTabControl");
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.SelectedTabPage = this.uxMainTabPage;
            this.uxTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.uxMainTabPage,
            this.uxAdvancedTabPage});
            this.uxTabControl.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(this.uxTabControl_SelectedPageChanging);
            // 
            // uxMainTabPage
            // 
            this.uxMainTabPage.Controls.Add(this.uxBasicFilterBuilder);
            this.uxMainTabPage.Controls.Add(this.uxBasicFilterBuilderPreview);
            this.uxMainTabPage.Name = "uxMainTabPage";
            resources.ApplyResources(this.uxMainTabPage, "uxMainTabPage");
            // 
            // uxBasicFilterBuilder
            // 
            resources.ApplyResources(this.uxBasicFilterBuilder, "uxBasicFilterBuilder");
            this.uxBasicFilterBuilder.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.uxBasicFilterBuilder.Name = "uxBasicFilterBuilder";
            this.uxBasicFilterBuilder.FilterStringChanged += new System.EventHandler(this.uxBasicFilterBuilder_FilterStringChanged);
            // 
            // uxBasicFilterBuilderPreview
            // 
            resources.ApplyResources(this.uxBasicFilterBuilderPreview, "uxBasicFilterBuilderPreview");
            this.uxBasicFilterBuilderPreview.MenuManager = this.uxRibbon;
            this.uxBasicFilterBuilderPreview.Name = "uxBasicFilterBuilderPreview";
            this.uxBasicFilterBuilderPreview.Properties.ReadOnly = true;
            this.uxBasicFilterBuilderPreview.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // uxAdvancedTabPage
            // 
            this.uxAdvancedTabPage.Controls.Add(this.uxAdvancedFilterLabel);
            this.uxAdvancedTabPage.Controls.Add(this.uxAdvancedFilterTextArea);
            this.uxAdvancedTabPage.Name = "uxAdvancedTabPage";
            resources.ApplyResources(this.uxAdvancedTabPage, "uxAdvancedTabPage");
            // 
            // uxAdvancedFilterLabel
            // 
            this.uxAdvancedFilterLabel.Appearance.Options.UseTextOptions = true;
            this.uxAdvancedFilterLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.uxAdvancedFilterLabel, "uxAdvancedFilterLabel");
            this.uxAdvancedFilterLabel.Name = "uxAdvancedFilterLabel";
            // 
            // uxAdvancedFilterTextArea
            // 
            resources.ApplyResources(this.uxAdvancedFilterTextArea, "uxAdvancedFilterTextArea");
            this.uxAdvancedFilterTextArea.MenuManager = this.uxRibbon;
            this.uxAdvancedFilterTextArea.Name = "uxAdvancedFilterTextArea";
            this.uxAdvancedFilterTextArea.Validated += new System.EventHandler(this.uxAdvancedFilterTextArea_Validated);
            // 
            // UserColumnStyleConditionEditView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.uxTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserColumnStyleConditionEditView";
            this.ShowIcon = false;
            this.Controls.SetChildIndex(this.uxCancelButton, 0);
            this.Controls.SetChildIndex(this.uxSaveButton, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxTabControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxTabControl)).EndInit();
            this.uxTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxMainTabPage)).EndInit();
            this.uxMainTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxBasicFilterBuilderPreview.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxAdvancedTabPage)).EndInit();
            this.uxAdvancedTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uxAdvancedFilterTextArea.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        OpTabControl uxTabControl;
        OpTabPage uxMainTabPage;
        OpTextArea uxBasicFilterBuilderPreview;
        OpTabPage uxAdvancedTabPage;
        OpTextArea uxAdvancedFilterTextArea;
        OpLabel uxAdvancedFilterLabel;
        #endregion
        OpBasicFilterBuilderControl uxBasicFilterBuilder;
        /// <summary>
        /// Set at the end of OnLoad; until then, tab switches take no snapshot.
        /// </summary>
        private bool isIiniialized;
        /// <summary>
        /// Builder string and SQL saved the last time the builder tab was left after loading.
        /// </summary>
        private string AdvancedExpression;
        private string AdvancedExpressionText;
    }
}
