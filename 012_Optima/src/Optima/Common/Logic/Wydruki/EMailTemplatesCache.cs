/*
 * Caches e-mail templates for one template type, keyed by procedure: each procedure maps to its
 * list of template links, every template met in those links is also kept by ID in a separate
 * dictionary, and a third map holds each procedure's default template ID. Adding a procedure's
 * links fills the template dictionary as a side effect, and template lookups hand back clones
 * instead of the cached instances.
 */
namespace Optima.Common.Logic.Wydruki
{
	using System.Collections;
	using System.Collections.Generic;
	using Optima.Common.Logic.Services;
	using Optima.Common.Logic.Cache;
	using Optima.Common.Logic.Wydruki.EMail;

	#region class EMailTemplatesCache

	public class EMailTemplatesCache : CloningCacheList<ProcedureId, EMailTemplateLink>
	{
		/// <summary>
		/// Keyed by template ID; a later template with the same ID replaces the earlier one.
		/// </summary>
		readonly IDictionary<int, EMailTemplate> allTemplates;
		/// <summary>
		/// Filled only through AddDefault; a missing entry reads as -1 in GetDefaultTemplateID.
		/// </summary>
		readonly IDictionary<ProcedureId, int> defaultTemplates;

		TemplateType _template;
		public TemplateType templateType
		{
			get
			{
				return _template;
			}
		}

		public EMailTemplatesCache(TemplateType template)
		{
			this.allTemplates = new Dictionary<int, EMailTemplate>();
			this.defaultTemplates = new Dictionary<ProcedureId, int>();
			this._template = template;
		}

		#region overrides of CloningCacheList<ProcedureId,IList<EMailTemplateLink>> members
		public override void Add(ProcedureId key, IList<EMailTemplateLink> value)
		{
			base.Add(key, value);

			// Reads back the list the base class stored, so the templates cached below come from
			// the stored links rather than the argument.
			value = InnerCache[key];
			foreach (var link in value)
			{
				AddTemplate(link.Template);
			}
		}

		public override void Clear()
		{
			// Templates leave allTemplates only here; per-procedure clearing keeps them.
			base.Clear();
			this.allTemplates.Clear();
			this.defaultTemplates.Clear();
		}

		public void ClearNode(ProcedureId procID, int kontID)
		{
			// Drops this procedure's links and default, then also those stored under
			// ProcedureId.Unknown.
			Clear(procID);
			Clear(ProcedureId.Unknown);
		}

		private void Clear(ProcedureId procID)
		{
			if (Contains(procID))
			{
				Remove(procID);
			}

			if (defaultTemplates.ContainsKey(procID))
			{
				defaultTemplates.Remove(procID);
			}
		}
		#endregion

		#region interfejs?

		public IList<EMailTemplateLink> GetTemplateLinks(ProcedureId procID)
		{
			IList<EMailTemplateLink> ret;
			if (!TryGetValue(procID, out ret))
				return null;

			return ret;
		}

		/// <summary>
		/// Null when the procedure has no cached list; otherwise true only if a link there matches
		/// both procedure and template ID.
		/// </summary>
		public bool? TemplateLinkExists(EMailTemplateLink link)
		{
			IList<EMailTemplateLink> links;

			if (!TryGetValue((ProcedureId)link.ProcID, out links))
				return null;

			foreach (var templateLink in links)
				if (templateLink.ProcID == link.ProcID && templateLink.Template.ID == link.Template.ID)
				{
					return true;
				}

			return false;
		}

		/// <summary>
		/// Same matching as TemplateLinkExists, but returns the cached link instance itself, or
		/// null.
		/// </summary>
		public EMailTemplateLink LoadTemplateLink(EMailTemplateLink link)
		{
			IList<EMailTemplateLink> links;
			if (!TryGetValue((ProcedureId)link.ProcID, out links))
			{
				return null;
			}

			foreach (var templateLink in links)
				if (templateLink.ProcID == link.ProcID && templateLink.Template.ID == link.Template.ID)
				{
					return templateLink;
				}

			return null;
		}

		public EMailTemplate GetTemplate(int id)
		{
			EMailTemplate ret;
			if (!allTemplates.TryGetValue(id, out ret))
				return null;

			// Returns a clone rather than the cached instance.
			return ret.Clone();
		}

		public EMailTemplate LoadTemplate(EMailTemplate template)
		{
			EMailTemplate ret;
			if (!allTemplates.TryGetValue(template.ID, out ret))
			{
				return null;
			}

			return ret.Clone();
		}

		public int GetDefaultTemplateID(ProcedureId procID)
		{
			int ret;
			if (!defaultTemplates.TryGetValue(procID, out ret))
			{
				// -1 means no default is recorded for this procedure.
				ret = -1;
			}

			return ret;
		}

		#endregion

		#region funkcje dla AnalysisTreeTemplates
		public void AddTemplate(EMailTemplate template)
		{
			// Stores a clone keyed by ID, so the cache keeps its own instance rather than the
			// caller's.
			CacheTemplate(template.Clone());
		}

		public void AddDefault(ProcedureId procID, int value)
		{
			defaultTemplates[procID] = value;
		}

		private void CacheTemplate(EMailTemplate template)
		{
			allTemplates[template.ID] = template;
		}
		#endregion
	}
	#endregion
}
