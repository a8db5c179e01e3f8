/*
 * Builds per-schema copies of one prototype configuration tree and caches them. Each copy is
 * cloned from the prototype and loses every branch whose schema flags share no bit with the
 * requested schema, plus any folders left empty. For the Admin schema, the copy is then flattened
 * so that every childless node hangs directly under the root.
 */
using System.Collections.Generic;
using System.Linq;
using Optima.Common.Logic.Helpers;
using Optima.Common.Resources;
using Optima.Common.View.ConfigTree;


namespace Optima.Common.View.ConfigTree
{
    public class ConfigTreeManager
    {
        private readonly List<ConfigurationSchema> adminOnly = new List<ConfigurationSchema>() { ConfigurationSchema.Admin };
        private readonly Dictionary<ConfigurationSchema, ConfigTreeNode> schemaCashe = new Dictionary<ConfigurationSchema, ConfigTreeNode>(15);

        private readonly ConfigTreeNode configurationRootProtoType;

        public ConfigTreeManager(ConfigTreeNode root, string companyName)
        {
            this.configurationRootProtoType = root;
            var firmaNode = root.GetNode(CfgViewPaths.Firma);            
            firmaNode.NodeName = firmaNode.NodeName + " " + companyName;            
        }

        public ConfigTreeNode GetConfigurationSchemaTree(ConfigurationSchema schema)
        {
            // Each schema is built at most once, and later calls return the same instance, so any
            // change made to a returned tree persists.
            if (!schemaCashe.ContainsKey(schema))
            {
                ConfigTreeNode configTree = (ConfigTreeNode)configurationRootProtoType.Clone();                
                // Cloning rebuilds NodeName from the path, so without this copy the company suffix
                // added in the constructor would be lost.
                configTree.GetNode(CfgViewPaths.Firma).NodeName = configurationRootProtoType.GetNode(CfgViewPaths.Firma).NodeName;
                RemoveDisabledFolders(configTree, schema);

                if (adminOnly.Contains(schema))
                {
                    ReorderAdmin(configTree);
                }

                schemaCashe.Add(schema, configTree);
            }
            return schemaCashe[schema];
        }

        private void ReorderAdmin(ConfigTreeNode node)
        {
            // The children are copied first because Nodes is cleared and then refilled with the
            // flattened nodes.
            var sub = new Dictionary<string, ConfigTreeNode>(node.Nodes);
            node.Nodes.Clear();
            foreach (var c in sub)
            {
                ReoderAdmin(node, c.Value);
            }
        }

        private void ReoderAdmin(ConfigTreeNode newNode, ConfigTreeNode n)
        {
            if (n.HasNodes)
            {
                foreach (var c in n.Nodes)
                {
                    ReoderAdmin(newNode, c.Value);
                }
            }
            else
            {
                // Childless nodes are re-added under the root, keyed by their path, while the
                // folders between them and the root are dropped.
                newNode.AddNode(n);
            }
        }


        private void RemoveDisabledFolders(ConfigTreeNode configTree, ConfigurationSchema schema)
        {
            // ToArray collects the keys before any removal, because a Dictionary cannot be changed
            // while it is being enumerated.
            foreach (var key in configTree.Nodes.Where(n => (n.Value.Schemas & schema) == 0).Select(kvp => kvp.Key).ToArray())
            {
                configTree.Nodes.Remove(key);
            }

            foreach (var n in configTree.Nodes)
            {
                RemoveDisabledFolders(n.Value, schema);
            }

            // This step runs after the recursion, so a folder whose children were all pruned is
            // removed as well, while leaf containers and nodes that have a view are kept.
            foreach (var key in configTree.Nodes.Where(s => !s.Value.HasNodes && s.Value.ViewId == ViewId.Undefined && s.Value.ConfigTreeNodeType != ConfigTreeNodeType.LeafContainer).Select(s => s.Key).ToArray())
            {
                configTree.Nodes.Remove(key);
            }
        }
    }
}
