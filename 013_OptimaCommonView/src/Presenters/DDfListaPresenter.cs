/*
 * List presenter for document definitions that switches between two sources depending on the
 * definition type. SetDocumentDefinitionType swaps the column names, the deleting strategy's
 * collection and the data provider together, so filtering, deletion and loading all use the same
 * source. CustomFilter limits rows to the view's current class and, unless inactive items are
 * shown, to active ones. Edit views opened for adding or editing receive the current definition
 * type and class.
 */
using System.ComponentModel;
using Optima.Common.DataAccess;
using Optima.Common.DataAccess.Common;
using Optima.Common.View.Presenters.Strategies;

namespace Optima.Common.View.Presenters
{
  using Enums;
  public class DDfListaPresenter : ProviderListPresenter<IDDfListaView>
  {
    /// <summary>
    /// These defaults match the Firm branch of SetDocumentDefinitionType, so the constructor needs
    /// no extra setup.
    /// </summary>
    private DocumentDefinitionType m__documentDefinitionType = DocumentDefinitionType.Firm;

    [Localizable(false)]
    private string m__klasaColumnName = "DDfV_Klasa";

    [Localizable(false)]
    private string m__nieaktywnaColumnName = "DDfV_Nieaktywna";

    public DDfListaPresenter(IDDfListaView view)
      : base(view)
    {
      RowDeletingStrategy = CreateComDeletingStrategy("CDN.DefinicjeDokumentow", "DDf_DDfID");
    }

    public void SetDocumentDefinitionType(DocumentDefinitionType documentDefinitionType)
    {
      // Nothing is rebuilt when the type is unchanged.
      if (m__documentDefinitionType != documentDefinitionType)
      {
        m__documentDefinitionType = documentDefinitionType;
        string collectionId;
        if (documentDefinitionType == DocumentDefinitionType.Firm)
        {
          m__klasaColumnName = "DDfV_Klasa";
          collectionId = "CDN.DefinicjeDokumentow";
          m__nieaktywnaColumnName = "DDfV_Nieaktywna";
        }
        else
        {
          m__klasaColumnName = "DDf_Klasa";
          collectionId = "CDN.DefinicjeDokumentowCfg";
          m__nieaktywnaColumnName = "DDf_Nieaktywna";
        }
        RowDeletingStrategy = CreateComDeletingStrategy(collectionId, "DDf_DDfID");
        DataProvider = CreateDataProvider();
      }
    }

    protected override string CustomFilter
    {
      get
      {
        // The inactive-flag condition is appended only when the view does not show inactive items,
        // so the class filter always applies but the inactive one is conditional.
        return DataProvider.ReplaceFieldNamesWithExpressions(DataContext.Where.Condition(base.CustomFilter).And.Equals(m__klasaColumnName, (int)View.CurrentOptimaType).And.Equals(m__nieaktywnaColumnName, 0, Optima.Common.DataAccess.Querying.AppendIf.IsFalse, View.ShowInactiveItems).ToString());
      }
    }

    /// <summary>
    /// The provider is chosen by the current type, so it must agree with the column names set
    /// alongside it.
    /// </summary>
    protected override IListDataProvider CreateDataProvider()
    {
      if (m__documentDefinitionType == DocumentDefinitionType.Firm)
        return new DDfListaDataProvider(DataContext);

      return new DDfListaConfigDataProvider(DataContext);
    }

    protected override void OnItemAdding(ListEventArgs.ProviderListItemAddingEventArgs e)
    {
      base.OnItemAdding(e);

      var view = (IDDfEdycjaView)e.EditView;
      view.DocumentDefinitionType = m__documentDefinitionType;
      view.KlasaDokumentu = View.CurrentOptimaType;
    }

    protected override void OnItemEditing(ListEventArgs.ProviderListItemEditingEventArgs e)
    {
      base.OnItemEditing(e);

      var view = (IDDfEdycjaView)e.EditView;
      view.DocumentDefinitionType = m__documentDefinitionType;
      view.KlasaDokumentu = View.CurrentOptimaType;
      // The definition the view marks as selected opens read-only; with no selection, editing
      // stays enabled.
      if (View.SelectedDefinitionKey != null && Equals(View.SelectedDefinitionKey, view.ItemKey))
        view.ForceDisableEditing = true;
    }
  }
}
