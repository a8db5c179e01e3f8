/*
 * Empty serializable class implementing ISaveResult; it holds no state itself.
 */
namespace TorvoVel.Main.Implementation
{
    [System.Serializable]
    public class SaveResult : ISaveResult
    {
    }
}
