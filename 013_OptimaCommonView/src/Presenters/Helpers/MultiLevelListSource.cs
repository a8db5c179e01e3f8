/*
 * ArrayList that also stores whether its items carry generated keys, a flag set at construction
 * and exposed read-only.
 */
using System.Collections;

namespace Optima.Common.View.Presenters.Helpers
{
    /// <summary>
    /// Źródło danych dla ośrodków z wielopoziomową hierarchią
    /// </summary>
    public class MultiLevelListSource : ArrayList
    {
        private readonly bool generateKeys;

        public MultiLevelListSource(bool useGeneratedKeys)
        {
            generateKeys = useGeneratedKeys;
        }

        public MultiLevelListSource(ICollection c, bool useGeneratedKeys) : base(c)
        {
            generateKeys = useGeneratedKeys;
        }

        public MultiLevelListSource(int capacity, bool useGeneratedKeys) : base(capacity)
        {
            generateKeys = useGeneratedKeys;
        }

        /// <summary>
        /// MultiLevelListSourceHelper sets this from its generateKeys argument.
        /// </summary>
        public bool UseGeneratedKeys => generateKeys;
    }
}
