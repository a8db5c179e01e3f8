/*
 * Base class for document edit presenters. It gives access to the logged-in operator's ID and the
 * program's current date through Context. It wraps Context.MessageShower so that
 * OptimaMessageId.Zero means no message is shown at all. It also builds the description for an
 * item created from the edited document: the public overload reads the description from View.Item,
 * and the protected overload picks the text by OptimaType.
 */
namespace Optima.Common.View.Presenters.Logistyka
{
	using Optima.Common.Enums;
	using Optima.Common.Logic.Messages;
	using Optima.Common.Messages;
	using Optima.Common.View;
	using Optima.Common.View.Logistyka;
	using Optima.Common.View.ViewResources;

	public abstract class DocumentEditPresenter<T> : ComEditPresenter<T> where T : IDokumentEdycjaView
	{
		protected DocumentEditPresenter(T view) : base(view) { }

		#region Properties

		public int UserID
		{
			get
			{
				return Context.OptimaAccess.LoginInfo.OperatorID;
			}
		}

		public System.DateTime Today
		{
			get
			{
				return Context.OptimaAccess.GlobalVariables.Today;
			}
		}

		#endregion Properties

		#region public methods

		/// <summary>
		/// Passes empty text to the string overload, so Zero still returns true without showing
		/// anything.
		/// </summary>
		protected bool ShowQuestion(OptimaMessageId messageID)
		{
			return this.ShowQuestion(messageID, string.Empty);
		}

		/// <summary>
		/// Metoda dla komunikatów typu OptimaMessage, gdzie w parametrze przekazywany jest komunikat
		/// </summary>
		/// <param name="messageID"></param>
		/// <param name="komunikat"></param>
		/// <returns></returns>
		protected bool ShowQuestion(OptimaMessageId messageID, string komunikat)
		{
			// Zero means no question, and the caller goes on as if the user answered Yes. Any
			// answer other than Yes gives false.
			if (messageID == OptimaMessageId.Zero)
			{
				return true;
			}

			return Context.MessageShower.ShowMessage(messageID, komunikat) == ViewResult.Yes;
		}

		/// <summary>
		/// Metoda pokazujaca komunikat z parametrami
		/// </summary>
		/// <param name="messageID"></param>
		/// <param name="parameters"></param>
		/// <returns></returns>
		protected bool ShowQuestion(OptimaMessageId messageID, params MessageParameter[] parameters)
		{
			if (messageID == OptimaMessageId.Zero)
			{
				return true;
			}

			return Context.MessageShower.ShowMessage(messageID, parameters) == ViewResult.Yes;
		}

		/// <summary>
		/// Metoda pokazujaca komunikat z parametrami
		/// </summary>
		/// <param name="messageID"></param>
		/// <param name="parameters"></param>
		protected void ShowMessage(OptimaMessageId messageID, params MessageParameter[] parameters)
		{
			// Zero shows nothing. The parameterless overload also ends here, through the string
			// overload with empty text.
			if (messageID == OptimaMessageId.Zero)
			{
				return;
			}

			Context.MessageShower.ShowMessage(messageID, parameters);
		}

		protected void ShowMessage(OptimaMessageId messageID)
		{
			this.ShowMessage(messageID, string.Empty);
		}

		protected void ShowMessage(OptimaMessageId messageID, string komunikat)
		{
			if (messageID == OptimaMessageId.Zero)
			{
				return;
			}

			Context.MessageShower.ShowMessage(messageID, komunikat);
		}

		#endregion public methods

		public virtual string GetDescriptionForNewCreatedCorelatedItem(OptimaType optimaType)
		{
			// Returns empty text, never null, when no item is loaded or the item does not
			// implement IOptimaObjectTypeInfo.
			if (this.View.Item == null)
			{
				return string.Empty;
			}

			CDNBase.IOptimaObjectTypeInfo item = this.View.Item as CDNBase.IOptimaObjectTypeInfo;

			if (item == null)
			{
				return string.Empty;
			}

			var description = item.Description;

			return GetDescriptionForNewCreatedCorelatedItem(optimaType, description);
		}

		protected string GetDescriptionForNewCreatedCorelatedItem(OptimaType optimaType, string description)
		{
			// A sales order reuses its description as is, and an empty description falls through
			// to empty text. A logistics document always gets text: with description "X" it gets
			// the formatted resource with X inserted, and without one it gets the plain resource.
			// Any other type returns empty text.
			if (optimaType == OptimaType.SalesOrder && string.IsNullOrEmpty(description) == false)
			{
				return description;
			}
			else if (optimaType == OptimaType.LogisticsDocument)
			{
				if (string.IsNullOrEmpty(description) == false)
				{
					return string.Format(BibliotekaDokumentowResources.CrmTytul_NewCreatedDocument_DokumentOpis, description);
				}
				else
				{
					return BibliotekaDokumentowResources.CrmTytul_NewCreatedDocument_Dokument;
				}
			}

			return string.Empty;
		}
	}
}
