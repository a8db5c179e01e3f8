// Stands in for the DevExpress.XtraRichEdit export/import options and managers, commands, services, forms and bar items:
// the bar items run their command on the bar's RichEditControl (clipboard, undo, font style, alignment, bullets,
// indent); the commands the RichTextBox cannot do leave their item disabled.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Import;

namespace DevExpress.XtraRichEdit.Export
{
    public interface IExporterOptions
    {
        string TargetUri { get; set; }
    }
    public class DocumentExporterOptions : IExporterOptions
    {
        public string TargetUri { get; set; }
        public Encoding Encoding { get; set; } = Encoding.UTF8;
    }
    public class HtmlDocumentExporterOptions : DocumentExporterOptions
    {
        public Html.CssPropertiesExportType CssPropertiesExportType { get; set; }
        public Html.ExportRootTag ExportRootTag { get; set; }
        public Html.HtmlNumberingListExportFormat HtmlNumberingListExportFormat { get; set; }
        public Html.UriExportType UriExportType { get; set; }
        public bool EmbedImages { get; set; }
        public bool ExportImageSize { get; set; }
        internal HtmlDocumentExporterOptions Clone() => (HtmlDocumentExporterOptions)MemberwiseClone();
    }
    public class RtfCompatibilityOptions { public bool DuplicateObjectAsMetafile { get; set; } = true; }
    public class RtfDocumentExporterOptions : DocumentExporterOptions { public RtfCompatibilityOptions Compatibility { get; } = new RtfCompatibilityOptions(); }
    public class PlainTextDocumentExporterOptions : DocumentExporterOptions { }

    public interface IDocumentExporter
    {
        DocumentFormat Format { get; }
        FileDialogFilter Filter { get; }
    }
    /// <summary>Writes a document as plain text.</summary>
    public class PlainTextDocumentExporter : IDocumentExporter
    {
        public virtual DocumentFormat Format => DocumentFormat.PlainText;
        public virtual FileDialogFilter Filter => new FileDialogFilter("Text Files", new[] { "txt" });
    }
}

namespace DevExpress.XtraRichEdit.Export.Html
{
    public enum CssPropertiesExportType { Style, Link, Inline }
    public enum ExportRootTag { Html, Body }
    public enum HtmlNumberingListExportFormat { HtmlFormat, PlainTextFormat }
    public enum UriExportType { Relative, Absolute }
}

namespace DevExpress.XtraRichEdit.Import
{
    public interface IDocumentImporter
    {
        DocumentFormat Format { get; }
        FileDialogFilter Filter { get; }
    }
    /// <summary>Reads plain text into a document.</summary>
    public class PlainTextDocumentImporter : IDocumentImporter
    {
        public virtual DocumentFormat Format => DocumentFormat.PlainText;
        public virtual FileDialogFilter Filter => new FileDialogFilter("Text Files", new[] { "txt" });
    }
}

namespace DevExpress.XtraRichEdit
{
    /// <summary>A file dialog filter: description and extensions.</summary>
    public class FileDialogFilter
    {
        public FileDialogFilter(string description, string[] extensions) { Description = description; Extensions = new List<string>(extensions ?? new string[0]); }
        public FileDialogFilter(string description, string extension) : this(description, new[] { extension }) { }
        public string Description { get; }
        public List<string> Extensions { get; }
        public override string ToString() => Description + " (" + string.Join(";", Extensions.Select(e => "*." + e)) + ")|" + string.Join(";", Extensions.Select(e => "*." + e));
    }
}

