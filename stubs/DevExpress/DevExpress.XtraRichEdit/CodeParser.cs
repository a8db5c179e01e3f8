// Stands in for DevExpress.CodeParser (the tokenizer the rich-edit syntax highlighting asks for): an HTML/XML tokenizer
// that splits markup into categorized tokens with 1-based line/offset ranges.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DevExpress.CodeParser
{
    public enum TokenCategory
    {
        Text, Keyword, String, Comment, Identifier, PreprocessorKeyword, Number, Operator, Unknown, XmlComment, CssComment, CssKeyword,
        CssPropertyName, CssPropertyValue, CssSelector, CssStringValue, HtmlAttributeName, HtmlAttributeValue, HtmlComment, HtmlElementName,
        HtmlEntity, HtmlOperator, HtmlServerSideScript, HtmlString, HtmlTagDelimiter
    }

    /// <summary>A place in source text: 1-based line and offset.</summary>
    public struct SourcePoint
    {
        public SourcePoint(int line, int offset) { Line = line; Offset = offset; }
        public int Line { get; }
        public int Offset { get; }
    }
    public struct SourceRange
    {
        public SourceRange(SourcePoint start, SourcePoint end) { Start = start; End = end; }
        public SourcePoint Start { get; }
        public SourcePoint End { get; }
    }

    public class Token
    {
        public Token(SourceRange range, string value) { Range = range; Value = value; }
        public SourceRange Range { get; }
        public string Value { get; }
    }
    public class CategorizedToken : Token
    {
        public CategorizedToken(SourceRange range, string value, TokenCategory category) : base(range, value) { Category = category; }
        public TokenCategory Category { get; }
    }
    public class TokenCollection : List<Token> { }

    public interface ITokenCategoryHelper
    {
        TokenCollection GetTokens(string code);
    }

    public static class TokenCategoryHelperFactory
    {
        /// <summary>The tokenizer for a file extension (markup: html, htm, xml); null for others.</summary>
        public static ITokenCategoryHelper CreateHelperForFileExtensions(string extension)
        {
            // Only the html, htm, xml and aspx extensions get a tokenizer in this stub, and every
            // other extension gives null. The DevExpress factory also returns helpers for code
            // extensions such as cs and vb. The tokenizer returned here only ever yields HTML
            // categories and Text.
            switch ((extension ?? string.Empty).TrimStart('.').ToLowerInvariant())
            {
                case "html": case "htm": case "xml": case "aspx": return new MarkupTokenizer();
                default: return null;
            }
        }
    }

    internal sealed class MarkupTokenizer : ITokenCategoryHelper
    {
        private static readonly Regex tokens = new Regex(
            @"(?<comment><!--.*?-->)|(?<open></?)(?<name>[A-Za-z][\w:\-]*)|(?<close>/?>)|(?<attr>[A-Za-z_:][\w:\-]*)(?=\s*=)|(?<op>=)|(?<value>""[^""]*""|'[^']*')|(?<entity>&#?\w+;)|(?<text>[^<&]+)",
            RegexOptions.Singleline);

        public TokenCollection GetTokens(string code)
        {
            var result = new TokenCollection();
            var lineStarts = new List<int> { 0 };
            for (int i = 0; i < code.Length; i++) if (code[i] == '\n') lineStarts.Add(i + 1);
            SourcePoint Point(int index)
            {
                int line = lineStarts.BinarySearch(index);
                if (line < 0) line = ~line - 1;
                return new SourcePoint(line + 1, index - lineStarts[line] + 1);
            }
            void Add(Group g, TokenCategory c)
            {
                if (!g.Success || g.Length == 0) return;
                result.Add(new CategorizedToken(new SourceRange(Point(g.Index), Point(g.Index + g.Length)), g.Value, c));
            }
            bool inTag = false;
            foreach (Match m in tokens.Matches(code ?? string.Empty))
            {
                if (m.Groups["comment"].Success) Add(m.Groups["comment"], TokenCategory.HtmlComment);
                else if (m.Groups["name"].Success) { Add(m.Groups["open"], TokenCategory.HtmlTagDelimiter); Add(m.Groups["name"], TokenCategory.HtmlElementName); inTag = true; }
                else if (m.Groups["close"].Success) { Add(m.Groups["close"], TokenCategory.HtmlTagDelimiter); inTag = false; }
                else if (m.Groups["attr"].Success && inTag) Add(m.Groups["attr"], TokenCategory.HtmlAttributeName);
                else if (m.Groups["op"].Success) Add(m.Groups["op"], TokenCategory.HtmlOperator);
                else if (m.Groups["value"].Success) Add(m.Groups["value"], inTag ? TokenCategory.HtmlAttributeValue : TokenCategory.Text);
                else if (m.Groups["entity"].Success) Add(m.Groups["entity"], TokenCategory.HtmlEntity);
                else if (m.Groups["text"].Success && !inTag) Add(m.Groups["text"], TokenCategory.Text);
            }
            return result;
        }
    }
}
