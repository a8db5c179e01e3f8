using System;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms
{
    partial class OknoOnlineView
    {
        private System.ComponentModel.IContainer components = null;
        private OpImageListFromGlobalResource uxImageListFromGlobalResource1;
        private OpPopupMenu uxDrukuj_PopupMenu;
        private OpOnlineWindow uxOnlineWindow;
        public OknoOnlineView()
            : base()
        {
            InitializeComponent();
        }
        public OknoOnlineView(ViewContext context)
            : base(context)
        {
            InitializeComponent();
        }

        public string CustomHomePageURL
        {
            set
            {
                uxOnlineWindow.CustomHomePageURL = value;
            }
        }

        private void Okno_Load(object sender, EventArgs e)
        {
            Maximize();
            uxOnlineWindow.LoadPage();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OknoOnlineView));
            this.uxImageListFromGlobalResource1 = new OpImageListFromGlobalResource(this.components);
            this.uxDrukuj_PopupMenu = new OpPopupMenu(this.components);
            this.uxOnlineWindow = new OpOnlineWindow();
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukuj_PopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOnlineWindow)).BeginInit();
            this.SuspendLayout();
            this.uxStatusMessageProvider.SetStatusMessage(this, resources.GetString("StatusMessage"));
            // 
            // uxRibbon
            // 
            this.uxRibbon.ExpandCollapseItem.Id = 0;
            this.uxRibbon.MaxItemId = 8;
            resources.ApplyResources(this.uxRibbon, "uxRibbon");
            // 
            // uxImageListFromGlobalResource1
            // 
            resources.ApplyResources(this.uxImageListFromGlobalResource1, "uxImageListFromGlobalResource1");
            // 
            // uxDrukuj_PopupMenu
            // 
            this.uxDrukuj_PopupMenu.Name = "uxDrukuj_PopupMenu";
            this.uxDrukuj_PopupMenu.Ribbon = this.uxRibbon;
            // 
            // uxOnlineWindow
            // 
            this.uxOnlineWindow.ContainerControl = this;
            resources.ApplyResources(this.uxOnlineWindow, "uxOnlineWindow");
            this.uxOnlineWindow.Name = "uxOnlineWindow";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.uxOnlineWindow);
            this.Customizable = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = this.Size;
            this.Name = "OknoOnlineView";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.Okno_Load);
            this.Controls.SetChildIndex(this.uxOnlineWindow, 0);
            this.Controls.SetChildIndex(this.uxRibbon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxImageListFromGlobalResource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDrukuj_PopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxOnlineWindow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