namespace DevExpress.XtraRichEdit.Services
{
    public interface IDocumentImportManagerService
    {
        void RegisterImporter(IDocumentImporter importer);
        void UnregisterImporter(IDocumentImporter importer);
        void UnregisterAllImporters();
        IList<IDocumentImporter> GetImporters();
    }
    public interface IDocumentExportManagerService
    {
        void RegisterExporter(IDocumentExporter exporter);
        void UnregisterExporter(IDocumentExporter exporter);
        void UnregisterAllExporters();
        IList<IDocumentExporter> GetExporters();
    }
    internal class DocumentImportManagerService : IDocumentImportManagerService
    {
        private readonly List<IDocumentImporter> items = new List<IDocumentImporter>();
        public void RegisterImporter(IDocumentImporter importer) => items.Add(importer);
        public void UnregisterImporter(IDocumentImporter importer) => items.Remove(importer);
        public void UnregisterAllImporters() => items.Clear();
        public IList<IDocumentImporter> GetImporters() => items.ToList();
    }
    internal class DocumentExportManagerService : IDocumentExportManagerService
    {
        private readonly List<IDocumentExporter> items = new List<IDocumentExporter>();
        public void RegisterExporter(IDocumentExporter exporter) => items.Add(exporter);
        public void UnregisterExporter(IDocumentExporter exporter) => items.Remove(exporter);
        public void UnregisterAllExporters() => items.Clear();
        public IList<IDocumentExporter> GetExporters() => items.ToList();
    }
    /// <summary>Creates the commands of a control by id.</summary>
    public interface IRichEditCommandFactoryService
    {
        RichEditCommand CreateCommand(RichEditCommandId id);
    }
    internal class RichEditCommandFactoryService : IRichEditCommandFactoryService
    {
        /// <summary>
        /// In this stub CreateCommand always returns null, whatever the id, so a caller gets no
        /// command to run. DevExpress's factory service instead builds the command that matches the
        /// id.
        /// </summary>
        public RichEditCommand CreateCommand(RichEditCommandId id) => null;
    }
    /// <summary>Colours the document's text (run after edits).</summary>
    public interface ISyntaxHighlightService
    {
        void Execute();
        void ForceExecute();
    }
}

namespace DevExpress.XtraRichEdit.Commands
{
    public enum RichEditCommandId
    {
        None, Undo, Redo, CutSelection, CopySelection, PasteSelection, ToggleFontBold, ToggleFontItalic, ToggleFontUnderline, ToggleFontStrikeout,
        ToggleParagraphAlignmentLeft, ToggleParagraphAlignmentCenter, ToggleParagraphAlignmentRight, ToggleParagraphAlignmentJustify,
        ToggleBulletedList, IncreaseIndent, DecreaseIndent, IncreaseFontSize, DecreaseFontSize, ClearFormatting, SelectAll, InsertHyperlink,
        InsertColumnBreak, InsertLineBreak, InsertPageBreak, InsertParagraph
    }

    /// <summary>A command on a rich-edit control.</summary>
    public class RichEditCommand
    {
        public RichEditCommand(IRichEditControl control) { Control = control; }
        public IRichEditControl Control { get; }
        public virtual RichEditCommandId Id => RichEditCommandId.None;
        /// <summary>
        /// Execute has an empty body in this stub, so a plain RichEditCommand does nothing, and
        /// CanExecute only checks that a control is set. In DevExpress each command acts on the
        /// document and reports its own availability.
        /// </summary>
        public virtual void Execute() { }
        public virtual void ForceExecute(object state) => Execute();
        public virtual bool CanExecute() => Control != null;
    }
    /// <summary>Pastes the clipboard into the control.</summary>
    public class PasteSelectionCommand : RichEditCommand
    {
        public PasteSelectionCommand(IRichEditControl control) : base(control) { }
        public override RichEditCommandId Id => RichEditCommandId.PasteSelection;
        public override void Execute()
        {
            if (Control is RichTextBox box) box.Paste();
            else Control.Document.Paste(DocumentFormat.PlainText);
        }
    }
}

