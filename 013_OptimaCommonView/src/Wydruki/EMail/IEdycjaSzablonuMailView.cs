/*
 * Edit-by-key view for an EMailTemplate. InitParameters takes a printouts context plus addAndLink
 * and linkProcId values matching the AddAndLink and LinkProcId properties. SetItem passes in the
 * template, and string and flag properties carry its fields.
 */
using Optima.Common.Logic.Wydruki;

namespace Optima.Common.View.Wydruki.EMail {
    public interface IEdycjaSzablonuMailView : IEditByKeyView
    {
        void InitParameters(PrintoutsContextEventArgs args, bool addAndLink, int? linkProcId);

        bool AddAndLink { get; set; }

        /// <summary>
        /// Nullable int, as is the matching InitParameters argument.
        /// </summary>
        int? LinkProcId { get; set; }

        void SetItem(EMailTemplate item);
        string TemplateTextContet { get; set; }

        bool Domyslny { get; set; }
        int DefaultMKEID { get; set; }

        string Do { get; set; }
        string Dw { get; set; }
        string Udw { get; set; }

        void CheckReadonlyMode();
    }
}
