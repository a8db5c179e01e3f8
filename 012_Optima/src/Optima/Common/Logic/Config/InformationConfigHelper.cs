/*
 * Declares an empty class with no fields, methods or state.
 */
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Config;

public class InformationConfigHelper
{
    
}
