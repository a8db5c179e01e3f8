/*
 * Holds one node in a tree of named boolean flags with a display description, and children added
 * through the mutable Nodes collection. Values packs a node as a description, value, name row.
 * UpdateNodesAccessibility overwrites flags across the whole subtree from a name-to-bool
 * dictionary.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Settings.Customization {
	public class TabPageNode {
		private string m_name;
		private string m_description;
		private bool m_value;
		private ICollection<TabPageNode> m_nodes;

		public TabPageNode(string name, string description, bool value) {
			m_name = name;
			m_description = description;
			m_value = value;
			m_nodes = new List<TabPageNode>();
		}

		public string Name { get { return m_name; } }

		public string Description { get { return m_description; } }
		public bool Value { get { return m_value; } }

		public ICollection<TabPageNode> Nodes { get { return m_nodes; } }

		public object[] Values {
			get { return new object[]{m_description, m_value, m_name};
			}
		}

		public override string ToString() {
			return m_description;
		}

		public void UpdateNodesAccessibility(Dictionary<string, bool> dictionary) {
			UpdateNodesAccessibilityHelper(this, dictionary);
		}

		private void UpdateNodesAccessibilityHelper(TabPageNode node, Dictionary<string, bool> dictionary) {
			// Names missing from the dictionary keep their value; the starting node is updated
			// too.
			if (dictionary.ContainsKey(node.m_name)) {
				node.m_value = dictionary[node.m_name];
			}

			foreach (TabPageNode childNode in node.m_nodes) {
				UpdateNodesAccessibilityHelper(childNode, dictionary);
			}
		}
	}
}
