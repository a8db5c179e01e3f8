using System;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Design;
using DevExpress.XtraRichEdit.Export.Html;
using DevExpress.XtraRichEdit.UI;
using Optima.Common.View.WinForms.Controls.Infrastructure;

using OpRichEditControl = Priteno.Common.View.WinForms.Controls.Infrastructure.OpRichEditControl;
namespace Optima.Common.View.WinForms.Wydruki.EMail;

[System.ComponentModel.ToolboxItem(true)]
public class OpEMailDesigner : System.Windows.Forms.UserControl
{
    private bool modified;
    private System.ComponentModel.IContainer components;
    private OpRichEditControl opRichEditControl1;
    private BarManager barManager1;
    private BarDockControl barDockControlTop;
    private BarDockControl barDockControlBottom;
    private BarDockControl barDockControlLeft;
    private BarDockControl barDockControlRight;
    private CutItem cutItem1;
    private PasteItem pasteItem1;
    private ChangeFontNameItem changeFontNameItem1;
    private RepositoryItemFontEdit repositoryItemFontEdit1;
    private ChangeFontSizeItem changeFontSizeItem1;
    private RepositoryItemRichEditFontSizeEdit repositoryItemRichEditFontSizeEdit1;
    private ChangeFontColorItem changeFontColorItem1;
    private ChangeFontBackColorItem changeFontBackColorItem1;
    private ToggleFontBoldItem toggleFontBoldItem1;
    private ToggleFontItalicItem toggleFontItalicItem1;
    private ToggleFontUnderlineItem toggleFontUnderlineItem1;
    private ToggleFontDoubleUnderlineItem toggleFontDoubleUnderlineItem1;
    private ToggleFontStrikeoutItem toggleFontStrikeoutItem1;
    private ToggleFontDoubleStrikeoutItem toggleFontDoubleStrikeoutItem1;
    private ToggleFontSuperscriptItem toggleFontSuperscriptItem1;
    private ToggleFontSubscriptItem toggleFontSubscriptItem1;
    private FontSizeIncreaseItem fontSizeIncreaseItem1;
    private FontSizeDecreaseItem fontSizeDecreaseItem1;
    private ShowFontFormItem showFontFormItem1;
    private ClearFormattingItem clearFormattingItem1;
    private ToggleParagraphAlignmentLeftItem toggleParagraphAlignmentLeftItem1;
    private ToggleParagraphAlignmentCenterItem toggleParagraphAlignmentCenterItem1;
    private ToggleParagraphAlignmentRightItem toggleParagraphAlignmentRightItem1;
    private ToggleParagraphAlignmentJustifyItem toggleParagraphAlignmentJustifyItem1;
    private SetSingleParagraphSpacingItem setSingleParagraphSpacingItem1;
    private SetSesquialteralParagraphSpacingItem setSesquialteralParagraphSpacingItem1;
    private SetDoubleParagraphSpacingItem setDoubleParagraphSpacingItem1;
    private ShowLineSpacingFormItem showLineSpacingFormItem1;
    private AddSpacingBeforeParagraphItem addSpacingBeforeParagraphItem1;
    private RemoveSpacingBeforeParagraphItem removeSpacingBeforeParagraphItem1;
    private AddSpacingAfterParagraphItem addSpacingAfterParagraphItem1;
    private RemoveSpacingAfterParagraphItem removeSpacingAfterParagraphItem1;
    private ToggleNumberingListItem toggleNumberingListItem1;
    private ToggleBulletedListItem toggleBulletedListItem1;
    private ToggleMultiLevelListItem toggleMultiLevelListItem1;
    private DecreaseIndentItem decreaseIndentItem1;
    private IncreaseIndentItem increaseIndentItem1;
    private ToggleShowWhitespaceItem toggleShowWhitespaceItem1;
    private ShowParagraphFormItem showParagraphFormItem1;
    private CopyItem copyItem1;
    private ChangeStyleItem changeStyleItem1;
    private RepositoryItemRichEditStyleEdit repositoryItemRichEditStyleEdit1;
    private FindItem findItem1;
    private ReplaceItem replaceItem1;
    private RichEditBarController richEditBarController1;
    private InsertPageBreakItem insertPageBreakItem1;
    private InsertTableItem insertTableItem1;
    private InsertPictureItem insertPictureItem1;
    private LinksBar linksBar1;
    private InsertHyperlinkItem insertHyperlinkItem1;
    private EditPageHeaderItem editPageHeaderItem1;
    private EditPageFooterItem editPageFooterItem1;
    private InsertPageNumberItem insertPageNumberItem1;
    private InsertPageCountItem insertPageCountItem1;
    private GoToPageHeaderItem goToPageHeaderItem1;
    private GoToPageFooterItem goToPageFooterItem1;
    private GoToPreviousHeaderFooterItem goToPreviousHeaderFooterItem1;
    private GoToNextHeaderFooterItem goToNextHeaderFooterItem1;
    private ToggleLinkToPreviousItem toggleLinkToPreviousItem1;
    private ToggleDifferentFirstPageItem toggleDifferentFirstPageItem1;
    private ToggleDifferentOddAndEvenPagesItem toggleDifferentOddAndEvenPagesItem1;
    private ClosePageHeaderFooterItem closePageHeaderFooterItem1;
    private InsertSymbolItem insertSymbolItem1;
    private ClipboardBar clipboardBar1;
    private FontBar fontBar1;
    private ParagraphBar paragraphBar1;
    private CommonBar commonBar1;
    private UndoItem undoItem1;
    private RedoItem redoItem1;
    private PagesBar pagesBar1;
    private TablesBar tablesBar1;
    private IllustrationsBar illustrationsBar1;
    private LinksBar linksBar2;
    private InsertBookmarkItem insertBookmarkItem1;
    private SymbolsBar symbolsBar1;
    private MailMergeBar mailMergeBar1;
    private InsertMergeFieldItem insertMergeFieldItem1;
    private ShowAllFieldCodesItem showAllFieldCodesItem1;
    private ShowAllFieldResultsItem showAllFieldResultsItem1;
    private ToggleViewMergedDataItem toggleViewMergedDataItem1;

    public OpEMailDesigner()
    {
        InitializeComponent();

        changeFontSizeItem1.RichEditControl
            .Appearance
            .Text
            .Font = FontFactory.ResizeFont(new System.Drawing.Font("Tahoma", 9f));

        opRichEditControl1
            .ContentChanged += OnContentChanged;

        pasteItem1.ItemShortcut = new BarShortcut();
        copyItem1.ItemShortcut = new BarShortcut();
        cutItem1.ItemShortcut = new BarShortcut();

        undoItem1.ItemShortcut = new BarShortcut();
        redoItem1.ItemShortcut = new BarShortcut();
    }

    private void OnContentChanged(object sender, EventArgs e)
    {
        Modified = true;
    }

    public event BeforeExportEventHandler BeforeExport
    {
        add => opRichEditControl1.BeforeExport += value;
        remove => opRichEditControl1.BeforeExport -= value;
    }

