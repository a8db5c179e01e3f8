/*
 * Shows the file paths of PDF files encrypted with a password, in a one-column read-only list. The
 * constructor turns the paths into a DataTable, and Initialize binds that table to the grid.
 */
using System.Collections.Generic;
using System.Data;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.GridViews;

namespace Optima.Common.View.WinForms.Wydruki
{
    [Procedure(ProcedureId.KdrPokazZaszyfrowaneWydruki)]
    [View(ViewId.KdrPokazZaszyfrowaneWydruki)]
    public class ZaszyfrowaneWydrukiListaView : OpForm, IZaszyfrowaneWydrukiListaView
    {
        #region Fields

        /// <summary>
        /// Built once in the constructor; stays null for the designer constructor.
        /// </summary>
        private readonly DataTable mDataTable;

        private System.ComponentModel.IContainer components = null;
        private OpLabel uxLabel;
        private OpListGrid uxListGrid;
        private OpGridListView uxGridListView;
        private OpGridColumn uxFilePathsColumn;

        #endregion

        #region Constructors

        /// <summary>
        /// Tylko dla VS5 designera!!
        /// </summary>
        public ZaszyfrowaneWydrukiListaView() 
        {
            InitializeComponent();
        }

        public ZaszyfrowaneWydrukiListaView(ViewContext context, IEnumerable<string> encryptedFiles) : base(context) 
        {
            InitializeComponent();
            mDataTable = InitDataTable(encryptedFiles);
        }
        /// <summary>
        /// Binding happens here rather than in the constructor, after base initialization.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            uxListGrid.DataSource = mDataTable;
        }
        #endregion

        /// <summary>
        /// The column name matches the grid column's FieldName, so the grid binds to it. Because
        /// the column is the primary key, a duplicate path makes Rows.Add throw a
        /// ConstraintException, and a null path is rejected. An empty sequence gives an empty
        /// table.
        /// </summary>
        private DataTable InitDataTable(IEnumerable<string> encryptedFiles)
        {
            DataTable DT = new DataTable();
            DataColumn DC = DT.Columns.Add(uxFilePathsColumn.FieldName, typeof(string));
            DT.PrimaryKey = new DataColumn[] { DC };
            foreach (string filePath in encryptedFiles)
            {
                DataRow DR = DT.NewRow();
                DR[uxFilePathsColumn.FieldName] = filePath;					
                DT.Rows.Add(DR);
            }
            return DT;
        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.uxLabel = new OpLabel();
            this.uxListGrid = new OpListGrid();
            this.uxGridListView = new OpGridListView();
            this.uxFilePathsColumn = new OpGridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGridListView)).BeginInit();
            this.SuspendLayout();
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.Size = new System.Drawing.Size(822, 0);
            // 
            // uxLabel
            // 
            this.uxLabel.Location = new System.Drawing.Point(12, 10);
            this.uxLabel.Name = "uxLabel";
            this.uxLabel.Size = new System.Drawing.Size(279, 13);
            this.uxLabel.TabIndex = 0;
            this.uxLabel.Text = "Poniższe pliki PDF zostały zaszyfrowane podanym hasłem:";
            // 
            // uxListGrid
            // 
            this.uxListGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uxListGrid.ContainerControl = this;
            this.uxListGrid.Location = new System.Drawing.Point(0, 36);
            this.uxListGrid.MainView = this.uxGridListView;
            this.uxListGrid.MenuManager = this.uxRibbon;
            this.uxListGrid.Name = "uxListGrid";
            this.uxListGrid.Size = new System.Drawing.Size(824, 376);
            this.uxListGrid.TabIndex = 1;
            this.uxListGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.uxGridListView});
            // 
            // uxGridListView
            // 
            this.uxGridListView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.uxFilePathsColumn});
            this.uxGridListView.GridControl = this.uxListGrid;
            this.uxGridListView.Name = "uxGridListView";
            this.uxGridListView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            // 
            // uxFilePathsColumn
            // 
            this.uxFilePathsColumn.Caption = "Ścieżka do pliku";
            this.uxFilePathsColumn.FieldName = "FilePath";
            this.uxFilePathsColumn.Name = "uxFilePathsColumn";
            this.uxFilePathsColumn.Visible = true;
            this.uxFilePathsColumn.VisibleIndex = 0;
            this.uxFilePathsColumn.Width = 771;
            // 
            // ZaszyfrowaneWydrukiListaView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(822, 412);
            this.Controls.Add(this.uxLabel);
            this.Controls.Add(this.uxListGrid);
            this.Icon = global::Optima.Common.View.WinForms.Properties.Resources.i000optima32;
            this.Name = "ZaszyfrowaneWydrukiListaView";
            this.Text = "Lista wydruków zaszyfrowanych hasłem użytkownika";
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            this.Controls.SetChildIndex(this.uxListGrid, 0);
            this.Controls.SetChildIndex(this.uxLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxListGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxGridListView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
