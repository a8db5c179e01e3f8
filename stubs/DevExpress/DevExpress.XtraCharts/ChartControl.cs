// Stands in for DevExpress.XtraCharts: ChartControl keeps its series (from its own points or bound through the series
// template to its data source) and draws the points of each series as bars; views, diagrams, axes, legend and titles
// keep what the code sets; the layout is saved and loaded as the series' settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public enum ViewType
    {
        Bar, StackedBar, FullStackedBar, SideBySideStackedBar, SideBySideFullStackedBar, Pie, Doughnut, NestedDoughnut, Funnel, Point, Bubble, Line, StackedLine,
        FullStackedLine, StepLine, Spline, ScatterLine, SwiftPlot, Area, StepArea, SplineArea, StackedArea, StackedSplineArea, FullStackedArea,
        FullStackedSplineArea, RangeArea, Stock, CandleStick, SideBySideRangeBar, OverlappedRangeBar, SideBySideGantt, OverlappedGantt, PolarPoint,
        PolarLine, PolarArea, RadarPoint, RadarLine, RadarArea, Bar3D, StackedBar3D, FullStackedBar3D, ManhattanBar, SideBySideBar3D, Pie3D, Doughnut3D,
        Funnel3D, Line3D, StepLine3D, Area3D, StackedArea3D, FullStackedArea3D, Spline3D, SplineArea3D, StackedSplineArea3D, FullStackedSplineArea3D
    }
    public enum ScaleType { Qualitative, Numerical, DateTime, Auto }
    public enum PointViewKind { Argument, Values, ArgumentAndValues, SeriesName, Undefined, Percents, TwoValues, TwoValuesWithPercents }
    public enum LegendDirection { TopToBottom, BottomToTop, LeftToRight, RightToLeft }
    public enum LegendAlignmentHorizontal { Left, LeftOutside, Center, Right, RightOutside }
    public enum LegendAlignmentVertical { Top, TopOutside, Center, Bottom, BottomOutside }
    public enum DashStyle { Empty, Solid, Dash, Dot, DashDot, DashDotDot }

    public class LineStyle { public int Thickness { get; set; } = 1; public DashStyle DashStyle { get; set; } }
    public class ChartElement { public object Tag { get; set; } }
    public class TitleBase : ChartElement
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public Font Font { get; set; }
        public DefaultBoolean Visibility { get; set; }
        public DefaultBoolean EnableAntialiasing { get; set; } = DefaultBoolean.Default;
    }
    public class ChartTitle : TitleBase { public StringAlignment Alignment { get; set; } }
    public class ChartTitleCollection : List<ChartTitle> { }
    public class AxisTitle : TitleBase { }
    public class AxisLabel : ChartElement { public Color TextColor { get; set; } public Font Font { get; set; } public DefaultBoolean EnableAntialiasing { get; set; } public string TextPattern { get; set; } public int Angle { get; set; } }
    public class GridLines : ChartElement { public bool Visible { get; set; } = true; public Color Color { get; set; } public LineStyle LineStyle { get; } = new LineStyle(); }
    public class RangeOptions { public bool Auto { get; set; } = true; public object MinValue { get; set; } public object MaxValue { get; set; } public void SetMinMaxValues(object min, object max) { MinValue = min; MaxValue = max; Auto = false; } }
    public class DateTimeScaleOptions { public int GridSpacing { get; set; } = 1; }
    public class AxisBase : ChartElement
    {
        public AxisTitle Title { get; } = new AxisTitle();
        public AxisLabel Label { get; } = new AxisLabel();
        public GridLines GridLines { get; } = new GridLines();
        public RangeOptions WholeRange { get; } = new RangeOptions();
        public RangeOptions VisualRange { get; } = new RangeOptions();
        public DateTimeScaleOptions DateTimeScaleOptions { get; } = new DateTimeScaleOptions();
        public DefaultBoolean Visibility { get; set; }
        public string VisibleInPanesSerializable { get; set; }
    }
    public class AxisX : AxisBase { }
    public class AxisY : AxisBase { }
    public class AxisX3D : AxisBase { }
    public class AxisY3D : AxisBase { }

    public class Diagram : ChartElement { }
    public class SimpleDiagram : Diagram { public int Dimension { get; set; } }
    public class SimpleDiagram3D : Diagram { }
    public class XYDiagram : Diagram { public AxisX AxisX { get; } = new AxisX(); public AxisY AxisY { get; } = new AxisY(); public bool Rotated { get; set; } }
    public class XYDiagram3D : Diagram { public AxisX3D AxisX { get; } = new AxisX3D(); public AxisY3D AxisY { get; } = new AxisY3D(); }

    public class Legend : ChartElement
    {
        public string Name { get; set; }
        public DefaultBoolean Visibility { get; set; }
        public LegendDirection Direction { get; set; }
        public LegendAlignmentHorizontal AlignmentHorizontal { get; set; } = LegendAlignmentHorizontal.RightOutside;
        public LegendAlignmentVertical AlignmentVertical { get; set; }
        public Color TextColor { get; set; }
        public Font Font { get; set; }
        public DefaultBoolean EnableAntialiasing { get; set; } = DefaultBoolean.Default;
        public double MaxHorizontalPercentage { get; set; } = 100;
    }

    public enum PointView { Argument, Values, ArgumentAndValues, SeriesName, Undefined }
    public enum NumericFormat { General, Scientific, FixedPoint, Currency, Percent, Number }
    public class NumericOptions { public NumericFormat Format { get; set; } public int Precision { get; set; } = 2; }
    public class PercentOptions { public bool ValueAsPercent { get; set; } = true; public int PercentageAccuracy { get; set; } = 2; }
    public class PointOptions
    {
        public PointView PointView { get; set; }
        public NumericOptions ValueNumericOptions { get; } = new NumericOptions();
        public NumericOptions ArgumentNumericOptions { get; } = new NumericOptions();
    }
    public class PiePointOptions : PointOptions { public PercentOptions PercentOptions { get; } = new PercentOptions(); }
    public class SeriesLabelBase : ChartElement
    {
        public Color TextColor { get; set; }
        public Font Font { get; set; }
        public string TextPattern { get; set; }
        public PointOptions PointOptions { get; set; } = new PointOptions();
        public DefaultBoolean LineVisibility { get; set; }
    }
    public class PointSeriesLabel : SeriesLabelBase { }
    public class BarSeriesLabel : SeriesLabelBase { }
    public class PieSeriesLabel : SeriesLabelBase { public PieSeriesLabel() { PointOptions = new PiePointOptions(); } }

    /// <summary>How a series is drawn; the type name is what the layout keeps.</summary>
    public class SeriesViewBase : ChartElement
    {
        public string TypeNameSerializable => GetType().Name;
        public Color Color { get; set; }
        internal virtual ViewType ViewType => ViewType.Bar;
    }
    public class BarSeriesView : SeriesViewBase { public double BarWidth { get; set; } = 0.6; }
    public class SideBySideBarSeriesView : BarSeriesView { }
    public class StackedBarSeriesView : BarSeriesView { internal override ViewType ViewType => ViewType.StackedBar; }
    public class FullStackedBarSeriesView : BarSeriesView { internal override ViewType ViewType => ViewType.FullStackedBar; }
    public class PieSeriesView : SeriesViewBase { internal override ViewType ViewType => ViewType.Pie; }
    public class DoughnutSeriesView : PieSeriesView { public int HoleRadiusPercent { get; set; } = 60; internal override ViewType ViewType => ViewType.Doughnut; }
    public class FunnelSeriesView : SeriesViewBase { internal override ViewType ViewType => ViewType.Funnel; }
    public class PointSeriesView : SeriesViewBase { internal override ViewType ViewType => ViewType.Point; }
    public class BubbleSeriesView : PointSeriesView { internal override ViewType ViewType => ViewType.Bubble; }
    public class LineSeriesView : PointSeriesView { public LineStyle LineStyle { get; } = new LineStyle(); internal override ViewType ViewType => ViewType.Line; }
    public class StepLineSeriesView : LineSeriesView { internal override ViewType ViewType => ViewType.StepLine; }
    public class SplineSeriesView : LineSeriesView { internal override ViewType ViewType => ViewType.Spline; }
    public class ScatterLineSeriesView : LineSeriesView { internal override ViewType ViewType => ViewType.ScatterLine; }
    public class AreaSeriesView : LineSeriesView { internal override ViewType ViewType => ViewType.Area; }
    public class SplineAreaSeriesView : AreaSeriesView { internal override ViewType ViewType => ViewType.SplineArea; }
    public class StackedAreaSeriesView : AreaSeriesView { internal override ViewType ViewType => ViewType.StackedArea; }
    public class StackedSplineAreaSeriesView : StackedAreaSeriesView { internal override ViewType ViewType => ViewType.StackedSplineArea; }
    public class FullStackedAreaSeriesView : AreaSeriesView { internal override ViewType ViewType => ViewType.FullStackedArea; }
    public class FullStackedSplineAreaSeriesView : FullStackedAreaSeriesView { internal override ViewType ViewType => ViewType.FullStackedSplineArea; }
    public class StockSeriesView : SeriesViewBase { internal override ViewType ViewType => ViewType.Stock; }
    public class CandleStickSeriesView : StockSeriesView { internal override ViewType ViewType => ViewType.CandleStick; }
    public class SideBySideRangeBarSeriesView : BarSeriesView { internal override ViewType ViewType => ViewType.SideBySideRangeBar; }
    public class OverlappedRangeBarSeriesView : BarSeriesView { internal override ViewType ViewType => ViewType.OverlappedRangeBar; }
    public class SideBySideGanttSeriesView : BarSeriesView { internal override ViewType ViewType => ViewType.SideBySideGantt; }
    public class OverlappedGanttSeriesView : BarSeriesView { internal override ViewType ViewType => ViewType.OverlappedGantt; }
    public class PolarPointSeriesView : PointSeriesView { internal override ViewType ViewType => ViewType.PolarPoint; }
    public class PolarLineSeriesView : LineSeriesView { internal override ViewType ViewType => ViewType.PolarLine; }
    public class PolarAreaSeriesView : AreaSeriesView { internal override ViewType ViewType => ViewType.PolarArea; }
    public class RadarPointSeriesView : PointSeriesView { internal override ViewType ViewType => ViewType.RadarPoint; }
    public class RadarLineSeriesView : LineSeriesView { internal override ViewType ViewType => ViewType.RadarLine; }
    public class RadarAreaSeriesView : AreaSeriesView { internal override ViewType ViewType => ViewType.RadarArea; }
    public class Bar3DSeriesView : BarSeriesView { internal override ViewType ViewType => ViewType.Bar3D; }
    public class ManhattanBarSeriesView : Bar3DSeriesView { internal override ViewType ViewType => ViewType.ManhattanBar; }
    public class SideBySideBar3DSeriesView : Bar3DSeriesView { internal override ViewType ViewType => ViewType.SideBySideBar3D; }
    public class StackedBar3DSeriesView : Bar3DSeriesView { internal override ViewType ViewType => ViewType.StackedBar3D; }
    public class FullStackedBar3DSeriesView : Bar3DSeriesView { internal override ViewType ViewType => ViewType.FullStackedBar3D; }
    public class Pie3DSeriesView : PieSeriesView { internal override ViewType ViewType => ViewType.Pie3D; }
    public class Doughnut3DSeriesView : Pie3DSeriesView { public int HoleRadiusPercent { get; set; } = 60; internal override ViewType ViewType => ViewType.Doughnut3D; }
    public class Funnel3DSeriesView : FunnelSeriesView { internal override ViewType ViewType => ViewType.Funnel3D; }
    public class Line3DSeriesView : LineSeriesView { public int LineThickness { get; set; } = 1; internal override ViewType ViewType => ViewType.Line3D; }
    public class StepLine3DSeriesView : Line3DSeriesView { internal override ViewType ViewType => ViewType.StepLine3D; }
    public class Spline3DSeriesView : Line3DSeriesView { internal override ViewType ViewType => ViewType.Spline3D; }
    public class Area3DSeriesView : AreaSeriesView { internal override ViewType ViewType => ViewType.Area3D; }
    public class StackedArea3DSeriesView : Area3DSeriesView { internal override ViewType ViewType => ViewType.StackedArea3D; }
    public class FullStackedArea3DSeriesView : Area3DSeriesView { internal override ViewType ViewType => ViewType.FullStackedArea3D; }
    public class SplineArea3DSeriesView : Area3DSeriesView { internal override ViewType ViewType => ViewType.SplineArea3D; }
    public class StackedSplineArea3DSeriesView : StackedArea3DSeriesView { internal override ViewType ViewType => ViewType.StackedSplineArea3D; }
    public class FullStackedSplineArea3DSeriesView : FullStackedArea3DSeriesView { internal override ViewType ViewType => ViewType.FullStackedSplineArea3D; }

    internal static class ViewFactory
    {
        public static SeriesViewBase Create(ViewType type)
        {
            // View types with no view class in this stub fall back to a side-by-side bar view,
            // unlike DevExpress, which creates the matching view. These include StackedLine,
            // FullStackedLine, SwiftPlot, StepArea, RangeArea, SideBySideStackedBar and
            // NestedDoughnut.
            string name = (type == ViewType.Bar ? "SideBySideBar" : type.ToString()) + "SeriesView";
            Type t = typeof(ViewFactory).Assembly.GetType("DevExpress.XtraCharts." + name);
            return t == null ? new SideBySideBarSeriesView() : (SeriesViewBase)Activator.CreateInstance(t);
        }
    }

    public class SeriesPoint : ChartElement
    {
        public SeriesPoint() { }
        public SeriesPoint(object argument, params double[] values) { Argument = Convert.ToString(argument); Values = values; }
        public string Argument { get; set; }
        public double[] Values { get; set; } = new double[0];
        public double Value => Values.Length > 0 ? Values[0] : 0;
    }
    public class SeriesPointCollection : List<SeriesPoint> { }
    public class ValueDataMemberCollection : List<string>
    {
        public void AddRange(string[] members) => base.AddRange(members);
    }

    /// <summary>A series' settings (shared by a series and the control's series template).</summary>
    public class SeriesBase : ChartElement
    {
        private SeriesViewBase view = new SideBySideBarSeriesView();
        public string ArgumentDataMember { get; set; }
        public ValueDataMemberCollection ValueDataMembers { get; } = new ValueDataMemberCollection();
        public string ValueDataMembersSerializable { get => string.Join(";", ValueDataMembers); set { ValueDataMembers.Clear(); ValueDataMembers.AddRange((value ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)); } }
        public string SeriesDataMember { get; set; }
        public ScaleType ArgumentScaleType { get; set; } = ScaleType.Auto;
        public ScaleType ValueScaleType { get; set; } = ScaleType.Numerical;
        public SeriesViewBase View { get => view; set => view = value ?? new SideBySideBarSeriesView(); }
        public SeriesLabelBase Label { get; set; } = new PointSeriesLabel();
        public DefaultBoolean LabelsVisibility { get; set; }
        public DefaultBoolean ShowInLegend { get; set; }
        /// <summary>Switches the view (pie-like views get pie labels, whose point options carry percents).</summary>
        public void ChangeView(ViewType type)
        {
            View = ViewFactory.Create(type);
            bool pie = View is PieSeriesView || View is FunnelSeriesView;
            if (pie && !(Label is PieSeriesLabel)) Label = new PieSeriesLabel();
            else if (!pie && Label is PieSeriesLabel) Label = new PointSeriesLabel();
        }
    }
    public class SeriesTemplate : SeriesBase { }

    public class Series : SeriesBase
    {
        public Series() { }
        public Series(string name, ViewType type) { Name = name; ChangeView(type); }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public object DataSource { get; set; }
        public override string ToString() => Name;
    }
    public class SeriesCollection : List<Series>
    {
        private readonly ChartControl owner;
        internal SeriesCollection(ChartControl owner) { this.owner = owner; }
        public new void Add(Series s) { base.Add(s); owner?.Invalidate(); }
        public new void Clear() { base.Clear(); owner?.Invalidate(); }
        public void AddRange(Series[] series) { base.AddRange(series); owner?.Invalidate(); }
    }

    public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);
    public class CustomDrawSeriesPointEventArgs : EventArgs
    {
        public CustomDrawSeriesPointEventArgs(Series series, SeriesPoint point) { Series = series; SeriesPoint = point; }
        public Series Series { get; }
        public SeriesPoint SeriesPoint { get; }
        public string LabelText { get; set; }
        public string LegendText { get; set; }
        public bool LegendTextVisible { get; set; } = true;
    }
    public delegate void CustomDrawAxisLabelEventHandler(object sender, CustomDrawAxisLabelEventArgs e);
    public class CustomDrawAxisLabelEventArgs : EventArgs
    {
        public CustomDrawAxisLabelEventArgs(AxisBase axis, string text) { Axis = axis; Text = text; }
        public AxisBase Axis { get; }
        public string Text { get; set; }
    }
    public delegate void HotTrackEventHandler(object sender, HotTrackEventArgs e);
    public class HotTrackEventArgs : EventArgs
    {
        /// <summary>
        /// The point argument is ignored and HitInfo is always null in this stub, unlike
        /// DevExpress, where the event arguments carry the hit information for the tracked object.
        /// </summary>
        public HotTrackEventArgs(object obj, object additional, Point point) { Object = obj; AdditionalObject = additional; HitInfo = null; }
        public object Object { get; }
        public object AdditionalObject { get; }
        public ChartHitInfo HitInfo { get; }
        public bool Cancel { get; set; }
    }

    public class ChartHitInfo
    {
        internal ChartHitInfo(Series series, SeriesPoint point) { Series = series; SeriesPoint = point; }
        public object Series { get; }
        public SeriesPoint SeriesPoint { get; }
        public bool InSeries => Series != null;
    }

    /// <summary>A chart: its series (own, or one per series member of its data source) drawn as bars.</summary>
    public class ChartControl : Panel, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
    {
        private static readonly object customDrawSeriesPoint = new object(), customDrawAxisLabel = new object(), objectSelected = new object(), objectHotTracked = new object();
        private object dataSource;
        private readonly SeriesCollection series;
        private readonly List<Tuple<Rectangle, Series, SeriesPoint>> hitAreas = new List<Tuple<Rectangle, Series, SeriesPoint>>();

        public ChartControl()
        {
            series = new SeriesCollection(this);
            DoubleBuffered = true;
            BackColor = Color.White;
            Diagram = new XYDiagram();
        }

        public SeriesCollection Series => series;
        public Series[] SeriesSerializable { get => series.ToArray(); set { series.Clear(); if (value != null) series.AddRange(value); } }
        public SeriesTemplate SeriesTemplate { get; } = new SeriesTemplate();
        public string SeriesDataMember { get; set; }
        public Diagram Diagram { get; set; }
        public Legend Legend { get; } = new Legend();
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
        public DefaultBoolean CrosshairEnabled { get; set; }
        public DefaultBoolean RuntimeHitTesting { get; set; }
        public object DataSource { get => dataSource; set { dataSource = value; Invalidate(); } }

        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint { add => Events.AddHandler(customDrawSeriesPoint, value); remove => Events.RemoveHandler(customDrawSeriesPoint, value); }
        /// <summary>
        /// This stub never raises CustomDrawAxisLabel, because it draws no axes; DevExpress raises
        /// it for each axis label it draws.
        /// </summary>
        public event CustomDrawAxisLabelEventHandler CustomDrawAxisLabel { add => Events.AddHandler(customDrawAxisLabel, value); remove => Events.RemoveHandler(customDrawAxisLabel, value); }
        public event HotTrackEventHandler ObjectSelected { add => Events.AddHandler(objectSelected, value); remove => Events.RemoveHandler(objectSelected, value); }
        /// <summary>
        /// This stub never raises ObjectHotTracked, because it has no hover handling; only
        /// ObjectSelected is raised, on a mouse click. DevExpress raises ObjectHotTracked as the
        /// mouse moves over chart elements.
        /// </summary>
        public event HotTrackEventHandler ObjectHotTracked { add => Events.AddHandler(objectHotTracked, value); remove => Events.RemoveHandler(objectHotTracked, value); }

        /// <summary>The series shown: the own ones, else one per distinct series member value of the data source rows.</summary>
        private List<Series> ShownSeries()
        {
            if (series.Count > 0) return series.Select(s => s.Points.Count > 0 ? s : Bind(s, Rows())).ToList();
            IList rows = Rows();
            if (rows.Count == 0 || string.IsNullOrEmpty(SeriesTemplate.ArgumentDataMember)) return new List<Series>();
            string member = SeriesDataMember ?? SeriesTemplate.SeriesDataMember;
            var groups = rows.Cast<object>().GroupBy(r => string.IsNullOrEmpty(member) ? string.Empty : Convert.ToString(Field(r, member)));
            return groups.Select(g =>
            {
                var s = new Series { Name = g.Key, ArgumentDataMember = SeriesTemplate.ArgumentDataMember, View = SeriesTemplate.View };
                s.ValueDataMembers.AddRange(SeriesTemplate.ValueDataMembers.ToArray());
                return Bind(s, g.ToList());
            }).ToList();
        }

        private Series Bind(Series s, IList rows)
        {
            if (string.IsNullOrEmpty(s.ArgumentDataMember) || s.ValueDataMembers.Count == 0) return s;
            var bound = new Series { Name = s.Name, View = s.View, Tag = s };
            foreach (object row in rows)
            {
                double[] values = s.ValueDataMembers.Select(m => { object v = Field(row, m); return v == null || v == DBNull.Value ? 0d : Convert.ToDouble(v); }).ToArray();
                bound.Points.Add(new SeriesPoint(Field(row, s.ArgumentDataMember), values) { Tag = row });
            }
            return bound;
        }

        private IList Rows()
        {
            object src = dataSource;
            if (src is DataTable dt) return dt.DefaultView;
            if (src is IListSource ls) return ls.GetList();
            return src as IList ?? new object[0];
        }
        private static object Field(object row, string member)
        {
            if (row is DataRowView drv) return drv.Row.Table.Columns.Contains(member) ? drv[member] : null;
            return TypeDescriptor.GetProperties(row)[member]?.GetValue(row);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            hitAreas.Clear();
            List<Series> shown = ShownSeries().Where(s => s.Visible && s.Points.Count > 0).ToList();
            if (shown.Count == 0) return;
            Rectangle area = Rectangle.Inflate(ClientRectangle, -20, -20);
            double max = Math.Max(1e-9, shown.SelectMany(s => s.Points).Max(p => Math.Abs(p.Value)));
            int count = shown.Max(s => s.Points.Count);
            float slot = area.Width / (float)Math.Max(1, count), bar = slot / (shown.Count + 1);
            Color[] palette = { Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Teal };
            for (int si = 0; si < shown.Count; si++)
                for (int pi = 0; pi < shown[si].Points.Count; pi++)
                {
                    SeriesPoint p = shown[si].Points[pi];
                    // Handlers run before each bar is drawn, but any LabelText, LegendText or
                    // LegendTextVisible they set is ignored, since this stub draws no labels or
                    // legend. DevExpress applies these values when drawing.
                    var args = new CustomDrawSeriesPointEventArgs(shown[si], p);
                    (Events[customDrawSeriesPoint] as CustomDrawSeriesPointEventHandler)?.Invoke(this, args);
                    int h = (int)(area.Height * Math.Abs(p.Value) / max);
                    var r = new Rectangle((int)(area.Left + pi * slot + si * bar), area.Bottom - h, Math.Max(1, (int)bar - 1), h);
                    using (var b = new SolidBrush(shown[si].View.Color.IsEmpty ? palette[si % palette.Length] : shown[si].View.Color)) e.Graphics.FillRectangle(b, r);
                    hitAreas.Add(Tuple.Create(r, shown[si].Tag as Series ?? shown[si], p));
                }
        }

        public ChartHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
        public ChartHitInfo CalcHitInfo(Point pt)
        {
            var hit = hitAreas.FirstOrDefault(a => a.Item1.Contains(pt));
            return new ChartHitInfo(hit?.Item2, hit?.Item3);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ChartHitInfo hi = CalcHitInfo(e.Location);
            (Events[objectSelected] as HotTrackEventHandler)?.Invoke(this, new HotTrackEventArgs(hi.Series, hi.SeriesPoint, e.Location));
        }

        #region save, load, export
        /// <summary>
        /// Only SeriesDataMember and each own series' name, view type and data members are written.
        /// Titles, diagram, axes, legend, the series template and the series' points are not saved,
        /// unlike DevExpress, which saves the whole chart layout.
        /// </summary>
        public void SaveToStream(Stream stream)
        {
            var w = new StreamWriter(stream);
            w.WriteLine("<Chart SeriesDataMember=\"" + SeriesDataMember + "\">");
            foreach (Series s in series) w.WriteLine("<SeriesSerializable Name=\"" + s.Name + "\" View=\"" + s.View.TypeNameSerializable + "\" Argument=\"" + s.ArgumentDataMember + "\" Values=\"" + s.ValueDataMembersSerializable + "\"/>");
            w.WriteLine("</Chart>");
            w.Flush();
        }
        public void LoadFromStream(Stream stream)
        {
            var doc = new System.Xml.XmlDocument();
            doc.Load(stream);
            series.Clear();
            SeriesDataMember = doc.DocumentElement?.GetAttribute("SeriesDataMember");
            foreach (System.Xml.XmlElement el in doc.GetElementsByTagName("SeriesSerializable"))
            {
                var s = new Series { Name = el.GetAttribute("Name"), ArgumentDataMember = el.GetAttribute("Argument"), ValueDataMembersSerializable = el.GetAttribute("Values") };
                Type t = typeof(ChartControl).Assembly.GetType("DevExpress.XtraCharts." + el.GetAttribute("View"));
                if (t != null) s.View = (SeriesViewBase)Activator.CreateInstance(t);
                series.Add(s);
            }
        }
        public void SaveToFile(string path) { using (var f = File.Create(path)) SaveToStream(f); }
        public void LoadFromFile(string path) { using (var f = File.OpenRead(path)) LoadFromStream(f); }

        /// <summary>The chart as an image (what the control draws).</summary>
        public void ExportToImage(Stream stream, System.Drawing.Imaging.ImageFormat format)
        {
            using (var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
                bmp.Save(stream, format);
            }
        }
        public void ExportToImage(string path, System.Drawing.Imaging.ImageFormat format) { using (var f = File.Create(path)) ExportToImage(f, format); }
        /// <summary>Printed as a picture of the chart in the detail area.</summary>
        void DevExpress.XtraPrinting.IBasePrintable.CreateArea(string areaName, DevExpress.XtraPrinting.IBrickGraphics graph)
        {
            if (areaName != "Detail" || !(graph is DevExpress.XtraPrinting.BrickGraphics g)) return;
            var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            float w = g.ClientPageSize.Width > 0 ? Math.Min(g.ClientPageSize.Width, bmp.Width) : bmp.Width;
            g.DrawImage(bmp, new RectangleF(0, 0, w, bmp.Height * w / bmp.Width));
        }
        public void ExportToImage(Stream stream, DevExpress.Drawing.DXImageFormat format) => ExportToImage(stream, ToImageFormat(format));
        public void ExportToImage(string path, DevExpress.Drawing.DXImageFormat format) => ExportToImage(path, ToImageFormat(format));
        private static System.Drawing.Imaging.ImageFormat ToImageFormat(DevExpress.Drawing.DXImageFormat format)
        {
            switch (format)
            {
                case DevExpress.Drawing.DXImageFormat.Bmp: case DevExpress.Drawing.DXImageFormat.MemoryBmp: return System.Drawing.Imaging.ImageFormat.Bmp;
                case DevExpress.Drawing.DXImageFormat.Emf: return System.Drawing.Imaging.ImageFormat.Emf;
                case DevExpress.Drawing.DXImageFormat.Wmf: return System.Drawing.Imaging.ImageFormat.Wmf;
                case DevExpress.Drawing.DXImageFormat.Gif: return System.Drawing.Imaging.ImageFormat.Gif;
                case DevExpress.Drawing.DXImageFormat.Jpeg: return System.Drawing.Imaging.ImageFormat.Jpeg;
                case DevExpress.Drawing.DXImageFormat.Tiff: return System.Drawing.Imaging.ImageFormat.Tiff;
                case DevExpress.Drawing.DXImageFormat.Icon: return System.Drawing.Imaging.ImageFormat.Icon;
                case DevExpress.Drawing.DXImageFormat.Exif: return System.Drawing.Imaging.ImageFormat.Exif;
                default: return System.Drawing.Imaging.ImageFormat.Png;
            }
        }
        /// <summary>Writes the series' points as a table of arguments and values (tab separated).</summary>
        public void ExportToXls(string path) => File.WriteAllLines(path, ShownSeries().SelectMany(s => s.Points.Select(p => s.Name + "\t" + p.Argument + "\t" + string.Join("\t", p.Values))));
        /// <summary>
        /// Writes tab-separated text lines, not an Excel workbook as DevExpress does. The path
        /// overload above does the same.
        /// </summary>
        public void ExportToXls(Stream stream) { var w = new StreamWriter(stream); foreach (var s in ShownSeries()) foreach (var p in s.Points) w.WriteLine(s.Name + "\t" + p.Argument + "\t" + string.Join("\t", p.Values)); w.Flush(); }
        /// <summary>
        /// Writes a plain HTML page with one table per series, not the MHT web archive of the
        /// rendered chart that DevExpress produces.
        /// </summary>
        public void ExportToMht(string path) => File.WriteAllText(path, "<html><body>" + string.Join("", ShownSeries().Select(s => "<h3>" + System.Net.WebUtility.HtmlEncode(s.Name) + "</h3><table>" + string.Join("", s.Points.Select(p => "<tr><td>" + System.Net.WebUtility.HtmlEncode(p.Argument) + "</td><td>" + string.Join("</td><td>", p.Values) + "</td></tr>")) + "</table>")) + "</body></html>");
        /// <summary>
        /// The file receives a PNG image of the control, not a PDF document as DevExpress writes.
        /// </summary>
        public void ExportToPdf(string path) { using (var f = File.Create(path)) ExportToImage(f, System.Drawing.Imaging.ImageFormat.Png); }
        /// <summary>The same exports with export options (the options are not applied).</summary>
        public void ExportToPdf(string path, object options) => ExportToPdf(path);
        public void ExportToXls(string path, object options) => ExportToXls(path);
        public void ExportToMht(string path, object options) => ExportToMht(path);
        /// <summary>
        /// Both print methods have empty bodies in this stub, so no preview window opens and
        /// nothing is printed, unlike DevExpress.
        /// </summary>
        public void ShowPrintPreview() { }
        public void Print() { }
        #endregion

        public void RefreshData() => Invalidate();
        public void BeginInit() { }
        public void EndInit() => Invalidate();
    }
}

