/*
 * Registers configuration tree entries by ViewId, path, name, description and ConfigurationSchema.
 * The six overloads add an optional parameter object and an optional predicate.
 */
using System;
using Optima.Common.Enums;

namespace Optima.Common.View
{
    public interface IConfigTreeBuilder
    {
        void Register(ViewId viewId, String path, String name, String description, ConfigurationSchema schemas);
        void Register(ViewId viewId, String path, String name, String description, ConfigurationSchema schemas, Object parameter);
        /// <summary>
        /// Func&lt;Boolean&gt; passes the predicate as a delegate the builder can call, whereas the
        /// Boolean overloads take a value the caller has already computed.
        /// </summary>
        void Register(ViewId viewId, String path, String name, String description, ConfigurationSchema schemas, Func<Boolean> predicate);
        void Register(ViewId viewId, String path, String name, String description, ConfigurationSchema schemas, Func<Boolean> predicate, Object parameter);
        void Register(ViewId viewId, String path, String name, String description, ConfigurationSchema schemas, Boolean predicate);
        void Register(ViewId viewId, String path, String name, String description, ConfigurationSchema schemas, Boolean predicate, Object parameter);
    }
}
