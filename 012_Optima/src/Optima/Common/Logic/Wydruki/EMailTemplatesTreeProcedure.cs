/*
 * Represents one procedure node in the e-mail template tree, holding the procedure's ID, its name
 * fetched from AnalizyWydrukiService when the node is built, and its template links. The links
 * start as an empty list marked not loaded; assigning TemplateLinks replaces them and sets
 * LinksLoaded.
 */
namespace Optima.Common.Logic.Wydruki
{
	using System.Collections.Generic;
	using Optima.Common.Logic.Wydruki.EMail;
	using Optima.Common.Logic.Services;

	#region class EMailTemplatesTreeProcedure

	public class EMailTemplatesTreeProcedure
	{
		private ProcedureId _procID;
		private string _name;
		private bool _linksLoaded;
		private IList<EMailTemplateLink> _templateLinks;

		public EMailTemplatesTreeProcedure(ProcedureId procID)
		{
			this._templateLinks = new List<EMailTemplateLink>(); ;
			this._procID = procID;

			var service = new AnalizyWydrukiService(OptimaContext.Instance);
			this._name = service.PobierzNazweProcedury((int)_procID);

			_linksLoaded = false;
		}

		public ProcedureId ProcID
		{
			get
			{
				return _procID;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public IList<EMailTemplateLink> TemplateLinks
		{
			get { return _templateLinks; }
			set
			{
				_templateLinks = value;
				_linksLoaded = true;
			}
		}

		public bool LinksLoaded
		{
			get { return _linksLoaded; }
		}
	}
	#endregion
}
