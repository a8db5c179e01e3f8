/*
 * Email template storage organised as a tree of procedure nodes. Templates load, save, link to and
 * unlink from procedures, set per-user or general defaults, and lock for editing.
 * GenRapEditReturnCode lists GenRap edit return codes.
 */
using System.Collections.Generic;

namespace Optima.Common.Logic.Wydruki
{
    public enum GenRapEditReturnCode
    {
        Cancel = 0,
        Save = 1,
        SaveAs = 2,

        /// <summary>013's presenter names Save OK and SaveAs Apply ("Save as").</summary>
        OK = Save,
        /// <summary>
        /// Apply shares SaveAs's value 2, as OK shares Save's 1, so a switch cannot list both names
        /// of one value and ToString may print either name.
        /// </summary>
        Apply = SaveAs
    }

    public interface IEMailTemplatesRepository
    {
        EMailTemplatesTreeRoot LoadRootNode(bool loadProcedures, bool cache);
        EMailTemplatesTreeProcedure LoadProcedureNode(ProcedureId procID, bool cache);
        void LoadProcedureNodeToCache(ProcedureId procID);
        void LoadTemplateData(EMailTemplate template, bool full);
        List<EMailTemplate> LoadTemplateList(int ProcId, bool loadUnlinked, bool loadLinked);
        List<EMailTemplate> LoadUnlinkedTemplateList();
        IList<string> LoadLinkPaths(EMailTemplate template);
        void SaveTemplate(EMailTemplate template);
        void SaveAndLinkTemplate(EMailTemplate template, int procID);
        EMailTemplateLink LinkTemplate(EMailTemplate template, int procID);
        void UnlinkTemplate(EMailTemplate template, int procID);
        EMailTemplateLink RelinkTemplate(EMailTemplateLink templateLink, int procID);
        void RemoveTemplate(EMailTemplate template);
        void SwapDefaultTemplateForGivenUser(EMailTemplateLink templateLink, int opeID);
        void SwapDefaultTemplateForGeneralUser(EMailTemplateLink templateLink);
        int GetDefaultTemplateID(ProcedureId procID);
        /// <summary>
        /// Both lock calls return bool and an out userCode, which implementations must assign; only
        /// locking takes accepted.
        /// </summary>
        bool UnlockTemplateEditing(EMailTemplate template, out string userCode);
        bool LockTemplateEditing(EMailTemplate template, out string userCode, bool accepted);
    }
}
