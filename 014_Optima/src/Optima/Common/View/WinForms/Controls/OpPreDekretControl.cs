/*
 * Builds the control's visual tree. InitializeComponent creates the date, amount, schema and
 * journal editors, the Ksieguj button, whose Click runs uxKsiegujButton_Click, and a grid whose
 * columns bind to DeE_ fields with in-place lookups for category and Wn/Ma accounts.
 * uxSublistManager ties that grid to the add, edit and delete buttons, orders rows by DeE_Lp with
 * auto numbering, and edits in place through a recordset. Initialization and layout are suspended
 * for the whole setup and resumed at the end, so child properties apply as one batch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using CDNBase;
using CDNHeal;
using CDNKH;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using Optima.Common.Logic.Messages;
using Optima.Common.View.Common;
using Optima.Common.View.Presenters;
using Optima.Common.View.Presenters.Lookups;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Sublists;
using Optima.Common.View.WinForms.Settings.View;
using Optima.Common.View.WinForms.Controls.GridViews;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Messages;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;

using DevExpress.XtraEditors.Repository;

using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
using OpWalutaColumn = Priteno.Common.View.WinForms.Controls.OpWalutaColumn;
namespace Optima.Common.View.WinForms.Controls
{
    partial class OpPreDekretControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this check skips the call
            // while it stays null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The constructor calls this last, after resetting its state flags; Initialize and OnLoad
        /// then rely on every ux field created here being non-null.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpPreDekretControl));
            this.uxDataKsiegowaniaLabel = new OpLabel();
            this.uxDataKsiegowaniaDateEdit = new OpDateEdit();
            this.uxKwotaWn = new OpCurrencyEdit();
            this.uxKwotaWnLabel = new OpLabel();
            this.uxKwotaMaLabel = new OpLabel();
            this.uxKwotaMa = new OpCurrencyEdit();
            this.uxKsiegujButton = new OpButton();
            this.uxSchematKsiegowyControl = new OpSchematKsiegowyControl();
            this.uxAddDropDownButton = new OpDropDownButton();
            this.uxPopupInsertMenu = new Optima.Common.View.WinForms.Components.OpPopupMenu();
            this.uxDeleteButton = new OpButton();
            this.uxEditButton = new OpButton();
            this.uxGrid = new Optima.Common.View.WinForms.Controls.Inner.OpInnerSublistGrid();
            this.uxGridSublistView = new Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView();
            this.uxLp_PredekretColumn = new OpGridColumn();
            this.uxKategoria_PredekretColumn = new OpGridColumn();
            this.uxLIPE_Kategoria = new Optima.Common.View.WinForms.Controls.Infrastructure.OpLookupInPlaceEditRepositoryItem();
            this.uxOpis_PredekretColumn = new OpGridColumn();
            this.uxLIPE_KategoriaOpis = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.uxKontoWn_PredekretColumn = new OpGridColumn();
            this.uxLIPE_KontoWn = new Optima.Common.View.WinForms.Controls.Infrastructure.OpLookupInPlaceEditRepositoryItem();
            this.uxKontoWnNazwa_PredekretColumn = new OpGridColumn();
            this.uxKontoMa_PredekretColumn = new OpGridColumn();
            this.uxLIPE_KontoMa = new Optima.Common.View.WinForms.Controls.Infrastructure.OpLookupInPlaceEditRepositoryItem();
            this.uxKontoMaNazwa_PredekretColumn = new OpGridColumn();
            this.uxKwotaWal_PredekretColumn = new OpWalutaColumn();
            this.uxLIPE_KwotaWal = new Optima.Common.View.WinForms.Controls.Infrastructure.OpSpinRepositoryItem();
            this.uxWaluta_PredekretColumn = new OpWalutaColumn();
            this.uxKwotSys_PredekretColumn = new OpGridColumn();
            this.uxLIPE_KwotaSys = new Optima.Common.View.WinForms.Controls.Infrastructure.OpSpinRepositoryItem();
            this.uxStatusRozrachunku_PredekretKolumn = new OpGridColumn();
            this.uxSublistManager = new Optima.Common.View.WinForms.Sublists.OpSublistManager();
            this.DziennikDropDown = new OpDropDown();
            this.DziennikLabel = new OpLabel();
            this.uxDziennikControl = new OpDziennikControl();
            this.uxHotKeyProvider = new Optima.Common.View.WinForms.Components.OpHotKeyProvider();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataKsiegowaniaDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataKsiegowaniaDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKwotaWn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKwotaMa.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSchematKsiegowyControl)).BeginInit();
            this.uxSchematKsiegowyControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPopupInsertMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGridSublistView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_Kategoria)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_KategoriaOpis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_KontoWn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_KontoMa)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_KwotaWal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_KwotaSys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DziennikDropDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDziennikControl)).BeginInit();
            this.uxDziennikControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // uxDataKsiegowaniaLabel
            // 
            resources.ApplyResources(this.uxDataKsiegowaniaLabel, "uxDataKsiegowaniaLabel");
            this.uxDataKsiegowaniaLabel.Name = "uxDataKsiegowaniaLabel";
            // 
            // uxDataKsiegowaniaDateEdit
            // 
            resources.ApplyResources(this.uxDataKsiegowaniaDateEdit, "uxDataKsiegowaniaDateEdit");
            this.uxDataKsiegowaniaDateEdit.Name = "uxDataKsiegowaniaDateEdit";
            this.uxDataKsiegowaniaDateEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.uxDataKsiegowaniaDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxDataKsiegowaniaDateEdit.Properties.Buttons"))))});
            this.uxDataKsiegowaniaDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // uxKwotaWn
            // 
            resources.ApplyResources(this.uxKwotaWn, "uxKwotaWn");
            this.uxKwotaWn.Name = "uxKwotaWn";
            this.uxKwotaWn.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxKwotaWn.Properties.EditFormat.FormatString = "n2";
            this.uxKwotaWn.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.uxKwotaWn.Properties.Mask.EditMask = resources.GetString("uxKwotaWn.Properties.Mask.EditMask");
            this.uxKwotaWn.Properties.MaxLength = 14;
            this.uxKwotaWn.Properties.MaxValue = new decimal(new int[] { 276447231, 23283, 0, 131072 });
            this.uxKwotaWn.Properties.MinValue = new decimal(new int[] { 276447231, 23283, 0, -2147352576 });
            // 
            // uxKwotaWnLabel
            // 
            resources.ApplyResources(this.uxKwotaWnLabel, "uxKwotaWnLabel");
            this.uxKwotaWnLabel.Name = "uxKwotaWnLabel";
            // 
            // uxKwotaMaLabel
            // 
            resources.ApplyResources(this.uxKwotaMaLabel, "uxKwotaMaLabel");
            this.uxKwotaMaLabel.Name = "uxKwotaMaLabel";
            // 
            // uxKwotaMa
            // 
            resources.ApplyResources(this.uxKwotaMa, "uxKwotaMa");
            this.uxKwotaMa.Name = "uxKwotaMa";
            this.uxKwotaMa.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxKwotaMa.Properties.EditFormat.FormatString = "n2";
            this.uxKwotaMa.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.uxKwotaMa.Properties.Mask.EditMask = resources.GetString("uxKwotaMa.Properties.Mask.EditMask");
            this.uxKwotaMa.Properties.MaxLength = 14;
            this.uxKwotaMa.Properties.MaxValue = new decimal(new int[] { 276447231, 23283, 0, 131072 });
            this.uxKwotaMa.Properties.MinValue = new decimal(new int[] { 276447231, 23283, 0, -2147352576 });
            // 
            // uxKsiegujButton
            // 
            resources.ApplyResources(this.uxKsiegujButton, "uxKsiegujButton");
            this.uxKsiegujButton.Image = "Policz32";
            this.uxKsiegujButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxKsiegujButton.ImageOptions.Image")));
            this.uxKsiegujButton.Name = "uxKsiegujButton";
            this.uxKsiegujButton.Click += new System.EventHandler(this.uxKsiegujButton_Click);
            // 
            // uxSchematKsiegowyControl
            // 
            resources.ApplyResources(this.uxSchematKsiegowyControl, "uxSchematKsiegowyControl");
            this.uxSchematKsiegowyControl.Appearance.Options.UseBackColor = true;
            this.uxSchematKsiegowyControl.ContainerControl = this;
            this.uxSchematKsiegowyControl.DokumentPodTyp = 0L;
            this.uxSchematKsiegowyControl.Name = "uxSchematKsiegowyControl";
            this.uxSchematKsiegowyControl.SchematId = 0L;
            this.uxSchematKsiegowyControl.SchematPodTyp = 0L;
            this.uxSchematKsiegowyControl.SchematTyp = Optima.Common.View.Common.SchematKsiegowyDataSource.TypDokumentu.undefined;
            this.uxSchematKsiegowyControl.SelectedItem = null;
            // 
            // uxAddDropDownButton
            // 
            resources.ApplyResources(this.uxAddDropDownButton, "uxAddDropDownButton");
            this.uxAddDropDownButton.DropDownControl = this.uxPopupInsertMenu;
            this.uxAddDropDownButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAddDropDownButton.ImageOptions.Image")));
            this.uxAddDropDownButton.Name = "uxAddDropDownButton";
            // 
            // uxPopupInsertMenu
            // 
            this.uxPopupInsertMenu.Name = "uxPopupInsertMenu";
            // 
            // uxDeleteButton
            // 
            resources.ApplyResources(this.uxDeleteButton, "uxDeleteButton");
            this.uxDeleteButton.Image = "Usun32";
            this.uxDeleteButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxDeleteButton.ImageOptions.Image")));
            this.uxDeleteButton.Name = "uxDeleteButton";
            // 
            // uxEditButton
            // 
            resources.ApplyResources(this.uxEditButton, "uxEditButton");
            this.uxEditButton.Image = "Lupa32";
            this.uxEditButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEditButton.ImageOptions.Image")));
            this.uxEditButton.Name = "uxEditButton";
            // 
            // uxGrid
            // 
            resources.ApplyResources(this.uxGrid, "uxGrid");
            this.uxGrid.ContainerControl = this;
            this.uxGrid.MainView = this.uxGridSublistView;
            this.uxGrid.Name = "uxGrid";
            this.uxGrid.PersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Never;
            this.uxGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.uxLIPE_Kategoria,
            this.uxLIPE_KategoriaOpis,
            this.uxLIPE_KontoWn,
            this.uxLIPE_KontoMa,
            this.uxLIPE_KwotaWal,
            this.uxLIPE_KwotaSys});
            this.uxGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxGridSublistView});
            // 
            // uxGridSublistView
            // 
            this.uxGridSublistView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxLp_PredekretColumn,
            this.uxKategoria_PredekretColumn,
            this.uxOpis_PredekretColumn,
            this.uxKontoWn_PredekretColumn,
            this.uxKontoWnNazwa_PredekretColumn,
            this.uxKontoMa_PredekretColumn,
            this.uxKontoMaNazwa_PredekretColumn,
            this.uxKwotaWal_PredekretColumn,
            this.uxWaluta_PredekretColumn,
            this.uxKwotSys_PredekretColumn,
            this.uxStatusRozrachunku_PredekretKolumn});
            this.uxGridSublistView.GridControl = this.uxGrid;
            this.uxGridSublistView.Name = "uxGridSublistView";
            this.uxGridSublistView.OptionsSelection.CheckBoxMultiSelect = true;
            this.uxGridSublistView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.uxLp_PredekretColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // uxLp_PredekretColumn
            // 
            resources.ApplyResources(this.uxLp_PredekretColumn, "uxLp_PredekretColumn");
            this.uxLp_PredekretColumn.FieldName = "DeE_Lp";
            this.uxLp_PredekretColumn.FieldNameSortGroup = "DeE_Lp";
            this.uxLp_PredekretColumn.Name = "uxLp_PredekretColumn";
            this.uxLp_PredekretColumn.ObjectBehindRecordsetFieldName = "Lp";
            // 
            // uxKategoria_PredekretColumn
            // 
            resources.ApplyResources(this.uxKategoria_PredekretColumn, "uxKategoria_PredekretColumn");
            this.uxKategoria_PredekretColumn.ColumnEdit = this.uxLIPE_Kategoria;
            this.uxKategoria_PredekretColumn.FieldName = "DeE_KatId";
            this.uxKategoria_PredekretColumn.FieldNameSortGroup = "Kat_KodSzczegol";
            this.uxKategoria_PredekretColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.uxKategoria_PredekretColumn.Name = "uxKategoria_PredekretColumn";
            this.uxKategoria_PredekretColumn.ObjectBehindRecordsetFieldName = "KatID";
            this.uxKategoria_PredekretColumn.OptionsColumn.AllowEdit = true;
            // 
            // uxLIPE_Kategoria
            // 
            resources.ApplyResources(this.uxLIPE_Kategoria, "uxLIPE_Kategoria");
            this.uxLIPE_Kategoria.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxLIPE_Kategoria.CanPerformLookup = true;
            this.uxLIPE_Kategoria.Lookup.CollectionClass = "CDN.Kategorie";
            this.uxLIPE_Kategoria.Lookup.Column = this.uxKategoria_PredekretColumn;
            this.uxLIPE_Kategoria.Lookup.ContainerControl = this;
            this.uxLIPE_Kategoria.Lookup.DisplayField = "Kat_KodSzczegol";
            this.uxLIPE_Kategoria.Lookup.KeyField = "Kat_KatId";
            this.uxLIPE_Kategoria.Lookup.ListViewId = ViewId.Kategorie;
            this.uxLIPE_Kategoria.Lookup.ProcedureId = Optima.Common.ProcedureId.Kategorie;
            this.uxLIPE_Kategoria.Lookup.ValueProperty = "Kategoria";
            this.uxLIPE_Kategoria.Name = "uxLIPE_Kategoria";
            // 
            // uxOpis_PredekretColumn
            // 
            resources.ApplyResources(this.uxOpis_PredekretColumn, "uxOpis_PredekretColumn");
            this.uxOpis_PredekretColumn.ColumnEdit = this.uxLIPE_KategoriaOpis;
            this.uxOpis_PredekretColumn.FieldName = "DeE_Kategoria";
            this.uxOpis_PredekretColumn.FieldNameSortGroup = "DeE_Kategoria";
            this.uxOpis_PredekretColumn.Name = "uxOpis_PredekretColumn";
            this.uxOpis_PredekretColumn.ObjectBehindRecordsetFieldName = "Opis";
            this.uxOpis_PredekretColumn.OptionsColumn.AllowEdit = true;
            // 
            // uxLIPE_KategoriaOpis
            // 
            resources.ApplyResources(this.uxLIPE_KategoriaOpis, "uxLIPE_KategoriaOpis");
            this.uxLIPE_KategoriaOpis.Name = "uxLIPE_KategoriaOpis";
            // 
            // uxKontoWn_PredekretColumn
            // 
            resources.ApplyResources(this.uxKontoWn_PredekretColumn, "uxKontoWn_PredekretColumn");
            this.uxKontoWn_PredekretColumn.ColumnEdit = this.uxLIPE_KontoWn;
            this.uxKontoWn_PredekretColumn.FieldName = "DeE_KontoWn";
            this.uxKontoWn_PredekretColumn.FieldNameSortGroup = "DeE_KontoWn";
            this.uxKontoWn_PredekretColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.uxKontoWn_PredekretColumn.Name = "uxKontoWn_PredekretColumn";
            this.uxKontoWn_PredekretColumn.ObjectBehindRecordsetFieldName = "KontoWNSymbol";
            this.uxKontoWn_PredekretColumn.OptionsColumn.AllowEdit = true;
            // 
            // uxLIPE_KontoWn
            // 
            resources.ApplyResources(this.uxLIPE_KontoWn, "uxLIPE_KontoWn");
            this.uxLIPE_KontoWn.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxLIPE_KontoWn.CanPerformLookup = true;
            this.uxLIPE_KontoWn.Lookup.CollectionClass = "CDN.Konta";
            this.uxLIPE_KontoWn.Lookup.Column = this.uxKontoWn_PredekretColumn;
            this.uxLIPE_KontoWn.Lookup.ContainerControl = this;
            this.uxLIPE_KontoWn.Lookup.DisplayField = "Acc_Numer";
            this.uxLIPE_KontoWn.Lookup.DisplayProperty = "Numer";
            this.uxLIPE_KontoWn.Lookup.KeyField = "Acc_AccId";
            this.uxLIPE_KontoWn.Lookup.ListViewId = ViewId.PlanKont;
            this.uxLIPE_KontoWn.Lookup.ProcedureId = Optima.Common.ProcedureId.PlanKont;
            this.uxLIPE_KontoWn.Lookup.ValueProperty = "KontoWn";
            this.uxLIPE_KontoWn.Name = "uxLIPE_KontoWn";
            // 
            // uxKontoWnNazwa_PredekretColumn
            // 
            resources.ApplyResources(this.uxKontoWnNazwa_PredekretColumn, "uxKontoWnNazwa_PredekretColumn");
            this.uxKontoWnNazwa_PredekretColumn.FieldName = "DeE_KontoWn";
            this.uxKontoWnNazwa_PredekretColumn.FieldNameSortGroup = "DeE_KontoWn";
            this.uxKontoWnNazwa_PredekretColumn.Name = "uxKontoWnNazwa_PredekretColumn";
            // 
            // uxKontoMa_PredekretColumn
            // 
            resources.ApplyResources(this.uxKontoMa_PredekretColumn, "uxKontoMa_PredekretColumn");
            this.uxKontoMa_PredekretColumn.ColumnEdit = this.uxLIPE_KontoMa;
            this.uxKontoMa_PredekretColumn.FieldName = "DeE_KontoMa";
            this.uxKontoMa_PredekretColumn.FieldNameSortGroup = "DeE_KontoMa";
            this.uxKontoMa_PredekretColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.uxKontoMa_PredekretColumn.Name = "uxKontoMa_PredekretColumn";
            this.uxKontoMa_PredekretColumn.ObjectBehindRecordsetFieldName = "KontoMASymbol";
            this.uxKontoMa_PredekretColumn.OptionsColumn.AllowEdit = true;
            // 
            // uxLIPE_KontoMa
            // 
            resources.ApplyResources(this.uxLIPE_KontoMa, "uxLIPE_KontoMa");
            this.uxLIPE_KontoMa.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxLIPE_KontoMa.CanPerformLookup = true;
            this.uxLIPE_KontoMa.Lookup.CollectionClass = "CDN.Konta";
            this.uxLIPE_KontoMa.Lookup.Column = this.uxKontoMa_PredekretColumn;
            this.uxLIPE_KontoMa.Lookup.ContainerControl = this;
            this.uxLIPE_KontoMa.Lookup.DisplayField = "Acc_Numer";
            this.uxLIPE_KontoMa.Lookup.DisplayProperty = "Numer";
            this.uxLIPE_KontoMa.Lookup.KeyField = "Acc_AccId";
            this.uxLIPE_KontoMa.Lookup.ListViewId = ViewId.PlanKont;
            this.uxLIPE_KontoMa.Lookup.ProcedureId = Optima.Common.ProcedureId.PlanKont;
            this.uxLIPE_KontoMa.Lookup.ValueProperty = "KontoMa";
            this.uxLIPE_KontoMa.Name = "uxLIPE_KontoMa";
            // 
            // uxKontoMaNazwa_PredekretColumn
            // 
            resources.ApplyResources(this.uxKontoMaNazwa_PredekretColumn, "uxKontoMaNazwa_PredekretColumn");
            this.uxKontoMaNazwa_PredekretColumn.FieldName = "DeE_KontoMa";
            this.uxKontoMaNazwa_PredekretColumn.FieldNameSortGroup = "DeE_KontoMa";
            this.uxKontoMaNazwa_PredekretColumn.Name = "uxKontoMaNazwa_PredekretColumn";
            // 
            // uxKwotaWal_PredekretColumn
            // 
            resources.ApplyResources(this.uxKwotaWal_PredekretColumn, "uxKwotaWal_PredekretColumn");
            this.uxKwotaWal_PredekretColumn.ColumnEdit = this.uxLIPE_KwotaWal;
            this.uxKwotaWal_PredekretColumn.FieldName = "DeE_KwotaWal";
            this.uxKwotaWal_PredekretColumn.FieldNameSortGroup = "DeE_KwotaWal";
            this.uxKwotaWal_PredekretColumn.Name = "uxKwotaWal_PredekretColumn";
            this.uxKwotaWal_PredekretColumn.ObjectBehindRecordsetFieldName = "KwotaWal";
            this.uxKwotaWal_PredekretColumn.OptionsColumn.AllowEdit = true;
            // 
            // uxLIPE_KwotaWal
            // 
            resources.ApplyResources(this.uxLIPE_KwotaWal, "uxLIPE_KwotaWal");
            this.uxLIPE_KwotaWal.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxLIPE_KwotaWal.Mask.EditMask = resources.GetString("uxLIPE_KwotaWal.Mask.EditMask");
            this.uxLIPE_KwotaWal.MaxValue = new decimal(new int[] { 276447231, 23283, 0, 131072 });
            this.uxLIPE_KwotaWal.MinValue = new decimal(new int[] { 276447231, 23283, 0, -2147352576 });
            this.uxLIPE_KwotaWal.Name = "uxLIPE_KwotaWal";
            // 
            // uxWaluta_PredekretColumn
            // 
            resources.ApplyResources(this.uxWaluta_PredekretColumn, "uxWaluta_PredekretColumn");
            this.uxWaluta_PredekretColumn.FieldName = "DeE_Waluta";
            this.uxWaluta_PredekretColumn.FieldNameSortGroup = "DeE_Waluta";
            this.uxWaluta_PredekretColumn.Name = "uxWaluta_PredekretColumn";
            // 
            // uxKwotSys_PredekretColumn
            // 
            resources.ApplyResources(this.uxKwotSys_PredekretColumn, "uxKwotSys_PredekretColumn");
            this.uxKwotSys_PredekretColumn.ColumnEdit = this.uxLIPE_KwotaSys;
            this.uxKwotSys_PredekretColumn.FieldName = "DeE_Kwota";
            this.uxKwotSys_PredekretColumn.FieldNameSortGroup = "DeE_Kwota";
            this.uxKwotSys_PredekretColumn.Name = "uxKwotSys_PredekretColumn";
            this.uxKwotSys_PredekretColumn.ObjectBehindRecordsetFieldName = "Kwota";
            this.uxKwotSys_PredekretColumn.OptionsColumn.AllowEdit = true;
            // 
            // uxLIPE_KwotaSys
            // 
            resources.ApplyResources(this.uxLIPE_KwotaSys, "uxLIPE_KwotaSys");
            this.uxLIPE_KwotaSys.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.uxLIPE_KwotaSys.Mask.EditMask = resources.GetString("uxLIPE_KwotaSys.Mask.EditMask");
            this.uxLIPE_KwotaSys.MaxValue = new decimal(new int[] { 276447231, 23283, 0, 131072 });
            this.uxLIPE_KwotaSys.MinValue = new decimal(new int[] { 276447231, 23283, 0, -2147352576 });
            this.uxLIPE_KwotaSys.Name = "uxLIPE_KwotaSys";
            // 
            // uxStatusRozrachunku_PredekretKolumn
            // 
            resources.ApplyResources(this.uxStatusRozrachunku_PredekretKolumn, "uxStatusRozrachunku_PredekretKolumn");
            this.uxStatusRozrachunku_PredekretKolumn.FieldName = "DeE_Rozrachunki";
            this.uxStatusRozrachunku_PredekretKolumn.FieldNameSortGroup = "DeE_Rozrachunki";
            this.uxStatusRozrachunku_PredekretKolumn.Name = "uxStatusRozrachunku_PredekretKolumn";
            // 
            // uxSublistManager
            // 
            this.uxSublistManager.AddButton = this.uxAddDropDownButton;
            this.uxSublistManager.ContainerControl = this;
            this.uxSublistManager.DefaultAddMode = ListAddMode.InPlace;
            this.uxSublistManager.DeleteButton = this.uxDeleteButton;
            this.uxSublistManager.EditButton = this.uxEditButton;
            this.uxSublistManager.EditViewId = ViewId.PreDekretElement;
            this.uxSublistManager.EnableAutoNumeration = true;
            this.uxSublistManager.InPlaceEditType = InPlaceEditType.Recordset;
            this.uxSublistManager.OrderingFieldName = "DeE_Lp";
            this.uxSublistManager.OrderingProperty = "Lp";
            this.uxSublistManager.Sublist = this.uxGrid;
            // 
            // DziennikDropDown
            // 
            resources.ApplyResources(this.DziennikDropDown, "DziennikDropDown");
            this.DziennikDropDown.Name = "DziennikDropDown";
            this.DziennikDropDown.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("DziennikDropDown.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("DziennikDropDown.Properties.Buttons1"))))});
            this.DziennikDropDown.Properties.Sorted = true;
            // 
            // DziennikLabel
            // 
            resources.ApplyResources(this.DziennikLabel, "DziennikLabel");
            this.DziennikLabel.Name = "DziennikLabel";
            // 
            // uxDziennikControl
            // 
            resources.ApplyResources(this.uxDziennikControl, "uxDziennikControl");
            this.uxDziennikControl.Appearance.Options.UseBackColor = true;
            this.uxDziennikControl.ContainerControl = this;
            this.uxDziennikControl.DropBoxLocation = new System.Drawing.Point(0, 28);
            this.uxDziennikControl.DziennikId = 0L;
            this.uxDziennikControl.LabelLocation = new System.Drawing.Point(1, 3);
            this.uxDziennikControl.Name = "uxDziennikControl";
            this.uxDziennikControl.OkresObrachunkowyID = 0L;
            this.uxDziennikControl.SelectedItem = null;
            this.uxDziennikControl.Symbol = "";
            this.uxDziennikControl.ToExcludeDziId = 0;
            // 
            // OpPreDekretControl
            // 
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.uxDziennikControl);
            this.Controls.Add(this.uxGrid);
            this.Controls.Add(this.uxDeleteButton);
            this.Controls.Add(this.uxEditButton);
            this.Controls.Add(this.uxAddDropDownButton);
            this.Controls.Add(this.uxSchematKsiegowyControl);
            this.Controls.Add(this.uxKsiegujButton);
            this.Controls.Add(this.uxKwotaMaLabel);
            this.Controls.Add(this.uxKwotaWnLabel);
            this.Controls.Add(this.uxKwotaWn);
            this.Controls.Add(this.uxDataKsiegowaniaDateEdit);
            this.Controls.Add(this.uxDataKsiegowaniaLabel);
            this.Controls.Add(this.uxKwotaMa);
            this.Name = "OpPreDekretControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataKsiegowaniaDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDataKsiegowaniaDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKwotaWn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxKwotaMa.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxSchematKsiegowyControl)).EndInit();
            this.uxSchematKsiegowyControl.ResumeLayout(false);
            this.uxSchematKsiegowyControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxPopupInsertMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGridSublistView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_Kategoria)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_KategoriaOpis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_KontoWn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_KontoMa)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_KwotaWal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxLIPE_KwotaSys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DziennikDropDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDziennikControl)).EndInit();
            this.uxDziennikControl.ResumeLayout(false);
            this.uxDziennikControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private OpLabel uxDataKsiegowaniaLabel;
        private OpDateEdit uxDataKsiegowaniaDateEdit;
        private OpCurrencyEdit uxKwotaWn;
        private OpLabel uxKwotaWnLabel;
        private OpLabel uxKwotaMaLabel;
        private OpCurrencyEdit uxKwotaMa;
        private OpButton uxKsiegujButton;
        private OpSchematKsiegowyControl uxSchematKsiegowyControl;
        private Optima.Common.View.WinForms.Controls.Inner.OpInnerSublistGrid uxGrid;
        private Optima.Common.View.WinForms.Controls.GridViews.OpGridSublistView uxGridSublistView;
        private OpButton uxDeleteButton;
        private OpButton uxEditButton;
        private OpDropDownButton uxAddDropDownButton;
        private OpGridColumn uxKategoria_PredekretColumn;
        private OpGridColumn uxOpis_PredekretColumn;
        private OpGridColumn uxKontoWn_PredekretColumn;
        private OpGridColumn uxKontoMa_PredekretColumn;
        private OpGridColumn uxKwotSys_PredekretColumn;
        private Optima.Common.View.WinForms.Controls.Infrastructure.OpLookupInPlaceEditRepositoryItem uxLIPE_Kategoria;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit uxLIPE_KategoriaOpis;
        private Optima.Common.View.WinForms.Controls.Infrastructure.OpLookupInPlaceEditRepositoryItem uxLIPE_KontoWn;
        private Optima.Common.View.WinForms.Controls.Infrastructure.OpLookupInPlaceEditRepositoryItem uxLIPE_KontoMa;
        private Optima.Common.View.WinForms.Controls.Infrastructure.OpSpinRepositoryItem uxLIPE_KwotaWal;
        private Optima.Common.View.WinForms.Controls.Infrastructure.OpSpinRepositoryItem uxLIPE_KwotaSys;
        private OpGridColumn uxLp_PredekretColumn;
        /// <summary>
        /// Shares the DeE_KontoWn field with the account column; CustomColumnDisplayText swaps the
        /// shown value for the account name from the presenter, and the Ma name column works the
        /// same way.
        /// </summary>
        private OpGridColumn uxKontoWnNazwa_PredekretColumn;
        private OpGridColumn uxKontoMaNazwa_PredekretColumn;
        private OpGridColumn uxStatusRozrachunku_PredekretKolumn;
        /// <summary>
        /// The control handles this manager's ItemAdded, ItemEdited and ItemsDeleted events to
        /// refresh Wn and Ma, update the document lock and mark the owning form dirty.
        /// </summary>
        private Optima.Common.View.WinForms.Sublists.OpSublistManager uxSublistManager;
        private OpWalutaColumn uxKwotaWal_PredekretColumn;
        private OpWalutaColumn uxWaluta_PredekretColumn;
        private Optima.Common.View.WinForms.Components.OpPopupMenu uxPopupInsertMenu;
        private OpDziennikControl uxDziennikControl;
        private OpDropDown DziennikDropDown;
        private OpLabel DziennikLabel;
        private Optima.Common.View.WinForms.Components.OpHotKeyProvider uxHotKeyProvider;
    }
}
