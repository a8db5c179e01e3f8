/*
 * Holds chart display settings and a presenter for the condition that attaches an analysis.
 * UstawieniaGraficzne is a plain bag of public fields, mostly strings, and its constructor presets
 * some of them. WarunekPodlaczeniaAnalizyPresenter works in a set order. Init must be called first
 * to store the connection object and the repository. ZaladujWarunek then loads the connection's
 * data, and ZapiszWarunek hands the connection and the view's current condition to the repository.
 * Calling either of the last two before Init dereferences null fields and throws
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows.Forms;
using Dalnerix.SSO.Client;
using Optima.Common.Logic;
using Optima.Common.Logic.Analizy;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Properties;

namespace Optima.Common.View.Presenters
{
  /// <summary>
  /// The ComponentModel attribute marks the type as not localizable for design-time tools, so its
  /// string values are not meant to be extracted as resources.
  /// </summary>
  [Localizable(false)]
  public class UstawieniaGraficzne
  {
    #region AutoRefresh, AutoScale, AutoShade, AutoXLabels, AxisStyle, BackFillColor, BackLineColor, BaseFillColor, BaseLineColor, ColorDataLabels, ColWidths, DataFont

    /// <summary>
    /// AutoRefresh is the only Boolean field; every other setting is kept as text, including the
    /// numeric values preset by the constructor.
    /// </summary>
    public Boolean AutoRefresh;
    public String AutoScale;
    public String AutoShade;
    public String AutoXLabels;
    public String AxisStyle;
    public String BackFillColor;
    public String BackLineColor;
    public String BaseFillColor;
    public String BaseLineColor;
    public String ColorDataLabels;
    public String ColWidths;
    public String DataFont;
    #endregion

    #region DataFontColor, DataFontHeight, DataFontStyle, DataStyle, Depth, DisplayOnX, Fill, Float, GridLineWidth, HeaderFont

    public String DataFontColor;
    public String DataFontHeight;
    public String DataFontStyle;
    public String DataStyle;
    public String Depth;
    public String DisplayOnX;
    public String Fill;
    public String Float;
    public String GridLineWidth;
    public String HeaderFont;
    #endregion

    #region HeaderFontColor, HeaderFontHeight, HeaderFontStyle, HeaderName, HGridColor, HGridLineWidth, HGridStyle, HGridTicks, HideCols

    public String HeaderFontColor;
    public String HeaderFontHeight;
    public String HeaderFontStyle;
    public String HeaderName;
    public String HGridColor;
    public String HGridLineWidth;
    public String HGridStyle;
    public String HGridTicks;
    public String HideCols;
    #endregion

    #region InnerRadius, LegendFont, LegendFontColor, LegendFontHeight, LegendFontStyle, LegendPosition, LineWidth, NoHeadOnCols, PunktIDCol, PointWidth, SeperateYAxis

    public String InnerRadius;
    public String LegendFont;
    public String LegendFontColor;
    public String LegendFontHeight;
    public String LegendFontStyle;
    public String LegendPosition;
    public String LineWidth;
    public String NoHeadOnCols;
    public String PunktIDCol;
    public String PointWidth;
    public String SeperateYAxis;
    #endregion

    #region Series, ShortDataLabels, ShortDataLabelsUnit, ShortYAxisLabels, ShortYAxisLabelsUnit, ShowDataLabelEvery, ShowDataLabels, ShowDataLabelsPercent

    public String Series;
    public String ShortDataLabels;
    public String ShortDataLabelsUnit;
    public String ShortYAxisLabels;
    public String ShortYAxisLabelsUnit;
    public String ShowDataLabelEvery;
    public String ShowDataLabels;
    public String ShowDataLabelsPercent;
    #endregion

    #region ShowXLabels, ShowXLabelsEvery, ShowYLabels, SideFillColor, SideLineColor, SkipFirstExec, SuppressBusyWindows, Type, VGridColor, VGridLineWidth, VGridStyle, VGridTicks

    public String ShowXLabels;
    public String ShowXLabelsEvery;
    public String ShowYLabels;
    public String SideFillColor;
    public String SideLineColor;
    public String SkipFirstExec;
    public String SuppressBusyWindows;
    public String Type;
    public String VGridColor;
    public String VGridLineWidth;
    public String VGridStyle;
    public String VGridTicks;
    #endregion

    #region XAxisName, XFont, XFontColor, XFontHeight, XFontStyle, XNameFont, XNameFontColor, XNameFontHeight, XNameFontStyle, YAxisMax, YAxisMin, YAxisName, YFont, YFontColor, YFontHeight

    public String XAxisName;
    public String XFont;
    public String XFontColor;
    public String XFontHeight;
    public String XFontStyle;
    public String XNameFont;
    public String XNameFontColor;
    public String XNameFontHeight;
    public String XNameFontStyle;
    public String YAxisMax;
    public String YAxisMin;
    public String YAxisName;
    public String YFont;
    public String YFontColor;
    public String YFontHeight;
    #endregion

    #region YFontStyle, YNameFont, YNameFontColor, YNameFontHeight, YNameFontStyle, Zcluster

    public String YFontStyle;
    public String YNameFont;
    public String YNameFontColor;
    public String YNameFontHeight;
    public String YNameFontStyle;
    public String Zcluster;
    #endregion

    #region SeriesXYZ, XProp, ArgCol, HideColsOnFirstShow, OnlyAxisColumnsInGridView

    public String SeriesXYZ;
    public String XProp;
    public String ArgCol;
    public String HideColsOnFirstShow;
    public String OnlyAxisColumnsInGridView;
    #endregion

    /// <summary>
    /// The constructor assigns only part of the fields. Every string field it leaves out stays
    /// null, and AutoRefresh stays false, so readers must handle null for settings such as Type,
    /// Series or YAxisMax.
    /// </summary>
    public UstawieniaGraficzne()
    {
      // leave default values for attributes below
      AutoShade = "1";
      AxisStyle = "1";
      BackFillColor = "12632256";
      BackLineColor = "0";
      BaseFillColor = "12632256";
      BaseLineColor = "0";
      ColorDataLabels = "0";
      DataFontStyle = "0";
      DataStyle = "1";
      Float = "0";
      GridLineWidth = "1";
      HeaderFontStyle = "0";
      HGridStyle = "0";
      HGridTicks = "4";
      LegendFontStyle = "0";
      NoHeadOnCols = "";
      PointWidth = "0";
      SeperateYAxis = "0";
      ShortDataLabels = "0";
      ShortDataLabelsUnit = "0";
      ShortYAxisLabels = "0";
      ShortYAxisLabelsUnit = "0";
      ShowDataLabelEvery = "1";
      SideFillColor = "12632256";
      SideLineColor = "0";
      SuppressBusyWindows = "1";
      VGridStyle = "0";
      VGridTicks = "5";
      XFontStyle = "0";
      XNameFontStyle = "0";
      YFontStyle = "0";
      YNameFontStyle = "0";
    }
  }

  
  /// <summary>
  /// Edits the condition attached to a PodlaczenieAnalizy and writes it back through
  /// IRepozytoriumAnaliz.
  /// </summary>
  public class WarunekPodlaczeniaAnalizyPresenter : BasicEditPresenter<IWarunekPodlaczeniaAnalizyView>
  {

    #region Private fields

    private PodlaczenieAnalizy ob_pa;
    private IRepozytoriumAnaliz ob_ra;
    private IDictionary<string, DynamicVariable> ob_pd;
    private int ob_procID;
    private int ob_kontID;
    private int ob_nadAnlID;

    #endregion

    #region Properties

    /// <summary>
    /// Reports to the base presenter that analysis preview mode is not available in this editor.
    /// </summary>
    protected override Boolean AnalysisPreviewModeSupported
    {
      get { return false; }
    }

    #endregion

    #region Constructors

    public WarunekPodlaczeniaAnalizyPresenter(IWarunekPodlaczeniaAnalizyView view) : base(view)
    {
    }

    /// <summary>
    /// Only copies the arguments into fields. Of these, ZaladujWarunek and ZapiszWarunek read only
    /// ob_pa and ob_ra.
    /// </summary>
    public void Init(PodlaczenieAnalizy pa, IDictionary<string, DynamicVariable> zmienneDynamiczne, int procID, int kontID, int nadAnlID, IRepozytoriumAnaliz ra)
    {
      this.ob_pa = pa;
      this.ob_pd = zmienneDynamiczne;
      this.ob_procID = procID;
      this.ob_kontID = kontID;
      this.ob_nadAnlID = nadAnlID;
      this.ob_ra = ra;
    }
    #endregion

    /// <summary>
    /// Asks the stored connection object to load its data, passing false to LadujDane. Init must
    /// already have set ob_pa.
    /// </summary>
    public void ZaladujWarunek()
    {
      this.ob_pa.LadujDane(false);
    }

    /// <summary>
    /// Reads View.Warunek at the moment of saving, so whatever the view shows then is what the
    /// repository receives together with the connection object.
    /// </summary>
    public void ZapiszWarunek()
    {
      this.ob_ra.UstawWarunekPodlaczeniaAnalizy(this.ob_pa, this.View.Warunek);
    }
  }
}
