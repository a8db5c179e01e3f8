/*
 * Holds the settings of a lookup as a plain mutable bag: each property reads and writes its
 * backing field with no checks or events. The three constructors fill larger and larger subsets.
 * Anything a constructor leaves out keeps its field default until a setter changes it.
 */
using System.ComponentModel;
using Optima.Common.DataAccess;

namespace Optima.Common.View.Lookups
{
   public class LookupOption
   {
      /// <summary>
      /// String settings start empty rather than null, but the full constructor and the setters
      /// store null if given it.
      /// </summary>
      private string _Name = string.Empty;

      private string _Caption = string.Empty;

      /// <summary>
      /// Stays null under the parameterless and first constructors unless DataProvider is set.
      /// </summary>
      private IListDataProvider listDataProvider;

      private string _CollectionClass = string.Empty;

      private string _KeyField = string.Empty;

      private string _DisplayField = string.Empty;

      private string _DisplayField2 = string.Empty;

      private string _DisplayField3 = string.Empty;

      /// <summary>
      /// Default key and display property names; Localizable(false) marks them as text not to
      /// translate.
      /// </summary>
      [Localizable(false)]
      private string _KeyProperty = "ID";

      [Localizable(false)]
      private string _DisplayProperty = "Kod";

      private string _DescriptionProperty = string.Empty;

      private string _DescriptionProperty2 = string.Empty;

      private string _InactiveField = string.Empty;

      private string _InactiveProperty = string.Empty;

      /// <summary>
      /// A boxed int 1 by default; its type is object, so a value of any type can be stored.
      /// </summary>
      private object _InactiveValue = 1;

      /// <summary>
      /// The two view ids and the procedure id keep their types' defaults until assigned; no
      /// constructor sets PreviewViewId.
      /// </summary>
      private ViewId _ListViewId;

      private ProcedureId _ProcedureId;

      private ViewId _PreviewViewId;

      /// <summary>
      /// Defaults to 1; only the full constructor or the setter changes it.
      /// </summary>
      private int _ListId = 1;

      private string _FilterExpression = string.Empty;

      private string _DropDownFilteringExpression = string.Empty;

      private bool _UseDifferentFilteringExpressionForDropDown;

      /// <summary>
      /// True unless the full constructor or the setter says otherwise.
      /// </summary>
      private bool _RequirePerformLookup = true;

      /// <summary>
      /// This and every field below are set only through their properties; no constructor touches
      /// them.
      /// </summary>
      private bool _ServerMode;

      private string _ButtonToolTip = string.Empty;

      private string _ButtonStatusMessage = string.Empty;

      private string _ValueToolTip = string.Empty;

      private string _ValueStatusMessage = string.Empty;

      /// <summary>
      /// Defaults to -1.
      /// </summary>
      private int _NullKey = -1;

      private bool _CheckAllowValueChangeByObjectDisplayText;

      private bool _AllowAmbiguousInactiveDisplayValues;

      public LookupOption()
      {
      }

      /// <summary>
      /// Sets name, caption, collection class, key and display fields and the list view and
      /// procedure ids. KeyProperty stays "ID", DisplayProperty "Kod", ListId 1, and there is no
      /// data provider.
      /// </summary>
      public LookupOption(string name, string caption, string collectionClass, string keyField, string displayField, ViewId listViewId, ProcedureId procedureId)
      {
         _Name = name;
         _Caption = caption;
         _CollectionClass = collectionClass;
         _KeyField = keyField;
         _DisplayField = displayField;
         _ListViewId = listViewId;
         _ProcedureId = procedureId;
      }

      /// <summary>
      /// Like the shorter constructor, but it also replaces the "Kod" display property and stores a
      /// data provider, which is the last argument here. KeyProperty stays "ID".
      /// </summary>
      public LookupOption(string name, string caption, string collectionClass, string keyField, string displayField, string displayProperty, ViewId listViewId, ProcedureId procedureId, IListDataProvider dataProvider)
      {
         _Name = name;
         _Caption = caption;
         _CollectionClass = collectionClass;
         _KeyField = keyField;
         _DisplayField = displayField;
         _DisplayProperty = displayProperty;
         _ListViewId = listViewId;
         _ProcedureId = procedureId;
         listDataProvider = dataProvider;
      }

      /// <summary>
      /// Sets every field except PreviewViewId, ServerMode, the Inactive settings, the tooltip and
      /// status texts, NullKey and the last two flags. Here the data provider is the third
      /// argument, unlike the other constructor.
      /// </summary>
      public LookupOption(string name, string caption, IListDataProvider dataProvider, string collectionClass, string keyField, string displayField, string displayField2, string displayField3, string keyProperty, string displayProperty, string descriptionProperty, string descriptionProperty2, ViewId listViewId, ProcedureId procedureId, int listId, string filterExpression, string dropDownFilteringExpression, bool useDifferentFilteringExpressionForDropDown, bool requirePerformLookup)
      {
         _Name = name;
         _Caption = caption;
         listDataProvider = dataProvider;
         _CollectionClass = collectionClass;
         _KeyField = keyField;
         _DisplayField = displayField;
         _DisplayField2 = displayField2;
         _DisplayField3 = displayField3;
         _KeyProperty = keyProperty;
         _DisplayProperty = displayProperty;
         _DescriptionProperty = descriptionProperty;
         _DescriptionProperty2 = descriptionProperty2;
         _ListViewId = listViewId;
         _ProcedureId = procedureId;
         _ListId = listId;
         _FilterExpression = filterExpression;
         _DropDownFilteringExpression = dropDownFilteringExpression;
         _UseDifferentFilteringExpressionForDropDown = useDifferentFilteringExpressionForDropDown;
         _RequirePerformLookup = requirePerformLookup;
      }

