/*
 * Configuration entry keyed by Code that carries two nullable ints, a nullable float and two
 * strings.
 */
namespace TorvoVel.Configuration
{
    public interface IConfiguration
    {
        string Code { get; set; }
        int? IntValue { get; set; }
        int? IntValue2 { get; set; }
        float? NumericValue { get; set; }
        string StringValue { get; set; }
        string StringValue2 { get; set; }
    }
}