    public bool Modified
    {
        get => modified;
        set => modified = value;
    }

    public string HtmlLastInnerBodyText => opRichEditControl1.HtmlLastInnerBodyText;

    public string HtmlInnerBodyText
    {
        get => opRichEditControl1.HtmlInnerBodyText;
        set => opRichEditControl1.HtmlInnerBodyText = value;
    }

    public OpRichEditControl InnerControl => opRichEditControl1;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new(typeof(OpEMailDesigner));
        opRichEditControl1 = new OpRichEditControl();
        barManager1 = new BarManager(components);
        linksBar1 = new LinksBar();
        insertHyperlinkItem1 = new InsertHyperlinkItem();
        clipboardBar1 = new ClipboardBar();
        cutItem1 = new CutItem();
        copyItem1 = new CopyItem();
        pasteItem1 = new PasteItem();
        fontBar1 = new FontBar();
        changeFontNameItem1 = new ChangeFontNameItem();
        repositoryItemFontEdit1 = new RepositoryItemFontEdit();
        changeFontSizeItem1 = new ChangeFontSizeItem();
        repositoryItemRichEditFontSizeEdit1 = new RepositoryItemRichEditFontSizeEdit();
        changeFontColorItem1 = new ChangeFontColorItem();
        changeFontBackColorItem1 = new ChangeFontBackColorItem();
        toggleFontBoldItem1 = new ToggleFontBoldItem();
        toggleFontItalicItem1 = new ToggleFontItalicItem();
        toggleFontUnderlineItem1 = new ToggleFontUnderlineItem();
        toggleFontDoubleUnderlineItem1 = new ToggleFontDoubleUnderlineItem();
        toggleFontStrikeoutItem1 = new ToggleFontStrikeoutItem();
        toggleFontDoubleStrikeoutItem1 = new ToggleFontDoubleStrikeoutItem();
        toggleFontSuperscriptItem1 = new ToggleFontSuperscriptItem();
        toggleFontSubscriptItem1 = new ToggleFontSubscriptItem();
        fontSizeIncreaseItem1 = new FontSizeIncreaseItem();
        fontSizeDecreaseItem1 = new FontSizeDecreaseItem();
        showFontFormItem1 = new ShowFontFormItem();
        clearFormattingItem1 = new ClearFormattingItem();
        paragraphBar1 = new ParagraphBar();
        toggleParagraphAlignmentLeftItem1 = new ToggleParagraphAlignmentLeftItem();
        toggleParagraphAlignmentCenterItem1 = new ToggleParagraphAlignmentCenterItem();
        toggleParagraphAlignmentRightItem1 = new ToggleParagraphAlignmentRightItem();
        toggleParagraphAlignmentJustifyItem1 = new ToggleParagraphAlignmentJustifyItem();
        toggleNumberingListItem1 = new ToggleNumberingListItem();
        toggleBulletedListItem1 = new ToggleBulletedListItem();
        toggleMultiLevelListItem1 = new ToggleMultiLevelListItem();
        decreaseIndentItem1 = new DecreaseIndentItem();
        increaseIndentItem1 = new IncreaseIndentItem();
        toggleShowWhitespaceItem1 = new ToggleShowWhitespaceItem();
        showParagraphFormItem1 = new ShowParagraphFormItem();
        commonBar1 = new CommonBar();
        undoItem1 = new UndoItem();
        redoItem1 = new RedoItem();
        pagesBar1 = new PagesBar();
        insertPageBreakItem1 = new InsertPageBreakItem();
        tablesBar1 = new TablesBar();
        insertTableItem1 = new InsertTableItem();
        illustrationsBar1 = new IllustrationsBar();
        insertPictureItem1 = new InsertPictureItem();
        linksBar2 = new LinksBar();
        insertBookmarkItem1 = new InsertBookmarkItem();
        symbolsBar1 = new SymbolsBar();
        insertSymbolItem1 = new InsertSymbolItem();
        mailMergeBar1 = new MailMergeBar();
        insertMergeFieldItem1 = new InsertMergeFieldItem();
        showAllFieldCodesItem1 = new ShowAllFieldCodesItem();
        showAllFieldResultsItem1 = new ShowAllFieldResultsItem();
        toggleViewMergedDataItem1 = new ToggleViewMergedDataItem();
        barDockControlTop = new BarDockControl();
        barDockControlBottom = new BarDockControl();
        barDockControlLeft = new BarDockControl();
        barDockControlRight = new BarDockControl();
        setSingleParagraphSpacingItem1 = new SetSingleParagraphSpacingItem();
        setSesquialteralParagraphSpacingItem1 = new SetSesquialteralParagraphSpacingItem();
        setDoubleParagraphSpacingItem1 = new SetDoubleParagraphSpacingItem();
        showLineSpacingFormItem1 = new ShowLineSpacingFormItem();
        addSpacingBeforeParagraphItem1 = new AddSpacingBeforeParagraphItem();
        removeSpacingBeforeParagraphItem1 = new RemoveSpacingBeforeParagraphItem();
        addSpacingAfterParagraphItem1 = new AddSpacingAfterParagraphItem();
        removeSpacingAfterParagraphItem1 = new RemoveSpacingAfterParagraphItem();
        changeStyleItem1 = new ChangeStyleItem();
        repositoryItemRichEditStyleEdit1 = new RepositoryItemRichEditStyleEdit();
        findItem1 = new FindItem();
        replaceItem1 = new ReplaceItem();
        editPageHeaderItem1 = new EditPageHeaderItem();
        editPageFooterItem1 = new EditPageFooterItem();
        insertPageNumberItem1 = new InsertPageNumberItem();
        insertPageCountItem1 = new InsertPageCountItem();
        goToPageHeaderItem1 = new GoToPageHeaderItem();
        goToPageFooterItem1 = new GoToPageFooterItem();
        goToPreviousHeaderFooterItem1 = new GoToPreviousHeaderFooterItem();
        goToNextHeaderFooterItem1 = new GoToNextHeaderFooterItem();
        toggleLinkToPreviousItem1 = new ToggleLinkToPreviousItem();
        toggleDifferentFirstPageItem1 = new ToggleDifferentFirstPageItem();
        toggleDifferentOddAndEvenPagesItem1 = new ToggleDifferentOddAndEvenPagesItem();
        closePageHeaderFooterItem1 = new ClosePageHeaderFooterItem();
        richEditBarController1 = new RichEditBarController(components);

        ((System.ComponentModel.ISupportInitialize) barManager1).BeginInit();
        ((System.ComponentModel.ISupportInitialize) repositoryItemFontEdit1).BeginInit();
        ((System.ComponentModel.ISupportInitialize) repositoryItemRichEditFontSizeEdit1).BeginInit();
        ((System.ComponentModel.ISupportInitialize) repositoryItemRichEditStyleEdit1).BeginInit();
        ((System.ComponentModel.ISupportInitialize) richEditBarController1).BeginInit();
        SuspendLayout();