      /// <summary>
      /// Setting any property after construction overwrites whatever the constructor stored.
      /// </summary>
      public string Name
      {
          get
          {
              return _Name;
          }
          set
          {
              _Name = value;
          }
      }

      public string Caption
      {
          get
          {
              return _Caption;
          }
          set
          {
              _Caption = value;
          }
      }

      public IListDataProvider DataProvider
      {
          get
          {
              return listDataProvider;
          }
          set
          {
              listDataProvider = value;
          }
      }

      public string CollectionClass
      {
          get
          {
              return _CollectionClass;
          }
          set
          {
              _CollectionClass = value;
          }
      }

      public string KeyField
      {
          get
          {
              return _KeyField;
          }
          set
          {
              _KeyField = value;
          }
      }

      public string DisplayField
      {
          get
          {
              return _DisplayField;
          }
          set
          {
              _DisplayField = value;
          }
      }

      public string DisplayField2
      {
          get
          {
              return _DisplayField2;
          }
          set
          {
              _DisplayField2 = value;
          }
      }

      public string DisplayField3
      {
          get
          {
              return _DisplayField3;
          }
          set
          {
              _DisplayField3 = value;
          }
      }

      public string KeyProperty
      {
          get
          {
              return _KeyProperty;
          }
          set
          {
              _KeyProperty = value;
          }
      }

      public string DisplayProperty
      {
          get
          {
              return _DisplayProperty;
          }
          set
          {
              _DisplayProperty = value;
          }
      }

      public string DescriptionProperty
      {
          get
          {
              return _DescriptionProperty;
          }
          set
          {
              _DescriptionProperty = value;
          }
      }

      public string DescriptionProperty2
      {
          get
          {
              return _DescriptionProperty2;
          }
          set
          {
              _DescriptionProperty2 = value;
          }
      }

      public string InactiveField
      {
          get
          {
              return _InactiveField;
          }
          set
          {
              _InactiveField = value;
          }
      }

      public string InactiveProperty
      {
          get
          {
              return _InactiveProperty;
          }
          set
          {
              _InactiveProperty = value;
          }
      }

      /// <summary>
      /// Returns the stored object itself, boxed default included.
      /// </summary>
      public object InactiveValue
      {
          get
          {
              return _InactiveValue;
          }
          set
          {
              _InactiveValue = value;
          }
      }

      public ViewId ListViewId
      {
          get
          {
              return _ListViewId;
          }
          set
          {
              _ListViewId = value;
          }
      }

      public ProcedureId ProcedureId
      {
          get
          {
              return _ProcedureId;
          }
          set
          {
              _ProcedureId = value;
          }
      }

      public ViewId PreviewViewId
      {
          get
          {
              return _PreviewViewId;
          }
          set
          {
              _PreviewViewId = value;
          }
      }

      public int ListId
      {
          get
          {
              return _ListId;
          }
          set
          {
              _ListId = value;
          }
      }

      public string FilterExpression
      {
          get
          {
              return _FilterExpression;
          }
          set
          {
              _FilterExpression = value;
          }
      }

      public string DropDownFilteringExpression
      {
          get
          {
              return _DropDownFilteringExpression;
          }
          set
          {
              _DropDownFilteringExpression = value;
          }
      }

      public bool UseDifferentFilteringExpressionForDropDown
      {
          get
          {
              return _UseDifferentFilteringExpressionForDropDown;
          }
          set
          {
              _UseDifferentFilteringExpressionForDropDown = value;
          }
      }

      public bool RequirePerformLookup
      {
          get
          {
              return _RequirePerformLookup;
          }
          set
          {
              _RequirePerformLookup = value;
          }
      }

      public bool ServerMode
      {
          get
          {
              return _ServerMode;
          }
          set
          {
              _ServerMode = value;
          }
      }

      public string ButtonToolTip
      {
          get
          {
              return _ButtonToolTip;
          }
          set
          {
              _ButtonToolTip = value;
          }
      }

      public string ButtonStatusMessage
      {
          get
          {
              return _ButtonStatusMessage;
          }
          set
          {
              _ButtonStatusMessage = value;
          }
      }

      public string ValueToolTip
      {
          get
          {
              return _ValueToolTip;
          }
          set
          {
              _ValueToolTip = value;
          }
      }

      public string ValueStatusMessage
      {
          get
          {
              return _ValueStatusMessage;
          }
          set
          {
              _ValueStatusMessage = value;
          }
      }

      public int NullKey
      {
          get
          {
              return _NullKey;
          }
          set
          {
              _NullKey = value;
          }
      }

      public bool CheckAllowValueChangeByObjectDisplayText
      {
          get
          {
              return _CheckAllowValueChangeByObjectDisplayText;
          }
          set
          {
              _CheckAllowValueChangeByObjectDisplayText = value;
          }
      }

      public bool AllowAmbiguousInactiveDisplayValues
      {
          get
          {
              return _AllowAmbiguousInactiveDisplayValues;
          }
          set
          {
              _AllowAmbiguousInactiveDisplayValues = value;
          }
      }
   }
}
