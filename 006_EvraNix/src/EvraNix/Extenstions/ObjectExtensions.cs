using System;

namespace EvraNix.Extenstions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// The value itself, or DBNull for a null, as an SQL parameter value.
        /// </summary>
        public static object GetObjectOrDBNull(this object value)
        {
            return value ?? DBNull.Value;
        }
    }
}
