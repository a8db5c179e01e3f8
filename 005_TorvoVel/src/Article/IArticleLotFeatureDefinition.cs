/*
 * Lot feature definition made of a code, a display flag and a string value, all read-write.
 */
namespace TorvoVel.Article
{
    public interface IArticleLotFeatureDefinition
    {
        string Code { get; set; }
        bool IsDisplayed { get; set; }
        string Value { get; set; }
    }
}
