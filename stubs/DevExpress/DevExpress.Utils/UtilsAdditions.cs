// Stands in for DevExpress.Utils members the screens call beyond the basic ones (svg element tree, skin element details,
// clip helpers, criteria text priorities).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace DevExpress.Utils.Svg
{
    /// <summary>An element of an SVG image: its fill, style class and child elements (read from the SVG text).</summary>
    public partial class SvgElement
    {
        public string Id { get; set; }
        public string Fill { get; set; }
        public string StyleName { get; set; }
        public List<SvgElement> Elements { get; } = new List<SvgElement>();

        /// <summary>
        /// Builds plain SvgElement nodes that keep only the id, fill and class of each XML element,
        /// with no shape or geometry data, whereas DevExpress reads SVG into typed elements such as
        /// paths and circles.
        /// </summary>
        internal static SvgElement From(XElement x)
        {
            var e = new SvgElement
            {
                Id = (string)x.Attribute("id"),
                Fill = (string)x.Attribute("fill"),
                StyleName = (string)x.Attribute("class"),
            };
            foreach (var c in x.Elements()) e.Elements.Add(From(c));
            return e;
        }
    }
    public partial class SvgRoot : SvgElement { }

    public partial class SvgImage
    {
        /// <summary>The element tree of the SVG text (an empty root when there is none or it cannot be read).</summary>
        public SvgElement Root
        {
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(Source)) return new SvgRoot();
                    var x = XDocument.Parse(Source).Root;
                    var e = SvgElement.From(x);
                    var root = new SvgRoot { Id = e.Id, Fill = e.Fill, StyleName = e.StyleName };
                    root.Elements.AddRange(e.Elements);
                    return root;
                }
                catch (System.Xml.XmlException) { return new SvgRoot(); }
            }
        }
    }
}

namespace DevExpress.Skins
{
    public enum SkinImageStretch { NoResize, Stretch, Tile }

    public partial class SkinImage
    {
        public SkinImageStretch Stretch { get; set; }
        public SkinPaddingEdges SizingMargins { get; } = new SkinPaddingEdges();
        public int ImageCount { get; set; } = 1;
    }

    public partial class SkinPaddingEdges
    {
        public int Width => Left + Right;
        public int Height => Top + Bottom;
    }

    public partial class SkinElement
    {
        public Skin Owner { get; set; }
        public SkinElement Copy()
        {
            var c = new SkinElement(ElementName) { Owner = Owner, Image = Image, Glyph = Glyph, Size = Size };
            c.Color.Color = Color.Color;
            return c;
        }
    }

    public partial class Skin
    {
        internal void Adopt(SkinElement e) => e.Owner = this;
    }
}

namespace DevExpress.LookAndFeel
{
    public partial class UserLookAndFeel : DevExpress.Skins.ISkinProvider
    {
        string DevExpress.Skins.ISkinProvider.SkinName => ActiveSkinName;
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>Clip region helpers of a cache.</summary>
    public partial class GraphicsClip
    {
        private readonly GraphicsCache cache;
        internal GraphicsClip(GraphicsCache cache) { this.cache = cache; }
        public void ExcludeClip(Rectangle r) { if (cache.Graphics != null) cache.Graphics.ExcludeClip(r); }
        public void SetClip(Rectangle r) { if (cache.Graphics != null) cache.Graphics.SetClip(r); }
        public void RestoreClip() { cache.Graphics?.ResetClip(); }
    }

    public partial class GraphicsCache
    {
        private GraphicsClip clip;
        public GraphicsClip ClipInfo => clip ?? (clip = new GraphicsClip(this));
        public DevExpress.Utils.Paint.XPaint Paint => DevExpress.Utils.Paint.XPaint.Graphics;
    }
}

namespace DevExpress.Data.Filtering
{
    /// <summary>How strongly criteria text binds (the text of weaker operators gets brackets inside stronger ones).</summary>
    public enum CriteriaPriorityClass { Minimal, Or, And, Not, IsNull, CmpEq, CmpGt, InBetween, BinaryOr, BinaryXor, BinaryAnd, BinaryNot, Add, Mul, Neg, Atom }

    public partial class CriteriaToStringVisitResult
    {
        public CriteriaToStringVisitResult(string result, CriteriaPriorityClass priority) : this(result, ToPriority(priority)) { }
        /// <summary>The priority class the text binds with.</summary>
        public CriteriaPriorityClass Priority
        {
            get
            {
                foreach (CriteriaPriorityClass p in Enum.GetValues(typeof(CriteriaPriorityClass))) if (ToPriority(p) >= Level) return p;
                return CriteriaPriorityClass.Atom;
            }
        }
        /// <summary>The text, in brackets when it binds more weakly than the given class.</summary>
        public string GetEnclosedResultOnGreater(CriteriaPriorityClass priority) => Level < ToPriority(priority) ? GetEnclosedResult() : Result;
        public string GetEnclosedResultOnGreaterOrEqual(CriteriaPriorityClass priority) => Level <= ToPriority(priority) ? GetEnclosedResult() : Result;
        private static int ToPriority(CriteriaPriorityClass p)
        {
            switch (p)
            {
                case CriteriaPriorityClass.Minimal: return 0;
                case CriteriaPriorityClass.Or: return 1;
                case CriteriaPriorityClass.And: return 2;
                case CriteriaPriorityClass.Not: return 3;
                case CriteriaPriorityClass.IsNull: case CriteriaPriorityClass.CmpEq: case CriteriaPriorityClass.CmpGt: case CriteriaPriorityClass.InBetween: return 4;
                case CriteriaPriorityClass.BinaryOr: case CriteriaPriorityClass.BinaryXor: case CriteriaPriorityClass.BinaryAnd: return 5;
                case CriteriaPriorityClass.Add: return 6;
                case CriteriaPriorityClass.Mul: return 7;
                case CriteriaPriorityClass.Neg: case CriteriaPriorityClass.BinaryNot: return 8;
                default: return 100;
            }
        }
    }

    public partial class CriteriaToStringBase
    {
        public virtual string GetOperatorString(GroupOperatorType operatorType) => operatorType == GroupOperatorType.And ? "And" : "Or";
        public virtual string GetOperatorString(UnaryOperatorType operatorType) => operatorType == UnaryOperatorType.Not ? "Not" : operatorType.ToString();
    }
}
