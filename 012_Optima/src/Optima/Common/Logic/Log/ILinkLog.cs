
/*
 * Appends a typed log entry with an open-link action and returns a bool.
 */
namespace Optima.Common.Logic.Log
{
  public interface ILinkLog
  {
    bool AppendLink(EventType type, string description, System.Action openLink);
  }
}