namespace DevExpress.XtraRichEdit.Forms
{
    public class FormControllerParameters
    {
        public FormControllerParameters(IRichEditControl control) { Control = control; }
        public IRichEditControl Control { get; }
    }
    public class BorderShadingFormControllerParameters : FormControllerParameters
    {
        public BorderShadingFormControllerParameters(IRichEditControl control) : base(control) { }
    }
    /// <summary>The border and shading dialog (a caption and a line sample; OK closes it).</summary>
    public class BorderShadingForm : XtraForm
    {
        private LabelControl labelControl10;
        private UserControl borderShadingTypeLineUserControl1;
        /// <summary>
        /// In this stub the dialog holds only an empty bordered panel, a "Preview" label and an OK
        /// button, and the parameters are only stored. The DevExpress dialog edits the borders and
        /// shading of the selection.
        /// </summary>
        public BorderShadingForm(BorderShadingFormControllerParameters parameters)
        {
            ControllerParameters = parameters;
            Text = "Borders and Shading";
            ClientSize = new Size(360, 160);
            StartPosition = FormStartPosition.CenterParent;
            borderShadingTypeLineUserControl1 = new UserControl { Location = new Point(12, 12), Size = new Size(200, 100), BorderStyle = BorderStyle.FixedSingle };
            labelControl10 = new LabelControl { Location = new Point(220, 12), Text = "Preview" };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(270, 125) };
            Controls.Add(borderShadingTypeLineUserControl1);
            Controls.Add(labelControl10);
            Controls.Add(ok);
            AcceptButton = ok;
        }
        public BorderShadingFormControllerParameters ControllerParameters { get; }
    }
}

namespace DevExpress.XtraRichEdit.UI
{
    /// <summary>Connects rich-edit bar items to a control (the items also find it through their bar).</summary>
    public class RichEditBarController : Component, ISupportInitialize
    {
        public RichEditBarController() { }
        public RichEditBarController(IContainer container) : this() { container?.Add(this); }
        public RichEditControl Control { get; set; }
        public List<BarItem> BarItems { get; } = new List<BarItem>();
        public void BeginInit() { }
        public void EndInit() { foreach (var i in BarItems.OfType<IRichEditCommandItem>()) i.Controller = this; }
    }

    internal interface IRichEditCommandItem { RichEditBarController Controller { get; set; } }

    /// <summary>A bar of rich-edit command items bound to a control.</summary>
    public class RichEditControlBar : Bar
    {
        public new RichEditControl Control { get => base.Control as RichEditControl; set => base.Control = value; }
    }
    public class ClipboardBar : RichEditControlBar { public ClipboardBar() { Text = "Clipboard"; } }
    public class FontBar : RichEditControlBar { public FontBar() { Text = "Font"; } }
    public class ParagraphBar : RichEditControlBar { public ParagraphBar() { Text = "Paragraph"; } }
    public class CommonBar : RichEditControlBar { public CommonBar() { Text = "Common"; } }
    public class PagesBar : RichEditControlBar { public PagesBar() { Text = "Pages"; } }
    public class TablesBar : RichEditControlBar { public TablesBar() { Text = "Tables"; } }
    public class IllustrationsBar : RichEditControlBar { public IllustrationsBar() { Text = "Illustrations"; } }
    public class LinksBar : RichEditControlBar { public LinksBar() { Text = "Links"; } }
    public class SymbolsBar : RichEditControlBar { public SymbolsBar() { Text = "Symbols"; } }
    public class MailMergeBar : RichEditControlBar { public MailMergeBar() { Text = "Mail Merge"; } }