        opRichEditControl1.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
        opRichEditControl1.Appearance.Text.Font = (System.Drawing.Font) resources.GetObject("opRichEditControl1.Appearance.Text.Font");
        opRichEditControl1.Appearance.Text.ForeColor = System.Drawing.Color.Transparent;
        opRichEditControl1.Appearance.Text.Options.UseFont = true;
        opRichEditControl1.Appearance.Text.Options.UseForeColor = true;
        resources.ApplyResources(opRichEditControl1, "opRichEditControl1");
        opRichEditControl1.HtmlInnerBodyText = "";
        opRichEditControl1.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
        opRichEditControl1.MenuManager = barManager1;
        opRichEditControl1.Name = "opRichEditControl1";
        opRichEditControl1.Options.DocumentCapabilities.Bookmarks = DevExpress.XtraRichEdit.DocumentCapability.Hidden;
        opRichEditControl1.Options.DocumentCapabilities.InlinePictures = DevExpress.XtraRichEdit.DocumentCapability.Enabled;
        opRichEditControl1.Options.DocumentSaveOptions.CurrentFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
        opRichEditControl1.Options.DocumentSaveOptions.DefaultFormat = DevExpress.XtraRichEdit.DocumentFormat.Html;
        opRichEditControl1.Options.Export.Html.CssPropertiesExportType = DevExpress.XtraRichEdit.Export.Html.CssPropertiesExportType.Inline;
        opRichEditControl1.Options.Export.Html.ExportRootTag = DevExpress.XtraRichEdit.Export.Html.ExportRootTag.Body;
        opRichEditControl1.Options.Export.Html.UriExportType = DevExpress.XtraRichEdit.Export.Html.UriExportType.Absolute;
        opRichEditControl1.Options.Fields.HighlightMode = DevExpress.XtraRichEdit.FieldsHighlightMode.Always;
        opRichEditControl1.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
        opRichEditControl1.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
        opRichEditControl1.Unit = DevExpress.Office.DocumentUnit.Centimeter;
        barManager1.AllowCustomization = false;
        barManager1.AllowQuickCustomization = false;
        barManager1.Bars.AddRange([linksBar1, clipboardBar1, fontBar1, paragraphBar1, commonBar1, pagesBar1, tablesBar1, illustrationsBar1, linksBar2, symbolsBar1, mailMergeBar1]);
        barManager1.DockControls.Add(barDockControlTop);
        barManager1.DockControls.Add(barDockControlBottom);
        barManager1.DockControls.Add(barDockControlLeft);
        barManager1.DockControls.Add(barDockControlRight);
        barManager1.Form = this;
        barManager1.Items.AddRange(
        [
            cutItem1,
            copyItem1,
            pasteItem1,
            changeFontNameItem1,
            changeFontSizeItem1,
            changeFontColorItem1,
            changeFontBackColorItem1,
            toggleFontBoldItem1,
            toggleFontItalicItem1,
            toggleFontUnderlineItem1,
            toggleFontDoubleUnderlineItem1,
            toggleFontStrikeoutItem1,
            toggleFontDoubleStrikeoutItem1,
            toggleFontSuperscriptItem1,
            toggleFontSubscriptItem1,
            fontSizeIncreaseItem1,
            fontSizeDecreaseItem1,
            showFontFormItem1,
            clearFormattingItem1,
            toggleParagraphAlignmentLeftItem1,
            toggleParagraphAlignmentCenterItem1,
            toggleParagraphAlignmentRightItem1,
            toggleParagraphAlignmentJustifyItem1,
            setSingleParagraphSpacingItem1,
            setSesquialteralParagraphSpacingItem1,
            setDoubleParagraphSpacingItem1,
            showLineSpacingFormItem1,
            addSpacingBeforeParagraphItem1,
            removeSpacingBeforeParagraphItem1,
            addSpacingAfterParagraphItem1,
            removeSpacingAfterParagraphItem1,
            toggleNumberingListItem1,
            toggleBulletedListItem1,
            toggleMultiLevelListItem1,
            decreaseIndentItem1,
            increaseIndentItem1,
            toggleShowWhitespaceItem1,
            showParagraphFormItem1,
            changeStyleItem1,
            findItem1,
            replaceItem1,
            insertPageBreakItem1,
            insertTableItem1,
            insertPictureItem1,
            insertHyperlinkItem1,
            editPageHeaderItem1,
            editPageFooterItem1,
            insertPageNumberItem1,
            insertPageCountItem1,
            goToPageHeaderItem1,
            goToPageFooterItem1,
            goToPreviousHeaderFooterItem1,
            goToNextHeaderFooterItem1,
            toggleLinkToPreviousItem1,
            toggleDifferentFirstPageItem1,
            toggleDifferentOddAndEvenPagesItem1,
            closePageHeaderFooterItem1,
            insertSymbolItem1,
            undoItem1,
            redoItem1,
            insertBookmarkItem1,
            insertMergeFieldItem1,
            showAllFieldCodesItem1,
            showAllFieldResultsItem1,
            toggleViewMergedDataItem1
        ]);
        barManager1.MaxItemId = 75;
        barManager1.RepositoryItems.AddRange([repositoryItemFontEdit1, repositoryItemRichEditFontSizeEdit1, repositoryItemRichEditStyleEdit1]);

        linksBar1.CanDockStyle = BarCanDockStyle.Top;
        linksBar1.Control = opRichEditControl1;
        linksBar1.DockCol = 3;
        linksBar1.DockRow = 0;
        linksBar1.DockStyle = BarDockStyle.Top;
        linksBar1.LinksPersistInfo.AddRange([new LinkPersistInfo(insertHyperlinkItem1)]);
        linksBar1.OptionsBar.AllowQuickCustomization = false;
        linksBar1.OptionsBar.DisableClose = true;
        linksBar1.OptionsBar.DisableCustomization = true;
        linksBar1.OptionsBar.DrawDragBorder = false;
        insertHyperlinkItem1.Id = 46;
        insertHyperlinkItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("insertHyperlinkItem1.ImageOptions.Image");
        insertHyperlinkItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("insertHyperlinkItem1.ImageOptions.LargeImage");
        insertHyperlinkItem1.Name = "insertHyperlinkItem1";

