/*
 * Adds a Print button and a Print Preview button to a ribbon, and prints whichever printable
 * control is assigned through one landscape A4 link. Setting Ribbon puts both buttons into that
 * ribbon's manager. It also takes the ribbon's form as the view that supplies the application name
 * and the printout name. Replacing the ribbon removes the buttons from the old one and clears the
 * view, except in design mode. A click first raises CustomCurrentViewPrint, and the built-in print
 * or preview runs only if no subscriber marks it handled. The printing system is created on first
 * use, and it draws headers and footers through the link's area callbacks.
 */
namespace Optima.Common.View.WinForms.Components
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Optima.Common.View.WinForms.Controls;
    using DevExpress.Drawing.Printing;
    using DevExpress.XtraBars;
    using Optima.Common.View.WinForms.Controls.Ribbon;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraPrintingLinks;
    using Optima.Common.View.WinForms.ViewResources;
    using Optima.Common.View.WinForms.Properties;
    using Optima.Common.Helpers;

    public class OpCurrentViewPrinting : Component
    {
        /// <summary>
        /// Passing a null container means the component is not added to any container.
        /// </summary>
        public OpCurrentViewPrinting()
            : this(null)
        {
        }

        public OpCurrentViewPrinting(IContainer container)
        {
            if (container != null)
            {
                container.Add(this);
            }

            // The link must exist before PrintableControl or the PrintingSystem property is used,
            // because both of them dereference it.
            InitializeComponent();
            InitializeComponentsWinForms();
        }

        // Metody używające pól, muszą byc instancyjne
        private void OnPrintMarginalFooterComponent(object sender, CreateAreaEventArgs e)
        {
            // Reading PrintingSystem creates the printing system if it does not exist yet. The
            // application name is empty when the ribbon's form does not implement
            // ISupportCurrentViewPrinting.
            PrintingSystem.PrintFooterInfo(e.Graph, view != null ? view.ApplicationName : string.Empty);
        }

        private void OnPrintMarginalHeaderComponent(object sender, CreateAreaEventArgs e)
        {
            PrintingSystem.PrintHeaderInfo(e.Graph);
        }

        /// <summary>
        /// Wydruk nagłowków i stopek dotyczący zarówno listy/kartoteki i widoku odzwierciedalającego kartotekę
        /// </summary>
        private void OnReportName(object sender, CreateAreaEventArgs e)
        {
            string customHeaderText = string.Empty;

            // Handlers are stored in the component's Events list under a static key, so this is
            // null when nothing has subscribed.
            EventHandler<CustomHeaderPrintEventArgs> customHeaderPrint = (EventHandler<CustomHeaderPrintEventArgs>)Events[_customHeaderPrint];

            if (customHeaderPrint != null)
            {
                CustomHeaderPrintEventArgs args = new CustomHeaderPrintEventArgs();
                customHeaderPrint(this, args);
                // Every subscriber receives the same args object, so with several subscribers the
                // last one to set CustomHeaderText decides the text.
                customHeaderText = args.CustomHeaderText;
            }

            // If the handlers leave the text null or empty, the header falls back to the view's
            // printout name.
            if (!string.IsNullOrEmpty(customHeaderText))
            {
                PrintingSystem.PrintCustomHeader(e.Graph, customHeaderText);
            }
            else
            {
                PrintingSystem.PrintNameHeader(e.Graph, view != null ? view.PrintoutName : string.Empty);
            }
        }

        /// <summary>
        /// Returns true only when a subscriber sets Handled. The subscriber gets the preview flag,
        /// the link and the control, so it can do the printing itself.
        /// </summary>
        private bool RaiseCustomCurrentViewPrintEvent(bool preview)
        {
            bool handled = false;

            EventHandler<CustomCurrentViewPrintEventArgs> customCurrentViewPrint = (EventHandler<CustomCurrentViewPrintEventArgs>)Events[_customCurrentViewPrint];

            if (customCurrentViewPrint != null)
            {
                CustomCurrentViewPrintEventArgs args = new CustomCurrentViewPrintEventArgs(preview, this.PrintableComponentLink, PrintableControl);
                customCurrentViewPrint(this, args);
                handled = args.Handled;
            }

            return handled;
        }

        private void OnPrintButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // If the click is not handled and no printable control is assigned, it does nothing.
            if (!RaiseCustomCurrentViewPrintEvent(false))
            {
                if (PrintableControl != null)
                {
                    PrintingSystem.PrintControl(PrintableControl, this.PrintableComponentLink);
                }
            }
        }

        private void OnPreviewButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!RaiseCustomCurrentViewPrintEvent(true))
            {
                if (PrintableControl != null)
                {
                    PrintingSystem.PreviewPrintControl(PrintableControl, this.PrintableComponentLink);
                }
            }
        }

        #region Dispose

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// This single link is registered with the printing system. Its Component is the control
        /// that gets printed.
        /// </summary>
        private PrintableComponentLink PrintableComponentLink;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// The three area callbacks are attached here and run when the link builds its document.
        /// </summary>
        private void InitializeComponent()
        {
            this.PrintableComponentLink = new PrintableComponentLink();
            this.PrintableComponentLink.Landscape = true;
            this.PrintableComponentLink.PaperKind = DXPaperKind.A4;
            this.PrintableComponentLink.CreateMarginalHeaderArea += new CreateAreaEventHandler(this.OnPrintMarginalHeaderComponent);
            this.PrintableComponentLink.CreateMarginalFooterArea += new CreateAreaEventHandler(this.OnPrintMarginalFooterComponent);
            this.PrintableComponentLink.CreateReportHeaderArea += new CreateAreaEventHandler(this.OnReportName);
        }

        private void InitializeComponentsWinForms()
        {
            // Print uses Ctrl+Shift+F2 and preview uses Ctrl+Shift+Alt+F2. Both buttons share the
            // same glyph.
            printButtonItem = new OpRibbonButton();
            printButtonItem.Caption = OpCurrentViewPrintingResources.Print;
            printButtonItem.GlyphBase = Properties.Resources.Printview16;
            printButtonItem.ItemShortcut = new BarShortcut(Keys.Control | Keys.Shift | Keys.F2);
            printButtonItem.ItemClick += OnPrintButtonItem_ItemClick;

            previewButtonItem = new OpRibbonButton();
            previewButtonItem.Caption = OpCurrentViewPrintingResources.PrintPreview;
            previewButtonItem.GlyphBase = Properties.Resources.Printview16;
            previewButtonItem.ItemShortcut = new BarShortcut(Keys.Control | Keys.Shift | Keys.Alt | Keys.F2);
            previewButtonItem.ItemClick += OnPreviewButtonItem_ItemClick;
        }

        /// <summary>
        /// Called only from the PrintingSystem getter. Both link properties point to the new
        /// instance. The view is copied at this moment, and later changes to Ribbon update it
        /// through that getter.
        /// </summary>
        private void InitializePrintingSystem()
        {
            printingSystem = new OpPrintingSystem();
            ((ISupportInitialize)printingSystem).BeginInit();
            printingSystem.Links.AddRange(new object[] { this.PrintableComponentLink });
            this.PrintableComponentLink.PrintingSystem = printingSystem;
            this.PrintableComponentLink.PrintingSystemBase = printingSystem;
            printingSystem.View = this.view;
            ((ISupportInitialize)printingSystem).EndInit();
        }

        /// <summary>
        /// These keys are static. The handlers themselves are kept per instance in the Events list.
        /// </summary>
        private static readonly object _customHeaderPrint = new object();

        public event EventHandler<CustomHeaderPrintEventArgs> CustomHeaderPrint
        {
            add { Events.AddHandler(_customHeaderPrint, value); }
            remove { Events.RemoveHandler(_customHeaderPrint, value); }
        }

        private static readonly object _customCurrentViewPrint = new object();

        public event EventHandler<CustomCurrentViewPrintEventArgs> CustomCurrentViewPrint
        {
            add { Events.AddHandler(_customCurrentViewPrint, value); }
            remove { Events.RemoveHandler(_customCurrentViewPrint, value); }
        }

        private ISupportCurrentViewPrinting view = null;
        private OpRibbon ribbon = null;
        private OpPrintingSystem printingSystem = null;
        private OpRibbonButton printButtonItem = null;
        private OpRibbonButton previewButtonItem = null;
        private bool enabled = true;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Enabled
        {
            get { return this.enabled; }
            set
            {
                // Work is done only when the value changes. Disabling hides both buttons instead
                // of greying them out.
                if (this.enabled != value)
                {
                    this.enabled = value;
                    printButtonItem.Visibility = previewButtonItem.Visibility = enabled ? BarItemVisibility.Always : BarItemVisibility.Never;
                }
            }
        }

        [Browsable(false)]
        public OpRibbonButton PrintButtonItem
        {
            get { return printButtonItem; }
        }

        [Browsable(false)]
        public OpRibbonButton PreviewButtonItem
        {
            get { return previewButtonItem; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPrintable PrintableControl
        {
            // Returns null when the link's component does not implement IPrintable.
            get { return PrintableComponentLink.Component as IPrintable; }
            set { PrintableComponentLink.Component = value; }
        }

        [DefaultValue(null)]
        public OpRibbon Ribbon
        {
            get { return ribbon; }
            set
            {
                if (ribbon != value)
                {
                    // In design mode the ribbon reference is still stored, but buttons and the
                    // view are left untouched.
                    if (ribbon != null && !DesignModeCheck.DesignMode)
                    {
                        // Both the field and the printing system lose the view before the buttons
                        // leave the old manager. This also creates the printing system if it was
                        // never used.
                        this.PrintingSystem.View = this.view = null;
                        ribbon.Manager.Items.Remove(printButtonItem);
                        ribbon.Manager.Items.Remove(previewButtonItem);
                    }

                    ribbon = value as OpRibbon;

                    if (ribbon != null && !DesignModeCheck.DesignMode)
                    {
                        // If the form does not implement ISupportCurrentViewPrinting, the view is
                        // null and the headers and footers print empty names.
                        this.view = ribbon.FindForm() as ISupportCurrentViewPrinting;
                        this.PrintingSystem.View = this.view;
                        ribbon.Manager.Items.Add(printButtonItem);
                        ribbon.Manager.Items.Add(previewButtonItem);
                    }
                }
            }
        }

        private OpPrintingSystem PrintingSystem
        {
            get
            {
                // Lazy creation means that merely constructing the component never builds a
                // printing system.
                if (printingSystem == null)
                {
                    InitializePrintingSystem();
                }

                return printingSystem;
            }
        }
    }
}