    /// <summary>A bar button that runs a command on the RichTextBox of its bar (or controller).</summary>
    public class RichEditCommandBarButtonItem : BarButtonItem, IRichEditCommandItem
    {
        public RichEditBarController Controller { get; set; }
        public RichEditControl RichEditControl => TargetControl;
        protected RichEditControl TargetControl =>
            Links.Cast<BarItemLink>().Select(l => (l.Bar as RichEditControlBar)?.Control).FirstOrDefault(c => c != null) ?? Controller?.Control;
        /// <summary>The action on the control; null where the RichTextBox has no such command.</summary>
        protected virtual Action<RichEditControl> Command => null;
        /// <summary>
        /// Every item whose Command is null is shown disabled here, for example Justify, Numbering,
        /// Find, Replace, the spacing items and the header and footer items. DevExpress items
        /// instead take their enabled state from their command.
        /// </summary>
        protected override void UpdateStripItem(BarItemLink link, ToolStripItem item)
        {
            base.UpdateStripItem(link, item);
            if (Command == null) item.Enabled = false;
        }
        protected override void OnClick(BarItemLink link)
        {
            RichEditControl c = TargetControl;
            if (c != null && Command != null) { Command(c); c.Focus(); }
            base.OnClick(link);
        }
        internal static void ToggleStyle(RichEditControl c, FontStyle style)
        {
            Font f = c.SelectionFont ?? c.Font;
            c.SelectionFont = new Font(f, f.Style ^ style);
        }
        internal static void Resize(RichEditControl c, float delta)
        {
            Font f = c.SelectionFont ?? c.Font;
            c.SelectionFont = new Font(f.FontFamily, Math.Max(1f, f.Size + delta), f.Style);
        }
    }
    /// <summary>
    /// These items use the check button style, but nothing here sets the checked state from the
    /// selection. DevExpress shows Bold as pressed when the selected text is bold, for example.
    /// </summary>
    public class RichEditCommandBarCheckItem : RichEditCommandBarButtonItem { public RichEditCommandBarCheckItem() { ButtonStyle = BarButtonStyle.Check; } }
    public class RichEditCommandBarSubItem : BarSubItem, IRichEditCommandItem { public RichEditBarController Controller { get; set; } }
    /// <summary>
    /// Edit items carry no command in this stub, so choosing a value in the font name, size or
    /// style editor leaves the control's text unchanged. DevExpress applies the chosen value to the
    /// selection.
    /// </summary>
    public class RichEditCommandBarEditItem : BarEditItem, IRichEditCommandItem
    {
        public RichEditBarController Controller { get; set; }
        /// <summary>The control of the item's bar (or controller).</summary>
        public RichEditControl RichEditControl =>
            Links.Cast<BarItemLink>().Select(l => (l.Bar as RichEditControlBar)?.Control).FirstOrDefault(c => c != null) ?? Controller?.Control;
    }