        resources.ApplyResources(insertHyperlinkItem1, "insertHyperlinkItem1");
        clipboardBar1.CanDockStyle = BarCanDockStyle.Top;
        clipboardBar1.Control = opRichEditControl1;
        clipboardBar1.DockCol = 0;
        clipboardBar1.DockRow = 0;
        clipboardBar1.DockStyle = BarDockStyle.Top;
        clipboardBar1.LinksPersistInfo.AddRange([
            new LinkPersistInfo(cutItem1),
            new LinkPersistInfo(copyItem1),
            new LinkPersistInfo(pasteItem1)
        ]);
        clipboardBar1.OptionsBar.AllowQuickCustomization = false;
        clipboardBar1.OptionsBar.DisableClose = true;
        clipboardBar1.OptionsBar.DisableCustomization = true;
        clipboardBar1.OptionsBar.DrawDragBorder = false;
        cutItem1.Id = 0;
        cutItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("cutItem1.ImageOptions.Image");
        cutItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("cutItem1.ImageOptions.LargeImage");
        cutItem1.Name = "cutItem1";
        copyItem1.Id = 38;
        copyItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("copyItem1.ImageOptions.Image");
        copyItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("copyItem1.ImageOptions.LargeImage");
        copyItem1.Name = "copyItem1";
        pasteItem1.Id = 1;
        pasteItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("pasteItem1.ImageOptions.Image");
        pasteItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("pasteItem1.ImageOptions.LargeImage");
        pasteItem1.Name = "pasteItem1";
        fontBar1.CanDockStyle = BarCanDockStyle.Top;
        fontBar1.Control = opRichEditControl1;
        fontBar1.DockCol = 0;
        fontBar1.DockRow = 1;
        fontBar1.DockStyle = BarDockStyle.Top;
        fontBar1.LinksPersistInfo.AddRange([
            new LinkPersistInfo(changeFontNameItem1),
            new LinkPersistInfo(changeFontSizeItem1),
            new LinkPersistInfo(changeFontColorItem1),
            new LinkPersistInfo(changeFontBackColorItem1),
            new LinkPersistInfo(toggleFontBoldItem1),
            new LinkPersistInfo(toggleFontItalicItem1),
            new LinkPersistInfo(toggleFontUnderlineItem1),
            new LinkPersistInfo(toggleFontDoubleUnderlineItem1),
            new LinkPersistInfo(toggleFontStrikeoutItem1),
            new LinkPersistInfo(toggleFontDoubleStrikeoutItem1),
            new LinkPersistInfo(toggleFontSuperscriptItem1),
            new LinkPersistInfo(toggleFontSubscriptItem1),
            new LinkPersistInfo(fontSizeIncreaseItem1),
            new LinkPersistInfo(fontSizeDecreaseItem1),
            new LinkPersistInfo(showFontFormItem1),
            new LinkPersistInfo(clearFormattingItem1)
        ]);
        fontBar1.OptionsBar.AllowQuickCustomization = false;
        fontBar1.OptionsBar.DisableClose = true;
        fontBar1.OptionsBar.DisableCustomization = true;
        fontBar1.OptionsBar.DrawDragBorder = false;
        fontBar1.OptionsBar.UseWholeRow = true;
        changeFontNameItem1.Edit = repositoryItemFontEdit1;
        resources.ApplyResources(changeFontNameItem1, "changeFontNameItem1");
        changeFontNameItem1.Id = 2;
        changeFontNameItem1.Name = "changeFontNameItem1";

