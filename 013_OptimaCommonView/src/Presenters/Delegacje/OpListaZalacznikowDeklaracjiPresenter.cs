/*
 * Presents a sublist of declaration attachments, blocking the list's built-in add and passing
 * insert, edit and delete requests to delegates set by the caller. The fill handler asks its
 * ListazalacznikowDataSource to rebuild a DataTable. That rebuild empties the entry list, runs the
 * OnCreateListazalacznikowDataSource callback so the caller can refill it through the Add
 * overloads, and then copies each entry into a row. Count and CanBeAdded read the same list to
 * enforce a per-type limit on how many entries may appear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CDNBase;
using CDNDeklaracje;
using Optima.Common.Helpers;
using Optima.Common.Proxy;
using Optima.Common.View.Presenters.ListEventArgs;

namespace Optima.Common.View.Presenters.Delegacje
{
    public class OpListaZalacznikowDeklaracjiPresenter : ComSublistPresenter
    {
        /// <summary>
        /// Signature shared by the insert, edit and delete callbacks; the presenter does not use
        /// the returned bool.
        /// </summary>
        public delegate bool EditAttachmentDelegate(object Data);

        private String mCollectionName;
        private IDeklaracja2 mDeklaracja;
        private ListazalacznikowDataSource mDataSource;
        public EditAttachmentDelegate OnInsertAttachment;
        public EditAttachmentDelegate OnEditAttachment;
        public EditAttachmentDelegate OnDeleteAttachment;
        /// <summary>
        /// Rebuilds the table on each fill, so the rows show what the create callback adds at that
        /// moment; mDataSource must be set before the list is filled.
        /// </summary>
        private void DataSource_DataSourceFill(object sender, DataSourceEventArgs e)
        {
            e.DataSource = mDataSource.CreateDataSource();
        }

        public ListazalacznikowDataSource DataSource
        {
            get { return mDataSource; }
        }

        /// <summary>
        /// Stores the declaration that BaseSession and ParentPrzeliczony read later; no data is
        /// loaded here.
        /// </summary>
        public void InitializeCollection(IDeklaracja2 deklaracja, String collectionName)
        {
            mDeklaracja = deklaracja;
            mCollectionName = collectionName;
        }

        /// <summary>
        /// Does nothing when no insert callback is set; the argument is passed on unchanged.
        /// </summary>
        public void InsertAttachment(object SimpleAttachmentDefinitionAsObject)
        {
            if (OnInsertAttachment != null)
            {
                OnInsertAttachment(SimpleAttachmentDefinitionAsObject);
            }
        }

        /// <summary>
        /// Cancelling here blocks the list's own add, so new attachments reach the caller only
        /// through InsertAttachment.
        /// </summary>
        protected override void OnItemAdding(ComListItemAddingEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Items that are not DataRow are ignored, and nothing happens when no edit callback is
        /// set.
        /// </summary>
        protected override void OnItemEditing(ComListItemEditingEventArgs e)
        {
            DataRow row = e.ListItem as DataRow;

            if ((row != null) && (OnEditAttachment != null))
            {
                OnEditAttachment(row);
            }
        }

        /// <summary>
        /// Empty overrides: with adding cancelled and editing delegated, there is nothing to undo.
        /// </summary>
        protected override void OnItemAddingCancelled(ComListItemAddingEventArgs e) { }

        protected override void OnItemEditingCancelled(ComListItemEditingEventArgs e) { }

        /// <summary>
        /// The foreach casts each item to DataRow, so items must be DataRow instances or null; null
        /// rows are skipped.
        /// </summary>
        public override void Delete(object[] items, bool log)
        {
            foreach (DataRow row in items)
            {
                if ((row != null) && (OnDeleteAttachment != null))
                {
                    OnDeleteAttachment(row);
                }
            }
        }

        /// <summary>
        /// The setter subscribes with += instead of replacing, so assigning twice runs both
        /// handlers. With no data source the value is dropped and the getter returns null.
        /// </summary>
        public CreateListazalacznikowDataSourceDelegate OnCreateListazalacznikowDataSource
        {
            get
            {
                return (mDataSource == null) ? null : mDataSource.OnCreateListazalacznikowDataSource;
            }
            set
            {
                if (mDataSource != null) mDataSource.OnCreateListazalacznikowDataSource += value;
            }
        }

        public IAdoSession BaseSession
        {
            get
            {
                // The cast throws if the declaration's session is not an IAdoSession, and a
                // declaration must already be set.
                return (IAdoSession)mDeklaracja.Session;
            }
        }

        public IDeklaracja2 ParentDeklaracja
        {
            get
            {
                return mDeklaracja;
            }
            set
            {
                mDeklaracja = value;
            }
        }

        /// <summary>
        /// The declaration counts as recalculated unless 'Przeliczona' is 0. A missing value falls
        /// back to 1, and a value that cannot be converted leaves p at 1, so both read as true.
        /// </summary>
        public bool ParentPrzeliczony
        {
            get
            {
                int p = 1;
                try
                {
                    p = Convert.ToInt32(mDeklaracja.ValueOrDefault("Przeliczona", p));
                }
                catch (Exception) { };
                return (p != 0);
            }
        }
    };

    /// <summary>
    /// Serves as both a list entry and, through DataSource, the container of entries; the top-level
    /// instance holds the children that become table rows.
    /// </summary>
    public class ListazalacznikowDataSource
    {
        public int ID;
        public String Nazwa;               
        public String Numer;
        public String Opis;
        public IDeklaracja2 Deklaracja;
        public ICollection Collection;
        public int DkNId; 
        public int EditViewId;
        public int Type;
        public int MaxNumberOnList;
        public Object parent;
        public List<ListazalacznikowDataSource> DataSource;
        public CreateListazalacznikowDataSourceDelegate OnCreateListazalacznikowDataSource;

        public ListazalacznikowDataSource()
        {
            this.Nazwa = "";
            this.Numer = "";
            this.Opis = "";
            DataSource = new List<ListazalacznikowDataSource>();
        }

        public ListazalacznikowDataSource(String numer, String nazwa, String opis, ICollection collection, IDeklaracja2 deklaracja, int editViewId, int type,int maxNumberOnList, Object parent)
        {
            this.Nazwa = "";
            this.Numer = "";
            this.Opis = "";
            ID++;
            this.Numer = numer;
            this.Nazwa = nazwa;
            this.Opis = opis;
            this.Collection = collection;
            this.Deklaracja = deklaracja;
            this.EditViewId = editViewId;
            this.Type = type;            
            this.MaxNumberOnList = maxNumberOnList;
            this.parent = parent;
        }

        public ListazalacznikowDataSource(String numer, String nazwa, String opis, ICollection collection, IDeklaracja2 deklaracja, int editViewId, int type, int maxNumberOnList)
        {
            this.Nazwa = "";
            this.Numer = "";
            this.Opis = "";
            ID++;
            this.Numer = numer;
            this.Nazwa = nazwa;
            this.Opis = opis;
            this.Collection = collection;
            this.Deklaracja = deklaracja;
            this.EditViewId = editViewId;
            this.Type = type;            
            this.MaxNumberOnList = maxNumberOnList;
        }

        public ListazalacznikowDataSource(String numer, String nazwa, String opis, int dknID, int editViewId, int type, int maxNumberOnList)
        {
            this.Nazwa = "";
            this.Numer = "";
            this.Opis = "";
            ID++;
            this.Numer = numer;
            this.Nazwa = nazwa;
            this.Opis = opis;
            this.Deklaracja = null;
            this.DkNId = dknID;
            this.EditViewId = editViewId;
            this.Type = type;            
            this.MaxNumberOnList = maxNumberOnList;
        }

        public void Add(String numer, String nazwa, String opis, ICollection collection, IDeklaracja2 deklaracja, int editViewId, int type, int maxNumberOnList, Object parent)
        {
            DataSource.Add(new ListazalacznikowDataSource(numer, nazwa, opis, collection, deklaracja, editViewId, type, maxNumberOnList, parent));
        }

        public void Add(String numer, String nazwa, String opis, ICollection collection, IDeklaracja2 deklaracja, int editViewId, int type, int maxNumberOnList)
        {
            DataSource.Add(new ListazalacznikowDataSource(numer, nazwa, opis, collection, deklaracja, editViewId , type, maxNumberOnList));
        }

        public void Add(String numer, String nazwa, String opis, int dknID, int editViewId, int type, int maxNumberOnList)
        {
            DataSource.Add(new ListazalacznikowDataSource(numer, nazwa, opis, dknID, editViewId, type, maxNumberOnList));
        }

        /// <summary>
        /// Adds one entry for each declaration in the collection whose TypDeklar equals
        /// deklaracjaTyp, skipping members that are not IDeklaracja2. For example, types 5, 7, 5
        /// with deklaracjaTyp 5 add two entries, each numbered from its declaration's Numer.
        /// </summary>
        public void Add(String nazwa, String opis, ICollection collection, int deklaracjaTyp, int editViewId, int type, int maxNumberOnList)
        {
            for (int i = 0; i < collection.Count; i++)
            {
                IDeklaracja2 deklaracja = collection[i] as IDeklaracja2;

                if (deklaracja == null) continue;
                if ((int)deklaracja.TypDeklar != deklaracjaTyp) continue;

                Add(Convert.ToString(deklaracja.Numer), nazwa, opis, collection, deklaracja, editViewId, type, maxNumberOnList, null);
            }
        }


        /// <summary>
        /// Uses the same filter as the overload above, but each entry keeps the given parent.
        /// </summary>
        public void Add(String nazwa, String opis, ICollection collection, int deklaracjaTyp, int editViewId, int type, int maxNumberOnList , Object parent)
        {
            for (int i = 0; i < collection.Count; i++)
            {
                IDeklaracja2 deklaracja = collection[i] as IDeklaracja2;

                if (deklaracja == null) continue;
                if ((int)deklaracja.TypDeklar != deklaracjaTyp) continue;

                Add(Convert.ToString(deklaracja.Numer), nazwa, opis, collection, deklaracja, editViewId, type, maxNumberOnList , parent);
            }
        }

        public void Clear()
        {
            if (DataSource != null) DataSource.Clear();
        }

        public DataTable CreateDataSource()
        {
            // The callback refills the list through Add, so without this clear each fill would
            // append a second copy of the previous entries.
            Clear();
            if (DataSource == null) DataSource = new List<ListazalacznikowDataSource>();

            if (OnCreateListazalacznikowDataSource != null)
            {
                OnCreateListazalacznikowDataSource();
            }

            DataTable dataTable = new DataTable();

            // Column order must match the value order in Rows.Add below, because rows are filled
            // by position.
            dataTable.Columns.Add("ID", typeof(int));
            dataTable.Columns.Add("Numer", typeof(int));
            dataTable.Columns.Add("Nazwa", typeof(String));
            dataTable.Columns.Add("Opis", typeof(String));
            dataTable.Columns.Add("DkNId", typeof(int));
            dataTable.Columns.Add("Deklaracja", typeof(IDeklaracja2));
            dataTable.Columns.Add("Collection", typeof(ICollection));
            dataTable.Columns.Add("EditViewId", typeof(int));
            dataTable.Columns.Add("Type", typeof(int));
            dataTable.Columns.Add("MaxNumberOnList", typeof(int));
            dataTable.Columns.Add("Parent", typeof(Object));

            foreach (ListazalacznikowDataSource a in this.DataSource)
            {
                // The Deklaracja column holds GetRealItem() of the entry's declaration, not the
                // declaration object itself.
                dataTable.Rows.Add(a.ID, a.Numer, a.Nazwa, a.Opis, a.DkNId, a.Deklaracja.GetRealItem(), a.Collection, a.EditViewId, a.Type, a.MaxNumberOnList, a.parent);
            }

            return dataTable;
        }

        public int Count(int type)
        {
            return DataSource.Where(i => i.Type == type).Count();
        }

        /// <summary>
        /// The limit is taken from the first entry of that type, a MaxNumberOnList of 0 means no
        /// limit, and a type with no entries can always be added. With two entries of type 3 and a
        /// limit of 2, k is 2 and 2 &lt; 2 fails, so the result is false.
        /// </summary>
        public bool CanBeAdded(int type)
        {
            bool result = true;
            int k = Count(type);
            ListazalacznikowDataSource item = null;
            foreach (ListazalacznikowDataSource i in DataSource.Where(i => i.Type == type))
            {
                item = i;
                break;
            }

            if (item != null)
            {
                result = ((item.MaxNumberOnList == 0) || (k < item.MaxNumberOnList));
            }
            return result;
        }
    };
}
