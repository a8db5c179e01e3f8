/*
 * The three XML-DSig signature placements, enveloped, enveloping and detached, numbered 0 to 2.
 */
namespace Sign.Xades.Common
{
    public enum XmlDsigSignatureFormat
    {
        Enveloped,
        Enveloping,
        Detached
    }
}