        resources.ApplyResources(repositoryItemFontEdit1, "repositoryItemFontEdit1");
        repositoryItemFontEdit1.Buttons.AddRange([
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("repositoryItemFontEdit1.Buttons"))
        ]);
        repositoryItemFontEdit1.Name = "repositoryItemFontEdit1";
        changeFontSizeItem1.Edit = repositoryItemRichEditFontSizeEdit1;
        changeFontSizeItem1.Id = 3;
        changeFontSizeItem1.Name = "changeFontSizeItem1";

        resources.ApplyResources(repositoryItemRichEditFontSizeEdit1, "repositoryItemRichEditFontSizeEdit1");
        repositoryItemRichEditFontSizeEdit1.Buttons.AddRange([
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("repositoryItemRichEditFontSizeEdit1.Buttons"))
        ]);
        repositoryItemRichEditFontSizeEdit1.Control = opRichEditControl1;
        repositoryItemRichEditFontSizeEdit1.Name = "repositoryItemRichEditFontSizeEdit1";
        changeFontColorItem1.Id = 4;
        changeFontColorItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("changeFontColorItem1.ImageOptions.Image");
        changeFontColorItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("changeFontColorItem1.ImageOptions.LargeImage");
        changeFontColorItem1.Name = "changeFontColorItem1";
        changeFontBackColorItem1.Id = 5;
        changeFontBackColorItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("changeFontBackColorItem1.ImageOptions.Image");
        changeFontBackColorItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("changeFontBackColorItem1.ImageOptions.LargeImage");
        changeFontBackColorItem1.Name = "changeFontBackColorItem1";
        toggleFontBoldItem1.Id = 6;
        toggleFontBoldItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleFontBoldItem1.ImageOptions.Image");
        toggleFontBoldItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleFontBoldItem1.ImageOptions.LargeImage");
        toggleFontBoldItem1.Name = "toggleFontBoldItem1";

        resources.ApplyResources(toggleFontBoldItem1, "toggleFontBoldItem1");
        toggleFontItalicItem1.Id = 7;
        toggleFontItalicItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleFontItalicItem1.ImageOptions.Image");
        toggleFontItalicItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleFontItalicItem1.ImageOptions.LargeImage");
        toggleFontItalicItem1.Name = "toggleFontItalicItem1";

        resources.ApplyResources(toggleFontItalicItem1, "toggleFontItalicItem1");
        toggleFontUnderlineItem1.Id = 8;
        toggleFontUnderlineItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleFontUnderlineItem1.ImageOptions.Image");
        toggleFontUnderlineItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleFontUnderlineItem1.ImageOptions.LargeImage");
        toggleFontUnderlineItem1.Name = "toggleFontUnderlineItem1";

        resources.ApplyResources(toggleFontUnderlineItem1, "toggleFontUnderlineItem1");
        toggleFontDoubleUnderlineItem1.Id = 9;
        toggleFontDoubleUnderlineItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleFontDoubleUnderlineItem1.ImageOptions.Image");
        toggleFontDoubleUnderlineItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleFontDoubleUnderlineItem1.ImageOptions.LargeImage");
        toggleFontDoubleUnderlineItem1.Name = "toggleFontDoubleUnderlineItem1";

        resources.ApplyResources(toggleFontDoubleUnderlineItem1, "toggleFontDoubleUnderlineItem1");
        toggleFontStrikeoutItem1.Id = 10;
        toggleFontStrikeoutItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleFontStrikeoutItem1.ImageOptions.Image");
        toggleFontStrikeoutItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleFontStrikeoutItem1.ImageOptions.LargeImage");
        toggleFontStrikeoutItem1.Name = "toggleFontStrikeoutItem1";

        resources.ApplyResources(toggleFontStrikeoutItem1, "toggleFontStrikeoutItem1");
        toggleFontDoubleStrikeoutItem1.Id = 11;
        toggleFontDoubleStrikeoutItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleFontDoubleStrikeoutItem1.ImageOptions.Image");
        toggleFontDoubleStrikeoutItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleFontDoubleStrikeoutItem1.ImageOptions.LargeImage");
        toggleFontDoubleStrikeoutItem1.Name = "toggleFontDoubleStrikeoutItem1";

        resources.ApplyResources(toggleFontDoubleStrikeoutItem1, "toggleFontDoubleStrikeoutItem1");
        toggleFontSuperscriptItem1.Id = 12;
        toggleFontSuperscriptItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleFontSuperscriptItem1.ImageOptions.Image");
        toggleFontSuperscriptItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleFontSuperscriptItem1.ImageOptions.LargeImage");
        toggleFontSuperscriptItem1.Name = "toggleFontSuperscriptItem1";

        resources.ApplyResources(toggleFontSuperscriptItem1, "toggleFontSuperscriptItem1");
        toggleFontSubscriptItem1.Id = 13;
        toggleFontSubscriptItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleFontSubscriptItem1.ImageOptions.Image");
        toggleFontSubscriptItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleFontSubscriptItem1.ImageOptions.LargeImage");
        toggleFontSubscriptItem1.Name = "toggleFontSubscriptItem1";

        resources.ApplyResources(toggleFontSubscriptItem1, "toggleFontSubscriptItem1");
        fontSizeIncreaseItem1.Id = 14;
        fontSizeIncreaseItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("fontSizeIncreaseItem1.ImageOptions.Image");
        fontSizeIncreaseItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("fontSizeIncreaseItem1.ImageOptions.LargeImage");
        fontSizeIncreaseItem1.Name = "fontSizeIncreaseItem1";

        resources.ApplyResources(fontSizeIncreaseItem1, "fontSizeIncreaseItem1");
        fontSizeDecreaseItem1.Id = 15;
        fontSizeDecreaseItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("fontSizeDecreaseItem1.ImageOptions.Image");
        fontSizeDecreaseItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("fontSizeDecreaseItem1.ImageOptions.LargeImage");
        fontSizeDecreaseItem1.Name = "fontSizeDecreaseItem1";

        resources.ApplyResources(fontSizeDecreaseItem1, "fontSizeDecreaseItem1");
        showFontFormItem1.Id = 17;
        showFontFormItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("showFontFormItem1.ImageOptions.Image");
        showFontFormItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("showFontFormItem1.ImageOptions.LargeImage");
        showFontFormItem1.Name = "showFontFormItem1";

        resources.ApplyResources(showFontFormItem1, "showFontFormItem1");
        clearFormattingItem1.Id = 18;
        clearFormattingItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("clearFormattingItem1.ImageOptions.Image");
        clearFormattingItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("clearFormattingItem1.ImageOptions.LargeImage");
        clearFormattingItem1.Name = "clearFormattingItem1";
        paragraphBar1.CanDockStyle = BarCanDockStyle.Top;
        paragraphBar1.Control = opRichEditControl1;
        paragraphBar1.DockCol = 2;
        paragraphBar1.DockRow = 0;
        paragraphBar1.DockStyle = BarDockStyle.Top;
        paragraphBar1.LinksPersistInfo.AddRange([
            new LinkPersistInfo(toggleParagraphAlignmentLeftItem1),
            new LinkPersistInfo(toggleParagraphAlignmentCenterItem1),
            new LinkPersistInfo(toggleParagraphAlignmentRightItem1),
            new LinkPersistInfo(toggleParagraphAlignmentJustifyItem1),
            new LinkPersistInfo(toggleNumberingListItem1),
            new LinkPersistInfo(toggleBulletedListItem1),
            new LinkPersistInfo(toggleMultiLevelListItem1),
            new LinkPersistInfo(decreaseIndentItem1),
            new LinkPersistInfo(increaseIndentItem1),
            new LinkPersistInfo(toggleShowWhitespaceItem1),
            new LinkPersistInfo(showParagraphFormItem1)
        ]);
        paragraphBar1.OptionsBar.AllowQuickCustomization = false;
        paragraphBar1.OptionsBar.DisableClose = true;
        paragraphBar1.OptionsBar.DisableCustomization = true;
        paragraphBar1.OptionsBar.DrawDragBorder = false;
        toggleParagraphAlignmentLeftItem1.Id = 18;
        toggleParagraphAlignmentLeftItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleParagraphAlignmentLeftItem1.ImageOptions.Image");
        toggleParagraphAlignmentLeftItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleParagraphAlignmentLeftItem1.ImageOptions.LargeImage");
        toggleParagraphAlignmentLeftItem1.Name = "toggleParagraphAlignmentLeftItem1";

        resources.ApplyResources(toggleParagraphAlignmentLeftItem1, "toggleParagraphAlignmentLeftItem1");
        toggleParagraphAlignmentCenterItem1.Id = 19;
        toggleParagraphAlignmentCenterItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleParagraphAlignmentCenterItem1.ImageOptions.Image");
        toggleParagraphAlignmentCenterItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleParagraphAlignmentCenterItem1.ImageOptions.LargeImage");
        toggleParagraphAlignmentCenterItem1.Name = "toggleParagraphAlignmentCenterItem1";

        resources.ApplyResources(toggleParagraphAlignmentCenterItem1, "toggleParagraphAlignmentCenterItem1");
        toggleParagraphAlignmentRightItem1.Id = 20;
        toggleParagraphAlignmentRightItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleParagraphAlignmentRightItem1.ImageOptions.Image");
        toggleParagraphAlignmentRightItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleParagraphAlignmentRightItem1.ImageOptions.LargeImage");
        toggleParagraphAlignmentRightItem1.Name = "toggleParagraphAlignmentRightItem1";

        resources.ApplyResources(toggleParagraphAlignmentRightItem1, "toggleParagraphAlignmentRightItem1");
        toggleParagraphAlignmentJustifyItem1.Id = 21;
        toggleParagraphAlignmentJustifyItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleParagraphAlignmentJustifyItem1.ImageOptions.Image");
        toggleParagraphAlignmentJustifyItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleParagraphAlignmentJustifyItem1.ImageOptions.LargeImage");
        toggleParagraphAlignmentJustifyItem1.Name = "toggleParagraphAlignmentJustifyItem1";

        resources.ApplyResources(toggleParagraphAlignmentJustifyItem1, "toggleParagraphAlignmentJustifyItem1");
        toggleNumberingListItem1.Id = 31;
        toggleNumberingListItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleNumberingListItem1.ImageOptions.Image");
        toggleNumberingListItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleNumberingListItem1.ImageOptions.LargeImage");
        toggleNumberingListItem1.Name = "toggleNumberingListItem1";
        toggleBulletedListItem1.Id = 32;
        toggleBulletedListItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleBulletedListItem1.ImageOptions.Image");
        toggleBulletedListItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleBulletedListItem1.ImageOptions.LargeImage");
        toggleBulletedListItem1.Name = "toggleBulletedListItem1";
        toggleMultiLevelListItem1.Id = 33;
        toggleMultiLevelListItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleMultiLevelListItem1.ImageOptions.Image");
        toggleMultiLevelListItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleMultiLevelListItem1.ImageOptions.LargeImage");
        toggleMultiLevelListItem1.Name = "toggleMultiLevelListItem1";
        decreaseIndentItem1.Id = 34;
        decreaseIndentItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("decreaseIndentItem1.ImageOptions.Image");
        decreaseIndentItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("decreaseIndentItem1.ImageOptions.LargeImage");
        decreaseIndentItem1.Name = "decreaseIndentItem1";
        increaseIndentItem1.Id = 35;
        increaseIndentItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("increaseIndentItem1.ImageOptions.Image");
        increaseIndentItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("increaseIndentItem1.ImageOptions.LargeImage");
        increaseIndentItem1.Name = "increaseIndentItem1";
        toggleShowWhitespaceItem1.Id = 36;
        toggleShowWhitespaceItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleShowWhitespaceItem1.ImageOptions.Image");
        toggleShowWhitespaceItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleShowWhitespaceItem1.ImageOptions.LargeImage");
        toggleShowWhitespaceItem1.Name = "toggleShowWhitespaceItem1";

        resources.ApplyResources(toggleShowWhitespaceItem1, "toggleShowWhitespaceItem1");
        showParagraphFormItem1.Id = 37;
        showParagraphFormItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("showParagraphFormItem1.ImageOptions.Image");
        showParagraphFormItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("showParagraphFormItem1.ImageOptions.LargeImage");
        showParagraphFormItem1.Name = "showParagraphFormItem1";
        commonBar1.Control = opRichEditControl1;
        commonBar1.DockCol = 1;
        commonBar1.DockRow = 0;
        commonBar1.DockStyle = BarDockStyle.Top;
        commonBar1.LinksPersistInfo.AddRange([new LinkPersistInfo(undoItem1), new LinkPersistInfo(redoItem1)]);
        commonBar1.OptionsBar.AllowQuickCustomization = false;
        commonBar1.OptionsBar.DisableClose = true;
        commonBar1.OptionsBar.DisableCustomization = true;
        commonBar1.OptionsBar.DrawDragBorder = false;
        undoItem1.Id = 67;
        undoItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("undoItem1.ImageOptions.Image");
        undoItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("undoItem1.ImageOptions.LargeImage");
        undoItem1.Name = "undoItem1";

        resources.ApplyResources(undoItem1, "undoItem1");
        redoItem1.Id = 68;
        redoItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("redoItem1.ImageOptions.Image");
        redoItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("redoItem1.ImageOptions.LargeImage");
        redoItem1.Name = "redoItem1";

        resources.ApplyResources(redoItem1, "redoItem1");
        pagesBar1.Control = opRichEditControl1;
        pagesBar1.DockCol = 0;
        pagesBar1.DockRow = 2;
        pagesBar1.DockStyle = BarDockStyle.Top;
        pagesBar1.LinksPersistInfo.AddRange([new LinkPersistInfo(insertPageBreakItem1)]);
        insertPageBreakItem1.Id = 42;
        insertPageBreakItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("insertPageBreakItem1.ImageOptions.Image");
        insertPageBreakItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("insertPageBreakItem1.ImageOptions.LargeImage");
        insertPageBreakItem1.Name = "insertPageBreakItem1";
        tablesBar1.Control = opRichEditControl1;
        tablesBar1.DockCol = 1;
        tablesBar1.DockRow = 2;
        tablesBar1.DockStyle = BarDockStyle.Top;
        tablesBar1.LinksPersistInfo.AddRange([new LinkPersistInfo(insertTableItem1)]);
        tablesBar1.Offset = 68;
        insertTableItem1.Id = 43;
        insertTableItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("insertTableItem1.ImageOptions.Image");
        insertTableItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("insertTableItem1.ImageOptions.LargeImage");
        insertTableItem1.Name = "insertTableItem1";
        illustrationsBar1.Control = opRichEditControl1;
        illustrationsBar1.DockCol = 2;
        illustrationsBar1.DockRow = 2;
        illustrationsBar1.DockStyle = BarDockStyle.Top;
        illustrationsBar1.LinksPersistInfo.AddRange([new LinkPersistInfo(insertPictureItem1)]);
        illustrationsBar1.Offset = 134;
        insertPictureItem1.Id = 44;
        insertPictureItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("insertPictureItem1.ImageOptions.Image");
        insertPictureItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("insertPictureItem1.ImageOptions.LargeImage");
        insertPictureItem1.Name = "insertPictureItem1";
        linksBar2.Control = opRichEditControl1;
        linksBar2.DockCol = 3;
        linksBar2.DockRow = 2;
        linksBar2.DockStyle = BarDockStyle.Top;
        linksBar2.LinksPersistInfo.AddRange([new LinkPersistInfo(insertBookmarkItem1), new LinkPersistInfo(insertHyperlinkItem1)]);
        linksBar2.Offset = 194;
        insertBookmarkItem1.Id = 70;
        insertBookmarkItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("insertBookmarkItem1.ImageOptions.Image");
        insertBookmarkItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("insertBookmarkItem1.ImageOptions.LargeImage");
        insertBookmarkItem1.Name = "insertBookmarkItem1";
        symbolsBar1.Control = opRichEditControl1;
        symbolsBar1.DockCol = 4;
        symbolsBar1.DockRow = 0;
        symbolsBar1.DockStyle = BarDockStyle.Top;
        symbolsBar1.LinksPersistInfo.AddRange([new LinkPersistInfo(insertSymbolItem1)]);
        symbolsBar1.Offset = 514;
        insertSymbolItem1.Id = 59;
        insertSymbolItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("insertSymbolItem1.ImageOptions.Image");
        insertSymbolItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("insertSymbolItem1.ImageOptions.LargeImage");
        insertSymbolItem1.Name = "insertSymbolItem1";
        mailMergeBar1.Control = opRichEditControl1;
        mailMergeBar1.DockCol = 4;
        mailMergeBar1.DockRow = 2;
        mailMergeBar1.DockStyle = BarDockStyle.Top;
        mailMergeBar1.LinksPersistInfo.AddRange([new LinkPersistInfo(insertMergeFieldItem1), new LinkPersistInfo(showAllFieldCodesItem1), new LinkPersistInfo(showAllFieldResultsItem1), new LinkPersistInfo(toggleViewMergedDataItem1)]);
        mailMergeBar1.Offset = 290;
        insertMergeFieldItem1.Id = 71;
        insertMergeFieldItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("insertMergeFieldItem1.ImageOptions.Image");
        insertMergeFieldItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("insertMergeFieldItem1.ImageOptions.LargeImage");
        insertMergeFieldItem1.Name = "insertMergeFieldItem1";
        showAllFieldCodesItem1.Id = 72;
        showAllFieldCodesItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("showAllFieldCodesItem1.ImageOptions.Image");
        showAllFieldCodesItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("showAllFieldCodesItem1.ImageOptions.LargeImage");
        showAllFieldCodesItem1.Name = "showAllFieldCodesItem1";
        showAllFieldResultsItem1.Id = 73;
        showAllFieldResultsItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("showAllFieldResultsItem1.ImageOptions.Image");
        showAllFieldResultsItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("showAllFieldResultsItem1.ImageOptions.LargeImage");
        showAllFieldResultsItem1.Name = "showAllFieldResultsItem1";
        toggleViewMergedDataItem1.Id = 74;
        toggleViewMergedDataItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleViewMergedDataItem1.ImageOptions.Image");
        toggleViewMergedDataItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleViewMergedDataItem1.ImageOptions.LargeImage");
        toggleViewMergedDataItem1.Name = "toggleViewMergedDataItem1";
        barDockControlTop.CausesValidation = false;
        resources.ApplyResources(barDockControlTop, "barDockControlTop");
        barDockControlTop.Manager = barManager1;
        barDockControlBottom.CausesValidation = false;
        resources.ApplyResources(barDockControlBottom, "barDockControlBottom");
        barDockControlBottom.Manager = barManager1;
        barDockControlLeft.CausesValidation = false;
        resources.ApplyResources(barDockControlLeft, "barDockControlLeft");
        barDockControlLeft.Manager = barManager1;
        barDockControlRight.CausesValidation = false;
        resources.ApplyResources(barDockControlRight, "barDockControlRight");
        barDockControlRight.Manager = barManager1;
        setSingleParagraphSpacingItem1.Id = 23;
        setSingleParagraphSpacingItem1.Name = "setSingleParagraphSpacingItem1";
        setSesquialteralParagraphSpacingItem1.Id = 24;
        setSesquialteralParagraphSpacingItem1.Name = "setSesquialteralParagraphSpacingItem1";
        setDoubleParagraphSpacingItem1.Id = 25;
        setDoubleParagraphSpacingItem1.Name = "setDoubleParagraphSpacingItem1";
        showLineSpacingFormItem1.Id = 26;
        showLineSpacingFormItem1.Name = "showLineSpacingFormItem1";
        addSpacingBeforeParagraphItem1.Id = 27;
        addSpacingBeforeParagraphItem1.Name = "addSpacingBeforeParagraphItem1";
        removeSpacingBeforeParagraphItem1.Id = 28;
        removeSpacingBeforeParagraphItem1.Name = "removeSpacingBeforeParagraphItem1";
        addSpacingAfterParagraphItem1.Id = 29;
        addSpacingAfterParagraphItem1.Name = "addSpacingAfterParagraphItem1";
        removeSpacingAfterParagraphItem1.Id = 30;
        removeSpacingAfterParagraphItem1.Name = "removeSpacingAfterParagraphItem1";
        changeStyleItem1.Edit = repositoryItemRichEditStyleEdit1;
        changeStyleItem1.Id = 39;
        changeStyleItem1.Name = "changeStyleItem1";

        resources.ApplyResources(repositoryItemRichEditStyleEdit1, "repositoryItemRichEditStyleEdit1");
        repositoryItemRichEditStyleEdit1.Buttons.AddRange([
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("repositoryItemRichEditStyleEdit1.Buttons"))
        ]);
        repositoryItemRichEditStyleEdit1.Control = opRichEditControl1;
        repositoryItemRichEditStyleEdit1.Name = "repositoryItemRichEditStyleEdit1";
        findItem1.Id = 40;
        findItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("findItem1.ImageOptions.Image");
        findItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("findItem1.ImageOptions.LargeImage");
        findItem1.Name = "findItem1";
        replaceItem1.Id = 41;
        replaceItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("replaceItem1.ImageOptions.Image");
        replaceItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("replaceItem1.ImageOptions.LargeImage");
        replaceItem1.Name = "replaceItem1";
        editPageHeaderItem1.Id = 47;
        editPageHeaderItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("editPageHeaderItem1.ImageOptions.Image");
        editPageHeaderItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("editPageHeaderItem1.ImageOptions.LargeImage");
        editPageHeaderItem1.Name = "editPageHeaderItem1";
        editPageFooterItem1.Id = 48;
        editPageFooterItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("editPageFooterItem1.ImageOptions.Image");
        editPageFooterItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("editPageFooterItem1.ImageOptions.LargeImage");
        editPageFooterItem1.Name = "editPageFooterItem1";
        insertPageNumberItem1.Id = 49;
        insertPageNumberItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("insertPageNumberItem1.ImageOptions.Image");
        insertPageNumberItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("insertPageNumberItem1.ImageOptions.LargeImage");
        insertPageNumberItem1.Name = "insertPageNumberItem1";
        insertPageCountItem1.Id = 50;
        insertPageCountItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("insertPageCountItem1.ImageOptions.Image");
        insertPageCountItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("insertPageCountItem1.ImageOptions.LargeImage");
        insertPageCountItem1.Name = "insertPageCountItem1";
        goToPageHeaderItem1.Id = 51;
        goToPageHeaderItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("goToPageHeaderItem1.ImageOptions.Image");
        goToPageHeaderItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("goToPageHeaderItem1.ImageOptions.LargeImage");
        goToPageHeaderItem1.Name = "goToPageHeaderItem1";
        goToPageFooterItem1.Id = 52;
        goToPageFooterItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("goToPageFooterItem1.ImageOptions.Image");
        goToPageFooterItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("goToPageFooterItem1.ImageOptions.LargeImage");
        goToPageFooterItem1.Name = "goToPageFooterItem1";
        goToPreviousHeaderFooterItem1.Id = 53;
        goToPreviousHeaderFooterItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("goToPreviousHeaderFooterItem1.ImageOptions.Image");
        goToPreviousHeaderFooterItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("goToPreviousHeaderFooterItem1.ImageOptions.LargeImage");
        goToPreviousHeaderFooterItem1.Name = "goToPreviousHeaderFooterItem1";
        goToNextHeaderFooterItem1.Id = 54;
        goToNextHeaderFooterItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("goToNextHeaderFooterItem1.ImageOptions.Image");
        goToNextHeaderFooterItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("goToNextHeaderFooterItem1.ImageOptions.LargeImage");
        goToNextHeaderFooterItem1.Name = "goToNextHeaderFooterItem1";
        toggleLinkToPreviousItem1.Id = 55;
        toggleLinkToPreviousItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleLinkToPreviousItem1.ImageOptions.Image");
        toggleLinkToPreviousItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleLinkToPreviousItem1.ImageOptions.LargeImage");
        toggleLinkToPreviousItem1.Name = "toggleLinkToPreviousItem1";
        toggleDifferentFirstPageItem1.Id = 56;
        toggleDifferentFirstPageItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleDifferentFirstPageItem1.ImageOptions.Image");
        toggleDifferentFirstPageItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleDifferentFirstPageItem1.ImageOptions.LargeImage");
        toggleDifferentFirstPageItem1.Name = "toggleDifferentFirstPageItem1";
        toggleDifferentOddAndEvenPagesItem1.Id = 57;
        toggleDifferentOddAndEvenPagesItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("toggleDifferentOddAndEvenPagesItem1.ImageOptions.Image");
        toggleDifferentOddAndEvenPagesItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("toggleDifferentOddAndEvenPagesItem1.ImageOptions.LargeImage");
        toggleDifferentOddAndEvenPagesItem1.Name = "toggleDifferentOddAndEvenPagesItem1";
        closePageHeaderFooterItem1.Id = 58;
        closePageHeaderFooterItem1.ImageOptions.Image = (System.Drawing.Image) resources.GetObject("closePageHeaderFooterItem1.ImageOptions.Image");
        closePageHeaderFooterItem1.ImageOptions.LargeImage = (System.Drawing.Image) resources.GetObject("closePageHeaderFooterItem1.ImageOptions.LargeImage");
        closePageHeaderFooterItem1.Name = "closePageHeaderFooterItem1";
        richEditBarController1.BarItems.Add(cutItem1);
        richEditBarController1.BarItems.Add(copyItem1);
        richEditBarController1.BarItems.Add(pasteItem1);
        richEditBarController1.BarItems.Add(changeFontNameItem1);
        richEditBarController1.BarItems.Add(changeFontSizeItem1);
        richEditBarController1.BarItems.Add(changeFontColorItem1);
        richEditBarController1.BarItems.Add(changeFontBackColorItem1);
        richEditBarController1.BarItems.Add(toggleFontBoldItem1);
        richEditBarController1.BarItems.Add(toggleFontItalicItem1);
        richEditBarController1.BarItems.Add(toggleFontUnderlineItem1);
        richEditBarController1.BarItems.Add(toggleFontDoubleUnderlineItem1);
        richEditBarController1.BarItems.Add(toggleFontStrikeoutItem1);
        richEditBarController1.BarItems.Add(toggleFontDoubleStrikeoutItem1);
        richEditBarController1.BarItems.Add(toggleFontSuperscriptItem1);
        richEditBarController1.BarItems.Add(toggleFontSubscriptItem1);
        richEditBarController1.BarItems.Add(fontSizeIncreaseItem1);
        richEditBarController1.BarItems.Add(fontSizeDecreaseItem1);
        richEditBarController1.BarItems.Add(showFontFormItem1);
        richEditBarController1.BarItems.Add(clearFormattingItem1);
        richEditBarController1.BarItems.Add(toggleParagraphAlignmentLeftItem1);
        richEditBarController1.BarItems.Add(toggleParagraphAlignmentCenterItem1);
        richEditBarController1.BarItems.Add(toggleParagraphAlignmentRightItem1);
        richEditBarController1.BarItems.Add(toggleParagraphAlignmentJustifyItem1);
        richEditBarController1.BarItems.Add(setSingleParagraphSpacingItem1);
        richEditBarController1.BarItems.Add(setSesquialteralParagraphSpacingItem1);
        richEditBarController1.BarItems.Add(setDoubleParagraphSpacingItem1);
        richEditBarController1.BarItems.Add(showLineSpacingFormItem1);
        richEditBarController1.BarItems.Add(addSpacingBeforeParagraphItem1);
        richEditBarController1.BarItems.Add(removeSpacingBeforeParagraphItem1);
        richEditBarController1.BarItems.Add(addSpacingAfterParagraphItem1);
        richEditBarController1.BarItems.Add(removeSpacingAfterParagraphItem1);
        richEditBarController1.BarItems.Add(toggleNumberingListItem1);
        richEditBarController1.BarItems.Add(toggleBulletedListItem1);
        richEditBarController1.BarItems.Add(toggleMultiLevelListItem1);
        richEditBarController1.BarItems.Add(decreaseIndentItem1);
        richEditBarController1.BarItems.Add(increaseIndentItem1);
        richEditBarController1.BarItems.Add(toggleShowWhitespaceItem1);
        richEditBarController1.BarItems.Add(showParagraphFormItem1);
        richEditBarController1.BarItems.Add(changeStyleItem1);
        richEditBarController1.BarItems.Add(findItem1);
        richEditBarController1.BarItems.Add(replaceItem1);
        richEditBarController1.BarItems.Add(insertPageBreakItem1);
        richEditBarController1.BarItems.Add(insertTableItem1);
        richEditBarController1.BarItems.Add(insertPictureItem1);
        richEditBarController1.BarItems.Add(insertHyperlinkItem1);
        richEditBarController1.BarItems.Add(editPageHeaderItem1);
        richEditBarController1.BarItems.Add(editPageFooterItem1);
        richEditBarController1.BarItems.Add(insertPageNumberItem1);
        richEditBarController1.BarItems.Add(insertPageCountItem1);
        richEditBarController1.BarItems.Add(goToPageHeaderItem1);
        richEditBarController1.BarItems.Add(goToPageFooterItem1);
        richEditBarController1.BarItems.Add(goToPreviousHeaderFooterItem1);
        richEditBarController1.BarItems.Add(goToNextHeaderFooterItem1);
        richEditBarController1.BarItems.Add(toggleLinkToPreviousItem1);
        richEditBarController1.BarItems.Add(toggleDifferentFirstPageItem1);
        richEditBarController1.BarItems.Add(toggleDifferentOddAndEvenPagesItem1);
        richEditBarController1.BarItems.Add(closePageHeaderFooterItem1);
        richEditBarController1.BarItems.Add(insertSymbolItem1);
        richEditBarController1.BarItems.Add(undoItem1);
        richEditBarController1.BarItems.Add(redoItem1);
        richEditBarController1.BarItems.Add(insertBookmarkItem1);
        richEditBarController1.BarItems.Add(insertMergeFieldItem1);
        richEditBarController1.BarItems.Add(showAllFieldCodesItem1);
        richEditBarController1.BarItems.Add(showAllFieldResultsItem1);
        richEditBarController1.BarItems.Add(toggleViewMergedDataItem1);
        richEditBarController1.Control = opRichEditControl1;
        resources.ApplyResources(this, "$this");
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(opRichEditControl1);
        Controls.Add(barDockControlLeft);
        Controls.Add(barDockControlRight);
        Controls.Add(barDockControlBottom);
        Controls.Add(barDockControlTop);
        Name = "OpEMailDesigner";
        ((System.ComponentModel.ISupportInitialize) barManager1).EndInit();
        ((System.ComponentModel.ISupportInitialize) repositoryItemFontEdit1).EndInit();
        ((System.ComponentModel.ISupportInitialize) repositoryItemRichEditFontSizeEdit1).EndInit();
        ((System.ComponentModel.ISupportInitialize) repositoryItemRichEditStyleEdit1).EndInit();
        ((System.ComponentModel.ISupportInitialize) richEditBarController1).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
