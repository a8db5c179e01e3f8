/*
 * Extends the DevExpress printing system so that a printable control can be previewed or printed
 * through a component link, and provides helpers that draw header and footer bricks. Both public
 * print entry points share PrintPrintableElementInternal. It notifies extended controls before and
 * after printing, builds the link's document into this system, and hides the print commands. It
 * then shows the chosen dialog and records the operation in the operation register taken from the
 * context at construction. The View property supplies the printout name and object type, id and
 * name for that record, with empty or zero values when it is null.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using Optima.Common.Enums;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Properties;
using ViewResources = Optima.Common.View.WinForms.ViewResources.OpPrintingSystemResources;

namespace Optima.Common.View.WinForms.Components
{
    public class OpPrintingSystem : PrintingSystem
    {
        #region Private fields

        /// <summary>
        /// Shared by every instance; only PrintNameHeader uses it.
        /// </summary>
        private static readonly Font _optimaHeaderFont = new Font("Times New Roman", 11, FontStyle.Bold);

        /// <summary>
        /// May stay null; every getter that reads View falls back to an empty string, zero or
        /// false.
        /// </summary>
        private ISupportCurrentViewPrinting _printView;
        /// <summary>
        /// Assigned only in the constructor, so if the context had no Data then, no register entry
        /// is ever written by this instance.
        /// </summary>
        private readonly Optima.Common.DataAccess.Common.IRejestratorOperacji _rejestratorOperacji;
        /// <summary>
        /// Added to the measured text height of the name and custom headers so that the following
        /// content starts below a gap.
        /// </summary>
        private static readonly float bottomSpace = 10;
        private IContainer components;
        #endregion

        #region Constructors

        public OpPrintingSystem() : this(null) { }

        public OpPrintingSystem(IContainer container) : base(container)
        {
            _printView = null;
            _rejestratorOperacji = null;
            components = null;

            InitializeComponent();

            // Read after InitializeComponent; a null Data leaves the register null.
            if (OptimaContext.Instance.Data != null)
                _rejestratorOperacji = OptimaContext.Instance.Data.SqlUtils;

        }

        #endregion

        #region Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISupportCurrentViewPrinting View
        {
            set { _printView = value; }
            get { return _printView; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows a preview, which is logged as Podglad; PrintControl opens the print dialog
        /// instead, which is logged as Wydruk.
        /// </summary>
        public void PreviewPrintControl(IPrintable control, PrintableComponentLink link)
        {
            PrintPrintableElementInternal(control, link, true);
        }

        public void PrintControl(IPrintable control, PrintableComponentLink link)
        {
            PrintPrintableElementInternal(control, link, false);
        }

        /// <summary>
        /// Draws a right-aligned two-row table: the current and total page numbers filled into
        /// "{0}/{1}" by PageInfo.NumberOfTotal, and the printout date from the global variables as
        /// fixed text with PageInfo.None.
        /// </summary>
        public void PrintHeaderInfo(BrickGraphics graph)
        {
            graph.Font = graph.DefaultFont;

            string pageNumberStr = ViewResources.OpPrintingSystemResources.PageNumber + ": {0}/{1}";
            DateTime dataNaWydrukach = OptimaContext.Instance.OptimaAccess.GlobalVariables.DataNaWydrukach;
            string printoutDateStr = ViewResources.OpPrintingSystemResources.PrintoutDate + ": " + dataNaWydrukach.ToShortDateString();

            // The height of the date text is used as the row height for both bricks.
            float height = graph.MeasureString(printoutDateStr).Height;

            PageInfoBrick pageNumberBrick = CreatePageInfoBrick(pageNumberStr, PageInfo.NumberOfTotal, height, HorzAlignment.Far);
            PageInfoBrick printoutDateBrick = CreatePageInfoBrick(printoutDateStr, PageInfo.None, height, HorzAlignment.Far);

            PageTableBrick table = new PageTableBrick()
            {
                Alignment = BrickAlignment.Far,
                LineAlignment = BrickAlignment.Far,
            };
            TableRow firstRow = table.Rows.AddRow();
            firstRow.Bricks.Add(pageNumberBrick);

            TableRow secondRow = table.Rows.AddRow();
            secondRow.Bricks.Add(printoutDateBrick);

            // Sizes the table from its rows before it is drawn.
            table.UpdateSize();

            graph.DrawBrick(table);
        }

        /// <summary>
        /// Null or empty text draws nothing. The text wraps to the client page width, and the
        /// rectangle is bottomSpace taller, so a measured height of 14 gives a height of 24.
        /// </summary>
        public void PrintCustomHeader(BrickGraphics graph, string customHeaderText)
        {
            if (!string.IsNullOrEmpty(customHeaderText))
            {
                graph.Font = graph.DefaultFont;
                SizeF customHeaderSize = graph.MeasureString(customHeaderText, (int)graph.ClientPageSize.Width);
                TextBrick customHeaderBrick = graph.DrawString(customHeaderText, new RectangleF(0, 0, customHeaderSize.Width,
                    customHeaderSize.Height + bottomSpace));
                customHeaderBrick.BorderWidth = 0;
            }
        }

        /// <summary>
        /// Leaves the bold header font set on the graphics; the other helpers reset it to
        /// DefaultFont before drawing.
        /// </summary>
        public void PrintNameHeader(BrickGraphics graph, string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                graph.Font = _optimaHeaderFont;
                SizeF nameSize = graph.MeasureString(name);
                TextBrick nameHeaderBrick = graph.DrawString(name, new RectangleF(0, 0, nameSize.Width,
                    nameSize.Height + bottomSpace));
                nameHeaderBrick.BorderWidth = 0;
            }
        }

        /// <summary>
        /// Unlike the headers, it adds no bottom space: the rectangle is exactly the measured size,
        /// with the text aligned to the top.
        /// </summary>
        public void PrintFooterInfo(BrickGraphics graph, string applicationName)
        {
            if (!string.IsNullOrEmpty(applicationName))
            {
                graph.Font = graph.DefaultFont;
                SizeF applicationNameSize = graph.MeasureString(applicationName);
                TextBrick applicationNameHeaderBrick = graph.DrawString(applicationName, new RectangleF(new PointF(0, 0),
                    applicationNameSize));
                applicationNameHeaderBrick.BorderWidth = 0;
                applicationNameHeaderBrick.VertAlignment = VertAlignment.Top;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Starts with zero width and AutoWidth on, so the width follows the formatted text; the
        /// brick has no borders.
        /// </summary>
        private PageInfoBrick CreatePageInfoBrick(string format, PageInfo pageInfo, float height, HorzAlignment horzAlignment)
        {
            PageInfoBrick brick = new PageInfoBrick();
            brick.Format = format;
            brick.PageInfo = pageInfo;
            brick.Sides = BorderSide.None;
            brick.Rect = new RectangleF(0, 0, 0, height);
            brick.AutoWidth = true;
            brick.HorzAlignment = horzAlignment;
            return brick;
        }

        /// <summary>
        /// Runs after CreateDocument, so the preview offers no Print or PrintDirect command.
        /// </summary>
        private void HidePrintButtons()
        {
            SetCommandVisibility(PrintingSystemCommand.PrintDirect, CommandVisibility.None);
            SetCommandVisibility(PrintingSystemCommand.Print, CommandVisibility.None);
        }

        /// <summary>
        /// If either argument is null, nothing happens, and OnBeforePrint is not called either.
        /// </summary>
        private void PrintPrintableElementInternal(IPrintable printableElement, PrintableComponentLink link, bool showPreviewDialog)
        {
            if (printableElement != null && link != null)
            {
                IExtendedPrintableControl extendelPrintableControl = printableElement as IExtendedPrintableControl;
                if (extendelPrintableControl != null)
                {
                    // This call is outside the try block, so if it throws, OnAfterPrint is not
                    // called.
                    extendelPrintableControl.OnBeforePrint();
                }

                try
                {
                    link.CreateDocument(this);

                    HidePrintButtons();

                    if (showPreviewDialog)
                        link.ShowPreviewDialog();
                    else
                        link.PrintDlg();

                    // The entry is written only after the dialog returns, and only if nothing
                    // before it threw. The logging flag goes to the call as an argument, so the
                    // call is made even when logging is disabled, whenever the register exists.
                    if (_rejestratorOperacji != null)
                        _rejestratorOperacji.RejestrOperacjiDodaj(IsLoggingEnabled(), GetOperationType(showPreviewDialog), GetOperationName(),
                        GetOptimaObjectType(), GetOptimaObjectId(), GetOptimaObjectName(), false);
                }
                finally
                {
                    // Runs even when CreateDocument or the dialog throws, so the control's
                    // post-print hook is always paired with the pre-print one once printing
                    // starts.
                    if (extendelPrintableControl != null)
                    {
                        extendelPrintableControl.OnAfterPrint();
                    }
                }
            }
        }

        /// <summary>
        /// True only when a view is set and it asks for its events to be logged as common.
        /// </summary>
        private bool IsLoggingEnabled()
        {
            return (View != null && View.LogEventsAsCommon);
        }

        private static OptimaOperationType GetOperationType(bool showPreviewDialog)
        {
            return showPreviewDialog ? OptimaOperationType.Podglad : OptimaOperationType.Wydruk;
        }

        /// <summary>
        /// A PrintoutName of "Invoices" gives "Invoices \ " followed by the resource text; an empty
        /// name, or no view, gives the resource text alone.
        /// </summary>
        private string GetOperationName()
        {
            string printoutName = (View != null ? View.PrintoutName : string.Empty);

            StringBuilder sb = new StringBuilder(printoutName);
            if (sb.Length > 0)
            {
                sb.Append(" \\ ");
            }
            sb.Append(Wydruki_Resources.Bieżący_widok);
            return sb.ToString();
        }

        /// <summary>
        /// Zero stands for "no object" when no view is set, as it also does for the id below.
        /// </summary>
        private int GetOptimaObjectType()
        {
            return View != null ? View.OptimaObjectType : 0;
        }

        private int GetOptimaObjectId()
        {
            return View != null ? View.OptimaObjectId : 0;
        }

        private string GetOptimaObjectName()
        {
            return View != null ? View.OptimaObjectName : string.Empty;
        }
        #endregion

        #region Dispose & InitializeComponent

        /// <summary>
        /// Disposes the components container only when disposing and when it is set, then always
        /// defers to the base.
        /// </summary>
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
            #region Metadata

            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

            #endregion

        }

        #endregion
    }
}
