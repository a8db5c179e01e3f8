using System.Windows.Forms;
namespace Forms.MessageRouting
{
  internal static class MessageRoutingExtensions
  {
    /// <summary>
    /// Passes the message up the parent chain until a parent filter handles it
    /// </summary>
    /// <param name="AValue"></param>
    /// <param name="ARef"></param>
    /// <returns></returns>
    public static bool TryRouteMessage(this Control AValue, ref Message ARef)
    {
      if (AValue.Parent == null)
        return false;

      // A parent that is not a filter is skipped, and routing continues with its own parent.
      global::Forms.Interception.IMessageFilter AParent = AValue.Parent as global::Forms.Interception.IMessageFilter;
      if (AParent == null)
	return TryRouteMessage(AValue.Parent, ref ARef);

      if (AParent.FilterMessage(ref ARef))
	return true;

      // When a filter declines, the search continues upward; reaching a control without a parent
      // returns false.
      return TryRouteMessage(AValue.Parent, ref ARef);
    }
  }
}
