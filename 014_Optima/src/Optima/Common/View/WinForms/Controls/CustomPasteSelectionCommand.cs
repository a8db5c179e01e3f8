/*
 * Sets up a DevExpress RichEditControl as a plain-text source editor with syntax colouring.
 * SyntaxHighlightModule is built once per control and does four things: it registers
 * SyntaxHighlightService, wraps the existing command factory in
 * CustomRichEditCommandFactoryService, limits import and export to plain text plus the source-code
 * format, and styles each initialized document. On each Execute the highlight service reparses the
 * whole editor text. It then maps every token's line and column onto a document range and colours
 * it through SyntaxHighlightInfo's category table. The wrapped factory turns break commands into
 * paragraph inserts and paste into a plain-text-only paste.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using System.Drawing;
using DevExpress.Data.Linq;
using DevExpress.Utils;
using DevExpress.CodeParser;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.Office.Internal;
using DevExpress.Office.Utils;
using DevExpress.XtraRichEdit.Import;
using DevExpress.XtraRichEdit.Export;

namespace Optima.Common.View.WinForms.Controls
{
    #region CustomPasteSelectionCommand

    /// <summary>
    /// Replaces the control's paste so clipboard content always arrives as plain text, dropping any
    /// formatting; CustomRichEditCommandFactoryService hands this out for PasteSelection.
    /// </summary>
    public class CustomPasteSelectionCommand : PasteSelectionCommand
    {
        public CustomPasteSelectionCommand(IRichEditControl control)
            : base(control)
        {
        }


        public override void Execute()
        {
            Control.Document.Paste(DevExpress.XtraRichEdit.DocumentFormat.PlainText);
        }

    }

    #endregion


    #region SyntaxHighlightModule

    /// <summary>
    /// Wires one RichEditControl for source editing; all registration happens in the constructor,
    /// and the document styling runs later through InitializeDocument.
    /// </summary>
    public class SyntaxHighlightModule
    {
        RichEditControl control;
        public SyntaxHighlightModule(RichEditControl rec)
        {
            this.control = rec;
            // Register a syntax highlight service.
            control.AddService(typeof(ISyntaxHighlightService), new SyntaxHighlightService(control));

            //CUSTOM RICHEDIT COMMANDS###########################################################
            IRichEditCommandFactoryService oldService = control.GetService<IRichEditCommandFactoryService>();
            // The old factory is fetched before it is removed so the new one can delegate every
            // command it does not replace.
            CustomRichEditCommandFactoryService newService = new CustomRichEditCommandFactoryService(control, oldService);
            // Remove the built-in command factory service.
            control.RemoveService(typeof(IRichEditCommandFactoryService));
            // Add the new command factory service.
            control.AddService(typeof(IRichEditCommandFactoryService), newService);


            
            IDocumentImportManagerService importService = control.GetService<IDocumentImportManagerService>();
            // After clearing all importers, only plain text and the source-code format can be
            // opened; exporters are treated the same way below.
            importService.UnregisterAllImporters();

            importService.RegisterImporter(new PlainTextDocumentImporter());
            importService.RegisterImporter(new SourcesCodeDocumentImporter());
 
            IDocumentExportManagerService exportService = control.GetService<IDocumentExportManagerService>();
            exportService.UnregisterAllExporters();
 
            exportService.RegisterExporter(new PlainTextDocumentExporter());
            exportService.RegisterExporter(new SourcesCodeDocumentExporter());

            // Defaults are reapplied each time the control raises InitializeDocument, so every
            // such document gets the monospaced font and tab stops.
            control.InitializeDocument += OnInitializeDocument;

        }


        [Localizable(false)]
        void OnInitializeDocument(object sender, EventArgs e)
        {
            Document doc = control.Document;
            // Changes are batched between BeginUpdate and EndUpdate; the finally makes EndUpdate
            // run even if a setting throws.
            doc.BeginUpdate();
            try
            {
                doc.DefaultCharacterProperties.FontName = "Courier New";
                doc.DefaultCharacterProperties.FontSize = 10;
                // The page is 100 inches wide, and line numbers are shown on every line,
                // continuing across sections rather than restarting.
                doc.Sections[0].Page.Width = Units.InchesToDocumentsF(100);
                doc.Sections[0].LineNumbering.CountBy = 1;
                doc.Sections[0].LineNumbering.RestartType = LineNumberingRestart.Continuous;

                // The width of four spaces in the default font sets the tab step.
                SizeF space = control.MeasureSingleLineString("    ", doc.DefaultCharacterProperties);


                TabInfoCollection tabs = doc.Paragraphs[0].BeginUpdateTabs(true);
                try
                {
                    // Thirty stops sit at multiples of that width; for example, if four spaces
                    // measure 30 units, the stops are at 30, 60, up to 900. Only the first
                    // paragraph's tabs are set here.
                    for (int i = 1; i <= 30; i++)
                    {
                        TabInfo tab = new TabInfo();
                        tab.Position = i * space.Width;
                        tabs.Add(tab);
                    }
                }
                finally
                {
                    doc.Paragraphs[0].EndUpdateTabs(tabs);
                }
            }
            finally
            {
                doc.EndUpdate();
            }
        }
    }

    #endregion


    #region SyntaxHighlightService

    /// <summary>
    /// Colours the editor text by tokenizing it, turning each token into a SyntaxHighlightToken and
    /// handing the list to the document in one call.
    /// </summary>
    public class SyntaxHighlightService : ISyntaxHighlightService
    {
        readonly RichEditControl editor;
        readonly SyntaxHighlightInfo info;

        public SyntaxHighlightService(RichEditControl editor)
        {
            this.editor = editor;
            this.info = new SyntaxHighlightInfo();

        }

        public void ForceExecute()
        {
            Execute();
        }

        public void Execute()
        {
            // The whole text is parsed on every call; empty text yields null, which makes
            // ApplyFormatting do nothing.
            TokenCollection tokens = Parse(editor.Text);
            ApplyFormatting(tokens);
        }

        TokenCollection Parse(string code)
        {
            if (String.IsNullOrEmpty(code))
                return null;

            ITokenCategoryHelper helper = GetCodeHelper();
            if (helper == null)
                return new TokenCollection();
            // Tokenizer exceptions are swallowed into an empty collection, which ApplyFormatting
            // also treats as nothing to colour.
            try
            {
                return helper.GetTokens(code);
            }
            catch
            {
                return new TokenCollection();
            }
        }




        ITokenCategoryHelper GetCodeHelper()
        {
            // The helper is always requested for the html extension, whatever the text contains.
            ITokenCategoryHelper helper = TokenCategoryHelperFactory.CreateHelperForFileExtensions("html");
            if (helper != null)
                return helper;
            return null;
        }


        void ApplyFormatting(TokenCollection tokens)
        {

            if (tokens == null || tokens.Count == 0)
                return;

            Document doc = editor.Document;
            // The character update is opened on the first character and closed after
            // ApplySyntaxHighlight; the list is sized to the token count, though tokens that fall
            // outside the document are dropped.
            CharacterProperties charProps = doc.BeginUpdateCharacters(0, 1);
            List<SyntaxHighlightToken> highlightTokens = new List<SyntaxHighlightToken>(tokens.Count);
            foreach (Token token in tokens)
            {
                FormatToken((CategorizedToken)token, highlightTokens);
            }

            doc.ApplySyntaxHighlight(highlightTokens);
            doc.EndUpdateCharacters(charProps);
        }



        void FormatToken(CategorizedToken token, List<SyntaxHighlightToken> tokens)
        {            

            Color backColor = editor.ActiveView.BackColor;
            
            
            // Categories missing from the table fall back to the Text colour.
            SyntaxHighlightProperties highlightAppearance = info.CalculateTokenCategoryHighlight(token.Category);


            SyntaxHighlightToken hToken = GetREToken(token, highlightAppearance, backColor);


            if (hToken != null)
                tokens.Add(hToken);
        }


        SyntaxHighlightToken GetREToken(Token token, SyntaxHighlightProperties highlightAppearance, Color backColor)
        {
            int start, end, paragraphStart, tokenStart, tokenEnd;
            if (editor.Document.Paragraphs.Count < token.Range.Start.Line)
                return null;
            // A start line of 0 or one past the last paragraph returns null, and FormatToken then
            // adds nothing for that token.
            if (token.Range.Start.Line - 1 < 0 || token.Range.Start.Line - 1 >= editor.Document.Paragraphs.Count)
                return null;

            paragraphStart = DevExpress.XtraRichEdit.API.Native.DocumentHelper.GetParagraphStart(editor.Document.Paragraphs[token.Range.Start.Line - 1]);
            tokenStart = paragraphStart + token.Range.Start.Offset - 1;

            // For a token spanning lines, the end offset is measured from the end line's paragraph
            // instead of the start line's.
            if (!(token.Range.End.Line == token.Range.Start.Line))
            {
                if (token.Range.End.Line - 1 < 0 || token.Range.End.Line - 1 >= editor.Document.Paragraphs.Count)
                    return null;
                paragraphStart = DevExpress.XtraRichEdit.API.Native.DocumentHelper.GetParagraphStart(editor.Document.Paragraphs[token.Range.End.Line - 1]);
            }

            tokenEnd = paragraphStart + token.Range.End.Offset - 1;

            start = tokenStart;
            end = tokenEnd;
            // The range runs from start up to but not including end.
            return new SyntaxHighlightToken(start, end - start, highlightAppearance);

        }

    }

    #endregion


    #region SyntaxHighlightInfo

    /// <summary>
    /// Maps token categories to foreground colours; CalculateTokenCategoryHighlight relies on the
    /// Text entry as its fallback.
    /// </summary>
    public class SyntaxHighlightInfo
    {
        readonly Dictionary<TokenCategory, SyntaxHighlightProperties> tokenCategoryForegroundDictionary;

        public SyntaxHighlightInfo()
        {
            // Create a dictionary for storing token categories.
            this.tokenCategoryForegroundDictionary = new Dictionary<TokenCategory, SyntaxHighlightProperties>();

            // Initialize the color dictionary using the default settings.
            this.Reset();
        }

        /// <summary>
        /// Clears first because Dictionary.Add throws on a duplicate category, so Reset can be
        /// called more than once without an ArgumentException.
        /// </summary>
        public void Reset()
        {
            // Clear the dictionary.
            tokenCategoryForegroundDictionary.Clear();
            // Initialize the dictionary.
            AddPropertyToDictionary(TokenCategory.Text, DXColor.Black);
            AddPropertyToDictionary(TokenCategory.Keyword, DXColor.Blue);
            AddPropertyToDictionary(TokenCategory.String, DXColor.Brown);
            AddPropertyToDictionary(TokenCategory.Comment, DXColor.Green);
            AddPropertyToDictionary(TokenCategory.Identifier, DXColor.Black);
            AddPropertyToDictionary(TokenCategory.PreprocessorKeyword, DXColor.Blue);
            AddPropertyToDictionary(TokenCategory.Number, DXColor.Red);
            AddPropertyToDictionary(TokenCategory.Operator, DXColor.Black);
            AddPropertyToDictionary(TokenCategory.Unknown, DXColor.Black);
            AddPropertyToDictionary(TokenCategory.XmlComment, DXColor.Gray);
            AddPropertyToDictionary(TokenCategory.CssComment, DXColor.Green);
            AddPropertyToDictionary(TokenCategory.CssKeyword, DXColor.Brown);
            AddPropertyToDictionary(TokenCategory.CssPropertyName, DXColor.Red);
            AddPropertyToDictionary(TokenCategory.CssPropertyValue, DXColor.Blue);
            AddPropertyToDictionary(TokenCategory.CssSelector, DXColor.Blue);
            AddPropertyToDictionary(TokenCategory.CssStringValue, DXColor.Blue);
            AddPropertyToDictionary(TokenCategory.HtmlAttributeName, DXColor.Red);
            AddPropertyToDictionary(TokenCategory.HtmlAttributeValue, DXColor.Blue);
            AddPropertyToDictionary(TokenCategory.HtmlComment, DXColor.Green);
            AddPropertyToDictionary(TokenCategory.HtmlElementName, DXColor.Brown);
            AddPropertyToDictionary(TokenCategory.HtmlEntity, DXColor.Gray);
            AddPropertyToDictionary(TokenCategory.HtmlOperator, DXColor.Black);
            AddPropertyToDictionary(TokenCategory.HtmlServerSideScript, DXColor.Black);
            AddPropertyToDictionary(TokenCategory.HtmlString, DXColor.Blue);
            AddPropertyToDictionary(TokenCategory.HtmlTagDelimiter, DXColor.Blue);
        }

        /// <summary>
        /// Each category gets its own SyntaxHighlightProperties instance with only ForeColor set.
        /// </summary>
        void AddPropertyToDictionary(TokenCategory category, Color color)
        {
            SyntaxHighlightProperties hightlightAppearance = new SyntaxHighlightProperties();
            hightlightAppearance.ForeColor = color;
            tokenCategoryForegroundDictionary.Add(category, hightlightAppearance);
        }

        public SyntaxHighlightProperties CalculateTokenCategoryHighlight(TokenCategory category)
        {
            SyntaxHighlightProperties hightlightAppearance = null;

            if(tokenCategoryForegroundDictionary.TryGetValue(category, out hightlightAppearance))
                return hightlightAppearance;

            // Reset always adds the Text entry, and the dictionary is changed nowhere else, so
            // this fallback lookup finds it.
            return tokenCategoryForegroundDictionary[TokenCategory.Text];

        }

    }

    #endregion
    
   
    #region CustomRichEditCommandFactoryService

    /// <summary>
    /// Wraps the control's original command factory, overriding only break and paste commands.
    /// </summary>
    public class CustomRichEditCommandFactoryService : IRichEditCommandFactoryService
        {
            readonly IRichEditCommandFactoryService service;
            readonly RichEditControl control;

            public CustomRichEditCommandFactoryService(RichEditControl control, IRichEditCommandFactoryService service)
            {
                Guard.ArgumentNotNull(service, "service");
                Guard.ArgumentNotNull(control, "control");
                this.service = service;
                this.control = control;
            }
 
            RichEditCommand IRichEditCommandFactoryService.CreateCommand(RichEditCommandId id)
            {
                // Column, line and page breaks all become a new paragraph, keeping one paragraph
                // per text line, which GetREToken's line-to-paragraph mapping assumes.
                if (id.Equals(RichEditCommandId.InsertColumnBreak) ||
                    id.Equals(RichEditCommandId.InsertLineBreak) ||
                    id.Equals(RichEditCommandId.InsertPageBreak))
                    return service.CreateCommand(RichEditCommandId.InsertParagraph);
                else if (id == RichEditCommandId.PasteSelection)
                    return new CustomPasteSelectionCommand(control);
                // Every other id is delegated unchanged to the original factory.
                return service.CreateCommand(id);
            }
        }
    

    #endregion

    #region SourceCodeDocumentFormat

    public static class SourceCodeDocumentFormat
    {
        /// <summary>
        /// The importer and exporter both report this same Id, pairing them under one format.
        /// </summary>
        public static readonly DevExpress.XtraRichEdit.DocumentFormat Id = new DevExpress.XtraRichEdit.DocumentFormat(1325);
    }

    #endregion

    #region SourcesCodeDocumentImporter
    
    /// <summary>
    /// Reads source files as plain text; only Filter and Format differ from
    /// PlainTextDocumentImporter.
    /// </summary>
    public class SourcesCodeDocumentImporter : PlainTextDocumentImporter
    {
        /// <summary>
        /// Shared with the exporter so open and save dialogs list the same extensions.
        /// </summary>
        [Localizable(false)]
        internal static readonly FileDialogFilter FileFilter = 
                new FileDialogFilter("Source Files", new string[] {"cs", "vb", "html", "htm", "js", "xml", "css"});

        public override FileDialogFilter Filter
        {
            get { return FileFilter; }
        }

        public override DevExpress.XtraRichEdit.DocumentFormat Format
        {
            get { return SourceCodeDocumentFormat.Id; }
        }
    }
    
    #endregion

    #region SourcesCodeDocumentExporter
    
    /// <summary>
    /// Writes source files as plain text under the same filter and format Id as the importer.
    /// </summary>
    public class SourcesCodeDocumentExporter : PlainTextDocumentExporter
    {
        public override FileDialogFilter Filter
        {
            get { return SourcesCodeDocumentImporter.FileFilter; }
        }
        
        public override DevExpress.XtraRichEdit.DocumentFormat Format
        {
            get { return SourceCodeDocumentFormat.Id; }
        }
    }
    
    #endregion

}
