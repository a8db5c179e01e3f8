/*
 * Collects configuration tree entries keyed by path and links them into one tree on the first
 * BuildTree call. Every public Register overload passes to the private Register. A false boolean
 * drops the entry, and a predicate puts the entry into a container that holds the conditional
 * entries for that path. All registration must finish before the first build, because the built
 * root is kept and returned from then on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Optima.Common.View.Definicje;

namespace Optima.Common.View.ConfigTree {
	public class ConfigTreeBuilder : IConfigTreeBuilder, IEqualityComparer<ConfigTreeNode> {
		/// <summary>
		/// SubPaths are keys
		/// </summary>
		readonly SortedDictionary<string, ConfigTreeNode> nodesDict;
		ConfigTreeNode root;

		public ConfigTreeBuilder() {
			this.nodesDict = new SortedDictionary<string, ConfigTreeNode>();
		}

		public void Register(ViewId viewId, string path, string name, string description, Optima.Common.ConfigurationSchema schemas) {
			this.Register(path, viewId, name, description, schemas, null, null);
		}

		public void Register(ViewId viewId, string path, string name, string description, Optima.Common.ConfigurationSchema schemas, object parameter) {
			this.Register(path, viewId, name, description, schemas, null, parameter);
		}

		public void Register(ViewId viewId, string path, string name, string description, Optima.Common.ConfigurationSchema schemas, Func<bool> predicate, object parameter) {
			this.Register(path, viewId, name, description, schemas, predicate, parameter);
		}

		public void Register(ViewId viewId, string path, string name, string description, Optima.Common.ConfigurationSchema schemas, Func<bool> predicate) {
			this.Register(path, viewId, name, description, schemas, predicate, null);
		}

		public void Register(ViewId viewId, string path, string name, string description, Optima.Common.ConfigurationSchema schemas, bool predicate) {
			if (predicate) {
				this.Register(path, viewId, name, description, schemas, null, null);
			}
		}

		public void Register(ViewId viewId, string path, string name, string description, Optima.Common.ConfigurationSchema schemas, bool predicate, object parameter) {
			if (predicate) {
				this.Register(path, viewId, name, description, schemas, null, parameter);
			}
		}

		/// <summary>
		/// A null predicate replaces whatever is stored at the path, including a container. With a
		/// predicate, the stored entry must be absent or already a container, or the cast below
		/// throws.
		/// </summary>
		void Register(string path, ViewId viewId, string name, string description, Optima.Common.ConfigurationSchema schemas, Func<bool> predicate, object parameter) {
			if (predicate == null) {
				this.nodesDict[path] = this.CreateNode(viewId, path, name, description, schemas, parameter);

			} else {
				if (!this.nodesDict.ContainsKey(path)) {
					this.nodesDict[path] = new ConfigTreeLeafContainer(path, schemas);
				}

				((ConfigTreeLeafContainer)this.nodesDict[path]).Leafs.Add(
					this.CreateNode(viewId, path, name, description, schemas, parameter),
					predicate);
			}
		}

		/// <summary>
		/// The dictionary sorts by path, so a prefix such as A comes before A\B and parents are
		/// normally attached before their children. Only the first entry becomes the root, and an
		/// empty builder returns null.
		/// </summary>
		public ConfigTreeNode BuildTree() {
			if (this.root == null) {
				foreach (var node in this.nodesDict) {
					var parent = this.FindParent(node.Value);

					if (parent == null) {
						this.root = node.Value;
						this.root.SetRoot();
					} else {
						parent.AddNode(node.Value);
					}
				}
			}

			return this.root;
		}

		ConfigTreeNode FindParent(ConfigTreeNode node) {
			if (root == null)
				return null;

			return this.FindParent(node, root);
		}

		/// <summary>
		/// Descends into the first child whose subpath prefixes the folder. For folder A\B\C, a
		/// child A\B is entered, and if none of its subpaths match, A\B becomes the parent.
		/// </summary>
		ConfigTreeNode FindParent(ConfigTreeNode node, ConfigTreeNode root) {
			var subpath = root.SubPaths.FirstOrDefault(path => IsSubpath(node.Folder, path));

			if (String.IsNullOrEmpty(subpath))
				return root;

			return this.FindParent(node, root.GetNode(subpath));
		}

		static bool IsSubpath(string path, string subpath) {
			if (String.IsNullOrEmpty(path) || String.IsNullOrEmpty(subpath))
				return false;

			// Empty entries are dropped, so \A\B\ matches A\B. Whole segments are compared, so
			// A\BC is not under A\B, and a path with fewer segments fails the comparison.
			var pathArray = path.Split(new [] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
			var subpathArray = subpath.Split(new [] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

			return pathArray.Take(subpathArray.Length).SequenceEqual(subpathArray);
		}

		ConfigTreeNode CreateNode(ViewId viewId, string path, string name, string description, Optima.Common.ConfigurationSchema schemas, object parameter) {
			// ViewId.None gives a plain folder node, and any other id gives a leaf holding the
			// view id and parameter.
			if (viewId == ViewId.None) {
				return new ConfigTreeNode(path, name, description, schemas);
			} else {
				return new ConfigTreeLeaf(viewId, path, name, description, schemas, parameter);
			}
		}

		/// <summary>
		/// Nodes are equal when their Path strings match exactly, with case counted.
		/// </summary>
		bool IEqualityComparer<ConfigTreeNode>.Equals(ConfigTreeNode x, ConfigTreeNode y) {
			return x.Path.Equals(y.Path);
		}

		int IEqualityComparer<ConfigTreeNode>.GetHashCode(ConfigTreeNode obj) {
			return obj.Path.GetHashCode();
		}
	}
}
