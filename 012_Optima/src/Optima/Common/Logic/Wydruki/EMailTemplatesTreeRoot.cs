/*
 * Builds the root of the e-mail template tree: the constructor creates one procedure node for each
 * procedure that ProcedureInfoManager reports, and each node fetches its own name. The root also
 * keeps its own template link list, with a loaded flag set by assigning TemplateLinks and reset by
 * Clear.
 */
namespace Optima.Common.Logic.Wydruki
{
	using System.Collections.Generic;
	using Optima.Common.Logic.Wydruki.EMail;
	using Optima.Common.Logic;

	public class EMailTemplatesTreeRoot
	{
		private IList<EMailTemplatesTreeProcedure> _procedures;
		private IList<EMailTemplateLink> _templateLinks;
		private bool _linksLoaded;

		public EMailTemplatesTreeRoot()
		{
			this._procedures = new List<EMailTemplatesTreeProcedure>();
			this._templateLinks = new List<EMailTemplateLink>();
			InitProcedures();
			this._linksLoaded = false;
		}
		public IList<EMailTemplatesTreeProcedure> Procedures
		{
			get
			{
				return _procedures;
			}
			set
			{
				_procedures = value;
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

		public void Clear()
		{
			// Only the flag is reset; the current link list and the procedure nodes are kept.
			_linksLoaded = false;
		}

		private void InitProcedures()
		{
			var procedures = OptimaContext.Instance.ProcedureInfoManager.GetProcedures();
			foreach (var procedureInfo in procedures)
			{
				EMailTemplatesTreeProcedure treeProc = new EMailTemplatesTreeProcedure(procedureInfo.ProcId);
				_procedures.Add(treeProc);
			}
		}
	}
}
