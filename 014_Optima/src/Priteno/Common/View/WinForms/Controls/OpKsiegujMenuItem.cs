/*
 * Context-menu item that posts the current row of a list control through an OpKsiegujButton.
 * Before the list's popup menu opens, the item is enabled only when posting is allowed for the
 * accounting kind and the row's link column for that kind is still empty. A click re-checks the
 * link columns, calls Ksieguj and refreshes the list. Prefix, List and KsiegujButton must be set,
 * either through the three-argument constructor or as properties.
 */
using System.ComponentModel;
using Optima.Common.View.WinForms.Common;
using DevExpress.Utils.Menu;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using IListControl = Optima.Common.View.WinForms.Controls.IListControl;
using OpKsiegujButton = Optima.Common.View.WinForms.Controls.OpKsiegujButton;
using PritenoContext = Optima.Common.Logic.OptimaContext;
namespace Priteno.Common.View.WinForms.Controls
{
  public class OpKsiegujMenuItem : DXMenuItem
  {
    /// <summary>
    /// True keeps the item disabled for every row; computed once in Initialize from licences and
    /// the accounting kind.
    /// </summary>
    bool _dockowniki;

    public OpKsiegujMenuItem()
    {
      _dockowniki = false;
      _list = null;
      _ksiegujButton = null;
      Initialize();
    }

    public OpKsiegujMenuItem(OpKsiegujButton ButtonKsieguj, IListControl ListControl, string TableColumnPrefix)
    {
      _dockowniki = false;
      _list = null;
      _ksiegujButton = null;
      Initialize();
      KsiegujButton = ButtonKsieguj;
      List = ListControl;
      Prefix = TableColumnPrefix;
    }

    protected void Initialize()
    {
      Click += OpKsiegujMenuItem_Click;
      this.Caption = Optima.Common.View.ViewResources.CommonViewResources.ksiegujW;
      // Example: RodzajKsi 3 with a Magazynier licence and no only-analysis licence gives false,
      // so rows are checked; RodzajKsi 1 without a Dockownik licence falls to the else branch and
      // gives true.
      if (!Priteno.Common.Logic.PritenoContext.Instance.LicenseManager.OnlyAnalysisLicense &&
          (Priteno.Common.Logic.PritenoContext.Instance.Ksiegowosc.RodzajKsi == 3 ||
           Priteno.Common.Logic.PritenoContext.Instance.LicenseManager.HasLicense(Optima.Common.Licensing.License.Dockownik)))
        _dockowniki = Priteno.Common.Logic.PritenoContext.Instance.Ksiegowosc.RodzajKsi == 3 && !Priteno.Common.Logic.PritenoContext.Instance.LicenseManager.HasAnyOfLicense(new []{Optima.Common.Licensing.License.Magazynier, Optima.Common.Licensing.License.MagazyniekCap});
      else
        _dockowniki = true;
    }

    #region Buil-time properties



    private string _prefix;
    /// <summary>
    /// Prefix tabeli (bez '_') - np. VaN
    /// </summary>
    [Category("Data"), Browsable(true), Description("Prefix tabeli (bez '_') - np. VaN")]
    public string Prefix
    {
      get { return _prefix; }
      set { _prefix = value; }
    }

    IListControl _list;
    /// <summary>
    /// Lista na której jest wywoływane księgowanie
    /// </summary>
    [Category("Data"), Description("Lista na której jest wywoływane księgowanie")]
    [Browsable(true)]
    public IListControl List
    {
      get { return _list; }
      set
      {
        // Moves the BeforePopupMenu subscription from the previous list to the new one, so only
        // the current list drives the item.
        if (_list != null) _list.BeforePopupMenu -= List_BeforePopupMenu;
        _list = value;
        _list.BeforePopupMenu += List_BeforePopupMenu;
      }
    }



    OpKsiegujButton _ksiegujButton;
    /// <summary>
    /// Przycisk kontrolka księgowania - ta z książeczką.
    /// </summary>
    [Category("Data"), Description("Przycisk kontrolka księgowania - ta z książeczką."), Browsable(true)]
    public OpKsiegujButton KsiegujButton
    {
      get { return _ksiegujButton; }
      set { _ksiegujButton = value; }
    }

    

    #endregion

    void List_BeforePopupMenu(object sender, Optima.Common.View.WinForms.Controls.Infrastructure.MenuEventArgs e)
    {
      // Disabled by default; it stays so with no current row or when _dockowniki is set.
      this.Enabled = false;
      if (List.CurrentItem != null && !_dockowniki)
      {
        string ksiegCol = "";
        System.Data.DataRow row = (System.Data.DataRow) List.CurrentItem;
        switch (Priteno.Common.Logic.PritenoContext.Instance.Ksiegowosc.RodzajKsi)
        {
          case 1:
            ksiegCol = "RycID";
            break;
          case 2:
            ksiegCol = "KPRID";
            break;
          case 3:
            ksiegCol = "DekID";
            break;
        }
        // For example, Prefix "VaN" with RodzajKsi 2 gives "VaN_KPRID"; any other kind leaves just
        // "VaN_".
        ksiegCol = Prefix + "_" + ksiegCol;
        // Enabled only when the column exists and holds DBNull, so the row has no posting link
        // yet; a missing column yields null from the indexer.
        this.Enabled = row.Table.Columns[ksiegCol] != null && row[ksiegCol] == System.DBNull.Value;
      }
    }

    #region Event handlers

    private void OpKsiegujMenuItem_Click(object sender, System.EventArgs e)
    {
      System.Data.DataRow row= List.CurrentItem as System.Data.DataRow;
      if (row != null)
      {
        int dekId = 0;
        int kprId = 0;
        int rycId = 0;
        int id = 0;
        // The three columns are read in this order and each present one overwrites id, so the last
        // present of DekID, KPRID and RycID decides; DBNull counts as 0.
        if (row.Table.Columns[Prefix + "_DekID"] != null)
        {
          int value = row[Prefix + "_DekID"] == System.DBNull.Value ? 0 : System.Convert.ToInt32(row[Prefix + "_DekID"]);
          dekId = value;
          id = value;
        }

        if (row.Table.Columns[Prefix + "_KPRID"] != null)
        {
          int value= row[Prefix + "_KPRID"] == System.DBNull.Value ? 0 : System.Convert.ToInt32(row[Prefix + "_KPRID"]);
          kprId = value;
          id = value;
        }

        if (row.Table.Columns[Prefix + "_RycID"] != null)
        {
          int value= row[Prefix + "_RycID"] == System.DBNull.Value ? 0 : System.Convert.ToInt32(row[Prefix + "_RycID"]);
          rycId = value;
          id = value;
        }
        // Posting and refreshing happen only when that deciding id is 0 or when none of the
        // columns exists.
        if (id == 0)
        {
          if (_ksiegujButton != null) _ksiegujButton.Ksieguj();
        List.RefreshData(true);
      }
      }
    }
    #endregion
  }
}
