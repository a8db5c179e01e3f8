namespace Optima.Common.View.Presenters.ListEventArgs
{
	using System;

	using CDNBase;

	/// <summary>
	/// True only for adds started from the list itself, by the Insert key or a menu item.
	/// </summary>
	public static class AddingCauseExtensions
	{
		public static bool FromListControl(this AddCause cause)
		{
			return cause == AddCause.InsertKey || cause == AddCause.MenuItem;
		}
	}

	/// <summary>
	/// Argumenty do zdarzenia ItemAdded
	/// </summary>
	public class BasicListItemAddedEventArgs : EventArgs
	{
		private readonly IEditView editView;

		private readonly AddCause addCause;

		private readonly ListAddMode addMode;

		/// <summary>
		/// Protected and not read-only, so derived argument classes can replace the item.
		/// </summary>
		protected object listItem;

		private readonly bool viewClosed;
		private readonly bool addingSerial;

        private readonly object parameter;

		public BasicListItemAddedEventArgs(BasicListItemAddingEventArgs e, SavedEventArgs args)
			: this(e.EditView, e.AddCause, e.AddMode, e.ListItem, args.ViewClosed, e.AddingSerial, e.Parameter)
		{
		}

		protected BasicListItemAddedEventArgs(IEditView editView, AddCause addCause, ListAddMode addMode, object listItem, bool viewClosed, bool addingSerial, object parameter)
		{
			this.editView = editView;
			this.addCause = addCause;
			this.addMode = addMode;
			this.listItem = listItem;
			this.viewClosed = viewClosed;
			this.addingSerial = addingSerial;
            this.parameter = parameter;
		}

		/// <summary>
		/// Element w pętli przeglądającej, tworzony przez Factory, może być NULL, w takim przypadku add będzie wykonany na podstawie pola View.Item
		/// </summary>
		public object ListItem
		{
			get
			{
				return this.listItem;
			}
		}

		/// <summary>
		/// Kontroler zarządzający ObjectItemListView wywołującą metodę Add
		/// </summary>
		public IEditView EditView
		{
			get
			{
				return this.editView;
			}
		}

		/// <summary>
		/// Wywołało czy InsertKey czy użytkownik sam kliknął w Nowy
		/// </summary>
		public AddCause AddCause
		{
			get
			{
				return this.addCause;
			}
		}

		/// <summary>
		/// Czy był to Add do pętli, Copy czy Insert jako wzorca
		/// </summary>
		public ListAddMode AddMode
		{
			get
			{
				return this.addMode;
			}
		}

		/// <summary>
		/// Parametr specyfikujący czy podczas Zamknięcia następnym View ma być okomo wzięte z listy, czy przejść do następnego w przeglądzie
		/// </summary>
		public bool ViewClosed
		{
			get
			{
				return this.viewClosed;
			}
		}

		/// <summary>
		/// Info czy dodawanie po ostatnim dodanym też odbywa się seryjnie
		/// </summary>
		public bool AddingSerial
		{
			get
			{
				return this.addingSerial;
			}
		}

        /// <summary>
        /// Propagowany do EditView parametr
        /// </summary>
        public object Parameter
        {
            get
            {
                return this.parameter;
            }
        }
	}

	/// <summary>
	/// Argumenty do zdarzenia ItemAdding
	/// </summary>
	public class BasicListItemAddingEventArgs : EventArgs, IDisposable
	{
		private IEditView editView;

		private readonly AddCause addCause;

		private bool cancel;

		private readonly object listItem;

		private ListAddMode addMode;

		private readonly bool addingSerial;

		private bool formInitialized;

        private object parameter;

		public BasicListItemAddingEventArgs(IEditView editView, AddCause addCause, ListAddMode addMode)
		{
			this.addCause = addCause;
			this.addMode = addMode;
			this.editView = editView;
		}

        public BasicListItemAddingEventArgs(IEditView editView, AddCause addCause, ListAddMode addMode, object listItem)
        {
            this.addCause = addCause;
            this.addMode = addMode;
            this.editView = editView;
            this.listItem = listItem;
        }

		public BasicListItemAddingEventArgs(IEditView editView, AddCause addCause, ListAddMode addMode, object listItem, bool addingSerial)
		{
			this.addCause = addCause;
			this.addMode = addMode;
			this.editView = editView;
			this.listItem = listItem;
			this.addingSerial = addingSerial;
		}

		/// <summary>
		/// Parametr ktory mozna wykorzystasz przy zatrzymaniu widoku inicjowania powodujacy nie dodawanie tego wzxglednie dodawanie do listy (Cmail np pytanie) 
		/// </summary>
		public bool FormInitialized
		{
			get
			{
				return this.formInitialized;
			}
			set
			{
				this.formInitialized = value;
			}
		}

		/// <summary>
		/// Złowiliśmy Insert Key czy orno Ctrl-N ?
		/// </summary>
		public AddCause AddCause
		{
			get
			{
				return this.addCause;
			}
		}

		/// <summary>
		/// Czy w pętli czy w double klick; jeżeli w pętli do tego z jakiegoś obiektu (chyba, ze w formie złowiliśmy DoubleClick
		/// jeszcze po wejściu, a przed zbudowaniem aargumentów  <see cref="ListAddMode"/> );
		/// </summary>
		public ListAddMode AddMode
		{
			get
			{
				return this.addMode;
			}
			set
			{
				this.addMode = value;
			}
		}

		/// <summary>
		/// Obiekt jaki być może mamy when AddMode.Copy || AddMode.Insert (trzeba będzie go spastować etc.)
		/// </summary>
		public object ListItem
		{
			get
			{
				return this.listItem;
			}
		}

		/// <summary>
		/// Sygnał dla sterownika, by zrezygnował z wykonania tej metody. Uwaga: AddNext, AddNexClosePrevious są
		/// wykonywane po pierwszym View (ale before ich inicjacji i Manageru) ! I w takiej sytuacji Cancel jest właśnie zasadny.
		/// </summary>
		public bool Cancel
		{
			get
			{
				return this.cancel;
			}
			set
			{
				this.cancel = value;
			}
		}

		/// <summary>
		/// ListAddMode dostarcza tylko info o tym czy nastąpiło wywołanie addOne (i wtedy EditView jest niepoliczalne lub
		/// czy iterator; wynika to z Eventu to tworzenia before pętli). Zsetuj ten guy by wyznaczyć jakiś inny EditView
		/// </summary>
		public IEditView EditView
		{
			get
			{
				return this.editView;
			}

			// Setting a different view disposes the old one first, because these arguments own the
			// view. Assigning the same reference does nothing.
			internal set
			{
				if (!object.ReferenceEquals(this.editView, value))
				{
					if (this.editView != null)
					{
						this.editView.Dispose();
					}

					this.editView = value;
				}
			}
		}
		
		/// <summary>
		/// Info czy dodawanie po ostatnim dodanym też odbywa się seryjnie
		/// </summary>
		public bool AddingSerial
		{
			get
			{
				return this.addingSerial;
			}
		}

        /// <summary>
        /// Propagowany do EditView parametr
        /// </summary>
        public object Parameter
        {
            get
            {
                return this.parameter;
            }
            set
            {
                this.parameter = value;
            }
        }

		/// <summary>
		/// Dispose jest wołane po każdej pętli; IDP podaje na tyle EditView, ile wykona taki operacji; 
		/// </summary>
		public void Dispose()
		{
			// May be called more than once. Whether the view is disposed depends on
			// ShouldDisposeEditView.
			if (this.ShouldDisposeEditView && this.EditView != null)
			{
				this.EditView.Dispose();
			}
		}

		/// <summary>
		/// Czy możemy edytor dispose'wać. Uwaga: moze być dispoase'owany wielokrotnie,
		/// bo po Cancel i AddMove = ListAddMode.None(before exit) data controller tez iteruje go z dispose !
		/// </summary>
		protected virtual bool ShouldDisposeEditView
		{
			get
			{
				// The view is disposed after a cancel or after any real add mode. With
				// ListAddMode.None and no cancel, it is left for the caller.
				return this.EditView != null && (this.Cancel || this.AddMode != ListAddMode.None);
			} 
		}
	}

	/// <summary>
	/// Argumenty do zdarzenia ItemEdited
	/// </summary>
	public class BasicListItemEditedEventArgs : EventArgs
	{
		private readonly IEditView editView;

		private readonly EditCause editCause;

		private readonly ListEditMode listEditMode;

		private readonly object listItem;

		private readonly bool viewClosed;

		private readonly object parameter;

		public BasicListItemEditedEventArgs(BasicListItemEditingEventArgs e, SavedEventArgs args)
			: this(e.EditView, e.EditCause, e.EditMode, e.ListItem, e.Parameter, args.ViewClosed)
		{
		}

		public BasicListItemEditedEventArgs(IEditView editView, EditCause editCause, ListEditMode listEditMode, object listItem, object parameter, bool viewClosed)
		{
			this.editView = editView;
			this.editCause = editCause;
			this.listEditMode = listEditMode;
			this.listItem = listItem;
			this.viewClosed = viewClosed;
			this.parameter = parameter;
		}

		/// <summary>
		/// Element w pętli przeglądającej, tworzony przez Factory
		/// </summary>
		public object ListItem
		{
			get
			{
				return this.listItem;
			}
		}

		/// <summary>
		/// Kontroler z Edycją (modyfikacją)
		/// </summary>
		public IEditView EditView
		{
			get
			{
				return this.editView;
			}
		}

		/// <summary>
		/// Wywołało czy InsertKey czy user kliknął we Edytuj
		/// </summary>
		public EditCause EditCause
		{
			get
			{
				return this.editCause;
			}
		}

		/// <summary>
		/// Rodzaj funkcji wywołanej w Edit
		/// </summary>
		public ListEditMode EditMode
		{
			get
			{
				return this.listEditMode;
			}
		}

		/// <summary>
		/// Parametr specyfikujący czy podczas Zamknięcia następnym View ma być okomo wzięte z listy, czy przejść do następnego w przeglądzie
		/// </summary>
		public bool ViewClosed
		{
			get
			{
				return this.viewClosed;
			}
		}

		public object Parameter
		{
			get
			{
				return this.parameter;
			}
		}
	}

	/// <summary>
	/// Argumenty do zdarzenia ItemEditing
	/// </summary>
	public class BasicListItemEditingEventArgs : EventArgs, IDisposable
	{
		private IEditView editView;

		private readonly object listItem;

		private readonly EditCause editCause;

		private bool cancel;

		private ListEditMode listEditMode;

		private bool formInitialized;

        private object parameter;

		public BasicListItemEditingEventArgs(IEditView editView, EditCause editCause, ListEditMode editMode, object listItem)
		{
			this.listItem = listItem;
			this.editCause = editCause;
			this.listEditMode = editMode;
			this.editView = editView;
		}

		/// <summary>
		/// Sygnał dla sterownika, by zrezygnował z wykonania tej metody. Uwaga: AddNext, AddNexClosePrevious są
		/// wykonywane po pierwszym View (ale before ich inicjacji i Manageru) ! I w takiej sytuacji Cancel jest właśnie zasadny.
		/// </summary>
		public bool Cancel
		{
			get
			{
				return this.cancel;
			}
			set
			{
				this.cancel = value;
			}
		}

		/// <summary>
		/// Złowiliśmy DoubleClick czy uderzyliśmy w Button ?
		/// </summary>
		public EditCause EditCause
		{
			get
			{
				return this.editCause;
			}
		}

		/// <summary>
		/// Rodzaj funkcji wywołanej w Edit, w przypadku Edit Insert można zdefiniować sposób wstawienia kopii poprzez zm. EditMode
		/// </summary>
		public ListEditMode EditMode
		{
			get
			{
				return this.listEditMode;
			}
			set
			{
				this.listEditMode = value;
			}
		}

		/// <summary>
		/// Element w pętli przeglądającej, tworzony przez Factory : dla Grida jest to wiersz. dla Buttonu jest to Handlowy.Dokument
		/// </summary>
		public object ListItem
		{
			get { return this.listItem; }
		}

		/// <summary>
		/// Parametr ktory mozna wykorzystasz przy zatrzymaniu widoku inicjowania powodujacy nie dodawanie tego wzxglednie dodawanie do listy (Cmail np pytanie) 
		/// </summary>
		public bool FormInitialized
		{
			get
			{
				return this.formInitialized;
			}

			set
			{
				this.formInitialized = value;
			}
		}

		/// <summary>
		/// Kontroler z Edycją (modyfikacją)
		/// </summary>
		public IEditView EditView
		{
			get
			{
				return this.editView;
			}

			// Same ownership rule as the adding arguments: the view being replaced is disposed.
			protected internal set
			{
				if (!object.ReferenceEquals(this.editView, value))
				{
					if (this.editView != null)
					{
						this.editView.Dispose();
					}

					this.editView = value;
				}
			}
		}

		/// <summary>
		/// Dispoase po petli edytora; przekazany do arrayem, z moze byc multi ! Uwaga: moze być dispoase'owany wielokrotnie,
		/// bo po Cancel i EditMove = ListEditMode.None(exit) data controller tez iteruje go z dispose !
		/// </summary>
		public void Dispose()
		{
			// ShouldDisposeEditView already checks for null, so there is no second check here.
			if (this.ShouldDisposeEditView)
			{
				this.EditView.Dispose();
			}
		}

        /// <summary>
        /// Propagowany do EditView parametr
        /// </summary>
        public object Parameter
        {
            get
            {
                return this.parameter;
            }
            set
            {
                this.parameter = value;
            }
        }

		protected virtual bool ShouldDisposeEditView
		{
			get
			{
				// The view is disposed after a cancel or when an edit mode was used. With
				// ListEditMode.None and no cancel, it is kept.
				return this.EditView != null && (this.Cancel || this.EditMode != ListEditMode.None);
			} 
		}
	}

	/// <summary>
	/// Argumenty do zdarzenia ItemsDeleted
	/// </summary>
	public class BasicListItemsDeletedEventArgs : EventArgs
	{
		private readonly object[] items;

		public BasicListItemsDeletedEventArgs(object[] items)
		{
			this.items = items;
		}

		/// <summary>
		/// Usunięte obiekty z listy
		/// </summary>
		public object[] Items
		{
			get
			{
				return this.items;
			}
		}

		public int Count
		{
			// Throws if the arguments were built with a null array.
			get { return this.Items.Length; }
		}
	}

	/// <summary>
	/// Argumenty do zdarzenia ItemAdded dla kolekcji COM
	/// </summary>
	public class ComListItemAddedEventArgs : BasicListItemAddedEventArgs
	{
		private readonly object collectionItem;

		private readonly object item;

		private readonly ICollection collection;

		private readonly IAdoSession session;

		/// <summary>
		/// -1 stands for no index. The constructor always overwrites it with the value passed in.
		/// </summary>
		private readonly int itemIndex = -1;

		public ComListItemAddedEventArgs(ComListItemAddingEventArgs e, SavedEventArgs args)
			: this(e.EditView, e.AddCause, e.AddMode, e.ListItem, e.Session, e.Collection, e.CollectionItem, e.Item, e.CollectionItemIndex, args.ViewClosed, e.AddingSerial, e.Parameter)
		{
		}

		protected ComListItemAddedEventArgs(IEditCollectionItemView editView, AddCause addCause, ListAddMode addMode, object listItem, IAdoSession session, ICollection collection, object collectionItem, object item, int itemIndex, bool closed, bool addingSerial, object parameter)
			: base(editView, addCause, addMode, listItem, closed, addingSerial, parameter)
		{
			this.item = item;
			this.collection = collection;
			this.session = session;
			this.collectionItem = collectionItem;
			this.itemIndex = itemIndex;
		}

		/// <summary>
		/// Obiekt z listy, jaki został Dodany
		/// </summary>
		public object Item
		{
			get
			{
				return this.item;
			}
		}

		/// <summary>
		/// Listy pozycji (PozycjeTowaru) dla której został Dodany Item
		/// </summary>
		public object CollectionItem
		{
			get
			{
				return this.collectionItem;
			}
		}

		internal int ItemIndex
		{
			get
			{
				return this.itemIndex;
			}
		}

		/// <summary>
		/// Kolekcja, której dotyczy zdarzenie
		/// </summary>
		public ICollection Collection
		{
			get
			{
				return this.collection;
			}
		}

		/// <summary>
		/// Sesja, w której odbywa się edycja obiektów z listy
		/// </summary>
		public IAdoSession Session
		{
			get
			{
				return this.session;
			}
		}

		/// <summary>
		/// Widok edycji dodawanego elementu
		/// </summary>
		public new IEditCollectionItemView EditView
		{
			get
			{
				// Narrows the base view. The cast holds because the constructor accepts only
				// IEditCollectionItemView.
				return (IEditCollectionItemView)base.EditView;
			}
		}
	}
}
