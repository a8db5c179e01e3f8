/*
 * Builds a mailbox folder tree in which each node holds its children in a list and keeps only a
 * weak link to its parent. Children are found or added by exact name, and a replacement node can
 * take over an existing child's subtree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace MailClient
{
	[DebuggerDisplay("MFLID={MFLID}, serverPath={ServerPath}, UIdValidity={UIdValidity}, Name={Name}, Matched={Matched} ")]
	public class ImapMailBoxNode : ImapMailBox
	{
		/// <summary>
		/// Weak, so Parent yields null once the parent has been collected.
		/// </summary>
		private WeakReference parent;

		public new ImapMailBoxNode Parent
		{
			get
			{
				if (parent == null)
					return null;
				return (ImapMailBoxNode)parent.Target;
			}
			set
			{
				if (value == null)
					parent = null;
				else
				{
					parent = new WeakReference(value);
				}
			}
		}
		public ImapMailBoxNode GetOrCreateClild(string Name)
		{
			foreach (ImapMailBoxNode node in ChildNodes)
				if (node.Name == Name)
					return node;

			ImapMailBoxNode newNode = new ImapMailBoxNode();
			newNode.Parent = this;
			newNode.Name = Name;
			this.ChildNodes.Add(newNode);
			return newNode;
		}

		public void UpdateOrCreateChildNode(ImapMailBoxNode newNode)
		{
			// newNode takes over the children of the old or freshly made child; its own children
			// are detached and dropped.
			ImapMailBoxNode oldNode = GetOrCreateClild(newNode.Name);
			foreach (var node in newNode.ChildNodes)
				node.Parent = null;
			newNode.ChildNodes = oldNode.ChildNodes;
			foreach (var node in newNode.ChildNodes)
				node.Parent = newNode;
			this.ChildNodes.Remove(oldNode);
			newNode.Parent = this;
			this.ChildNodes.Add(newNode);
		}

		public override int Subscribe
		{
			get
			{
				return base.Subscribe;
			}
			set
			{
				base.Subscribe = value;
				// Zero clears all descendants, since each child's setter repeats this step; any
				// other value sets the parent to 1, and that climbs to the root.
				if (value == 0)
				{
					foreach (ImapMailBoxNode node in this.ChildNodes)
						node.Subscribe = 0;
				}
				else
				{
					if (Parent != null)
						Parent.Subscribe = 1;
				}
			}
		}

		public List<ImapMailBoxNode> ChildNodes = new List<ImapMailBoxNode>();
	}
}