namespace DevExpress.XtraCharts.Designer
{
    /// <summary>The chart designer dialog (shows the chart's series; OK closes it).</summary>
    public class ChartDesigner
    {
        public ChartDesigner(object chart) { Chart = chart as ChartControl; }
        public ChartControl Chart { get; }
        public string Caption { get; set; }
        public DialogResult ShowDialog() => ShowDialog(false);
        /// <summary>
        /// The look-and-feel argument is ignored; the dialog opens as ShowDialog(false) does.
        /// </summary>
        public DialogResult ShowDialog(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) => ShowDialog(false);
        public DialogResult ShowDialog(bool topMost)
        {
            using (var f = new Form { Text = Caption ?? "Chart Designer", TopMost = topMost, StartPosition = FormStartPosition.CenterParent, Size = new Size(400, 300) })
            {
                var list = new ListBox { Dock = DockStyle.Fill };
                if (Chart != null) foreach (Series s in Chart.Series) list.Items.Add(s.Name + " (" + s.View.TypeNameSerializable + ")");
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                f.Controls.Add(list); f.Controls.Add(ok); f.AcceptButton = ok;
                return f.ShowDialog();
            }
        }
    }
}

namespace DevExpress.Charts.Native
{
    /// <summary>Label patterns of the point view kinds.</summary>
    public static class PointOptionsHelper
    {
        public static string ConvertToPattern(DevExpress.XtraCharts.PointViewKind kind)
        {
            switch (kind)
            {
                case DevExpress.XtraCharts.PointViewKind.Argument: return "{A}";
                case DevExpress.XtraCharts.PointViewKind.Values: return "{V}";
                case DevExpress.XtraCharts.PointViewKind.ArgumentAndValues: return "{A}: {V}";
                case DevExpress.XtraCharts.PointViewKind.SeriesName: return "{S}";
                case DevExpress.XtraCharts.PointViewKind.Percents: return "{VP:P}";
                case DevExpress.XtraCharts.PointViewKind.TwoValuesWithPercents: return "{V} ({VP:P})";
                default: return "{V}";
            }
        }
    }
}
