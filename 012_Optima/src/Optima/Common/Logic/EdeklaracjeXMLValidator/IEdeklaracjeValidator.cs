/*
 * Validates XML text for a passed object; ValidateOffline also takes the XSD text, and both return
 * a string, not a bool.
 */
using System;
using System.Runtime.InteropServices;

namespace Optima.Common.Logic.EdeklaracjeXMLValidator
{
    [ComVisible(true)]
    [Guid("87347F53-07DE-4E0F-8758-F3EE6461F4E2")]
    public interface IEdeklaracjeValidator
    {
        String Validate(string xml, Object deklaracja);
        String ValidateOffline(string xml, string xsd, object deklaracja);
    }
}