    public class CutItem : RichEditCommandBarButtonItem { public CutItem() { Caption = "Cut"; } protected override Action<RichEditControl> Command => c => c.Cut(); }
    public class CopyItem : RichEditCommandBarButtonItem { public CopyItem() { Caption = "Copy"; } protected override Action<RichEditControl> Command => c => c.Copy(); }
    public class PasteItem : RichEditCommandBarButtonItem { public PasteItem() { Caption = "Paste"; } protected override Action<RichEditControl> Command => c => c.Paste(); }
    public class UndoItem : RichEditCommandBarButtonItem { public UndoItem() { Caption = "Undo"; } protected override Action<RichEditControl> Command => c => c.Undo(); }
    public class RedoItem : RichEditCommandBarButtonItem { public RedoItem() { Caption = "Redo"; } protected override Action<RichEditControl> Command => c => c.Redo(); }
    public class ChangeFontNameItem : RichEditCommandBarEditItem { public ChangeFontNameItem() { Caption = "Font"; } }
    public class ChangeFontSizeItem : RichEditCommandBarEditItem { public ChangeFontSizeItem() { Caption = "Font Size"; } }
    public class ChangeStyleItem : RichEditCommandBarEditItem { public ChangeStyleItem() { Caption = "Style"; } }
    public class ChangeFontColorItem : RichEditCommandBarButtonItem
    {
        public ChangeFontColorItem() { Caption = "Font Color"; }
        protected override Action<RichEditControl> Command => c => { using (var d = new ColorDialog { Color = c.SelectionColor }) if (d.ShowDialog(c) == DialogResult.OK) c.SelectionColor = d.Color; };
    }
    public class ChangeFontBackColorItem : RichEditCommandBarButtonItem
    {
        public ChangeFontBackColorItem() { Caption = "Highlight"; }
        protected override Action<RichEditControl> Command => c => { using (var d = new ColorDialog { Color = c.SelectionBackColor }) if (d.ShowDialog(c) == DialogResult.OK) c.SelectionBackColor = d.Color; };
    }
    public class ToggleFontBoldItem : RichEditCommandBarCheckItem { public ToggleFontBoldItem() { Caption = "Bold"; } protected override Action<RichEditControl> Command => c => ToggleStyle(c, FontStyle.Bold); }
    public class ToggleFontItalicItem : RichEditCommandBarCheckItem { public ToggleFontItalicItem() { Caption = "Italic"; } protected override Action<RichEditControl> Command => c => ToggleStyle(c, FontStyle.Italic); }
    public class ToggleFontUnderlineItem : RichEditCommandBarCheckItem { public ToggleFontUnderlineItem() { Caption = "Underline"; } protected override Action<RichEditControl> Command => c => ToggleStyle(c, FontStyle.Underline); }
    public class ToggleFontDoubleUnderlineItem : RichEditCommandBarCheckItem { public ToggleFontDoubleUnderlineItem() { Caption = "Double Underline"; } }
    public class ToggleFontStrikeoutItem : RichEditCommandBarCheckItem { public ToggleFontStrikeoutItem() { Caption = "Strikethrough"; } protected override Action<RichEditControl> Command => c => ToggleStyle(c, FontStyle.Strikeout); }
    public class ToggleFontDoubleStrikeoutItem : RichEditCommandBarCheckItem { public ToggleFontDoubleStrikeoutItem() { Caption = "Double Strikethrough"; } }
    /// <summary>
    /// Superscript here raises the selection by 4 pixels with the RichTextBox SelectionCharOffset,
    /// and clicking again resets it to 0. Subscript lowers it by 4 pixels in the same way.
    /// DevExpress uses script formatting rather than a fixed baseline offset.
    /// </summary>
    public class ToggleFontSuperscriptItem : RichEditCommandBarCheckItem { public ToggleFontSuperscriptItem() { Caption = "Superscript"; } protected override Action<RichEditControl> Command => c => c.SelectionCharOffset = c.SelectionCharOffset > 0 ? 0 : 4; }
    public class ToggleFontSubscriptItem : RichEditCommandBarCheckItem { public ToggleFontSubscriptItem() { Caption = "Subscript"; } protected override Action<RichEditControl> Command => c => c.SelectionCharOffset = c.SelectionCharOffset < 0 ? 0 : -4; }
    public class FontSizeIncreaseItem : RichEditCommandBarButtonItem { public FontSizeIncreaseItem() { Caption = "Grow Font"; } protected override Action<RichEditControl> Command => c => Resize(c, 1f); }
    public class FontSizeDecreaseItem : RichEditCommandBarButtonItem { public FontSizeDecreaseItem() { Caption = "Shrink Font"; } protected override Action<RichEditControl> Command => c => Resize(c, -1f); }
    public class ShowFontFormItem : RichEditCommandBarButtonItem
    {
        public ShowFontFormItem() { Caption = "Font..."; }
        protected override Action<RichEditControl> Command => c => { using (var d = new FontDialog { Font = c.SelectionFont ?? c.Font }) if (d.ShowDialog(c) == DialogResult.OK) c.SelectionFont = d.Font; };
    }
    public class ClearFormattingItem : RichEditCommandBarButtonItem { public ClearFormattingItem() { Caption = "Clear Formatting"; } protected override Action<RichEditControl> Command => c => { c.SelectionFont = c.Font; c.SelectionColor = c.ForeColor; }; }
    public class ToggleParagraphAlignmentLeftItem : RichEditCommandBarCheckItem { public ToggleParagraphAlignmentLeftItem() { Caption = "Align Left"; } protected override Action<RichEditControl> Command => c => c.SelectionAlignment = HorizontalAlignment.Left; }
    public class ToggleParagraphAlignmentCenterItem : RichEditCommandBarCheckItem { public ToggleParagraphAlignmentCenterItem() { Caption = "Center"; } protected override Action<RichEditControl> Command => c => c.SelectionAlignment = HorizontalAlignment.Center; }
    public class ToggleParagraphAlignmentRightItem : RichEditCommandBarCheckItem { public ToggleParagraphAlignmentRightItem() { Caption = "Align Right"; } protected override Action<RichEditControl> Command => c => c.SelectionAlignment = HorizontalAlignment.Right; }
    public class ToggleParagraphAlignmentJustifyItem : RichEditCommandBarCheckItem { public ToggleParagraphAlignmentJustifyItem() { Caption = "Justify"; } }
    public class SetSingleParagraphSpacingItem : RichEditCommandBarCheckItem { public SetSingleParagraphSpacingItem() { Caption = "1.0"; } }
    public class SetSesquialteralParagraphSpacingItem : RichEditCommandBarCheckItem { public SetSesquialteralParagraphSpacingItem() { Caption = "1.5"; } }
    public class SetDoubleParagraphSpacingItem : RichEditCommandBarCheckItem { public SetDoubleParagraphSpacingItem() { Caption = "2.0"; } }
    public class ShowLineSpacingFormItem : RichEditCommandBarButtonItem { public ShowLineSpacingFormItem() { Caption = "Line Spacing Options..."; } }
    public class AddSpacingBeforeParagraphItem : RichEditCommandBarButtonItem { public AddSpacingBeforeParagraphItem() { Caption = "Add Space Before"; } }
    public class RemoveSpacingBeforeParagraphItem : RichEditCommandBarButtonItem { public RemoveSpacingBeforeParagraphItem() { Caption = "Remove Space Before"; } }
    public class AddSpacingAfterParagraphItem : RichEditCommandBarButtonItem { public AddSpacingAfterParagraphItem() { Caption = "Add Space After"; } }
    public class RemoveSpacingAfterParagraphItem : RichEditCommandBarButtonItem { public RemoveSpacingAfterParagraphItem() { Caption = "Remove Space After"; } }
    public class ToggleNumberingListItem : RichEditCommandBarCheckItem { public ToggleNumberingListItem() { Caption = "Numbering"; } }
    public class ToggleBulletedListItem : RichEditCommandBarCheckItem { public ToggleBulletedListItem() { Caption = "Bullets"; } protected override Action<RichEditControl> Command => c => c.SelectionBullet = !c.SelectionBullet; }
    public class ToggleMultiLevelListItem : RichEditCommandBarCheckItem { public ToggleMultiLevelListItem() { Caption = "Multilevel List"; } }
    /// <summary>
    /// The indent changes by a fixed step of 20 pixels of SelectionIndent, and the decrease stops
    /// at 0. For example, 30 becomes 10, then 0.
    /// </summary>
    public class DecreaseIndentItem : RichEditCommandBarButtonItem { public DecreaseIndentItem() { Caption = "Decrease Indent"; } protected override Action<RichEditControl> Command => c => c.SelectionIndent = Math.Max(0, c.SelectionIndent - 20); }
    public class IncreaseIndentItem : RichEditCommandBarButtonItem { public IncreaseIndentItem() { Caption = "Increase Indent"; } protected override Action<RichEditControl> Command => c => c.SelectionIndent += 20; }
    public class ToggleShowWhitespaceItem : RichEditCommandBarCheckItem { public ToggleShowWhitespaceItem() { Caption = "Show/Hide"; } }
    public class ShowParagraphFormItem : RichEditCommandBarButtonItem { public ShowParagraphFormItem() { Caption = "Paragraph..."; } }
    public class FindItem : RichEditCommandBarButtonItem { public FindItem() { Caption = "Find"; } }
    public class ReplaceItem : RichEditCommandBarButtonItem { public ReplaceItem() { Caption = "Replace"; } }
    public class InsertPageBreakItem : RichEditCommandBarButtonItem { public InsertPageBreakItem() { Caption = "Page Break"; } }
    public class InsertTableItem : RichEditCommandBarButtonItem { public InsertTableItem() { Caption = "Table"; } }
    public class InsertPictureItem : RichEditCommandBarButtonItem
    {
        public InsertPictureItem() { Caption = "Picture"; }
        protected override Action<RichEditControl> Command => c =>
        {
            using (var d = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp" })
                if (d.ShowDialog(c) == DialogResult.OK) c.Document.Images.Insert(c.Document.CaretPosition, DocumentImageSource.FromFile(d.FileName));
        };
    }
    public class InsertHyperlinkItem : RichEditCommandBarButtonItem { public InsertHyperlinkItem() { Caption = "Hyperlink"; } }
    public class InsertBookmarkItem : RichEditCommandBarButtonItem { public InsertBookmarkItem() { Caption = "Bookmark"; } }
    public class InsertSymbolItem : RichEditCommandBarButtonItem { public InsertSymbolItem() { Caption = "Symbol"; } }
    public class InsertMergeFieldItem : RichEditCommandBarButtonItem { public InsertMergeFieldItem() { Caption = "Insert Merge Field"; } }
    public class ShowAllFieldCodesItem : RichEditCommandBarButtonItem { public ShowAllFieldCodesItem() { Caption = "Show All Field Codes"; } }
    public class ShowAllFieldResultsItem : RichEditCommandBarButtonItem { public ShowAllFieldResultsItem() { Caption = "Show All Field Results"; } }
    public class ToggleViewMergedDataItem : RichEditCommandBarCheckItem { public ToggleViewMergedDataItem() { Caption = "View Merged Data"; } }
    public class EditPageHeaderItem : RichEditCommandBarButtonItem { public EditPageHeaderItem() { Caption = "Header"; } }
    public class EditPageFooterItem : RichEditCommandBarButtonItem { public EditPageFooterItem() { Caption = "Footer"; } }
    public class InsertPageNumberItem : RichEditCommandBarButtonItem { public InsertPageNumberItem() { Caption = "Page Number"; } }
    public class InsertPageCountItem : RichEditCommandBarButtonItem { public InsertPageCountItem() { Caption = "Page Count"; } }
    public class GoToPageHeaderItem : RichEditCommandBarButtonItem { public GoToPageHeaderItem() { Caption = "Go to Header"; } }
    public class GoToPageFooterItem : RichEditCommandBarButtonItem { public GoToPageFooterItem() { Caption = "Go to Footer"; } }
    public class GoToPreviousHeaderFooterItem : RichEditCommandBarButtonItem { public GoToPreviousHeaderFooterItem() { Caption = "Previous"; } }
    public class GoToNextHeaderFooterItem : RichEditCommandBarButtonItem { public GoToNextHeaderFooterItem() { Caption = "Next"; } }
    public class ToggleLinkToPreviousItem : RichEditCommandBarCheckItem { public ToggleLinkToPreviousItem() { Caption = "Link to Previous"; } }
    public class ToggleDifferentFirstPageItem : RichEditCommandBarCheckItem { public ToggleDifferentFirstPageItem() { Caption = "Different First Page"; } }
    public class ToggleDifferentOddAndEvenPagesItem : RichEditCommandBarCheckItem { public ToggleDifferentOddAndEvenPagesItem() { Caption = "Different Odd & Even Pages"; } }
    public class ClosePageHeaderFooterItem : RichEditCommandBarButtonItem { public ClosePageHeaderFooterItem() { Caption = "Close Header and Footer"; } }
}

namespace DevExpress.XtraRichEdit.Design
{
    /// <summary>A font size list editor for rich-edit bars.</summary>
    public class RepositoryItemRichEditFontSizeEdit : RepositoryItemComboBox
    {
        public RepositoryItemRichEditFontSizeEdit() { foreach (int s in new[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 }) Items.Add(s); }
        public RichEditControl Control { get; set; }
    }
    /// <summary>A style list editor for rich-edit bars.</summary>
    public class RepositoryItemRichEditStyleEdit : RepositoryItemComboBox
    {
        /// <summary>
        /// This style editor starts with no items, and nothing here fills it. DevExpress lists the
        /// document's styles.
        /// </summary>
        public RichEditControl Control { get; set; }
    }
}

namespace DevExpress.XtraRichEdit.Internal { internal static class InternalNamespace { } }
namespace DevExpress.XtraRichEdit.Utils.Exceptions { internal static class ExceptionsNamespace { } }
