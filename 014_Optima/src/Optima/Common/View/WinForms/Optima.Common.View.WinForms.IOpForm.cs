/*
 * Adds message display by OptimaMessageId, returning a bool, to a form that already exposes a
 * context.
 */
using Optima.Common;
namespace Optima.Common.View.WinForms
{
    /// <summary>
    /// Rozszerzenie do OpForm.
    /// </summary>
    public interface IOpForm : IContextable
    {
        /// <summary>
        /// A call with only an id, or with an id and one string, binds to this overload rather than
        /// the params one, because C# prefers a normal-form match to an expanded params form.
        /// </summary>
        bool ShowOptimaMessage(OptimaMessageId optimaMessageId, string messageTxt = "");
        bool ShowOptimaMessage(OptimaMessageId optimaMessageId, params object[] parameters);
    }
}
