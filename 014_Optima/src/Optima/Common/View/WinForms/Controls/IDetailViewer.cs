/*
 * List data viewer that also exposes a relation name.
 */
namespace Optima.Common.View.WinForms.Controls
{
  public interface IDetailViewer : IListDataViewer
  {
    string RelationName { get; }
  }
}
