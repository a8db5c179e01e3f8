using System;

namespace Optima.Common.View.ConfigTree
{
	/// <summary>
	///  Typ węzła drzewa definicji
	/// </summary>
  [Serializable]
  public enum ConfigTreeNodeType
  {
	/// <summary>
	/// Element główny
	/// </summary>
	Root,
	/// <summary>
	/// Folder 
	/// </summary>
    Folder,
	/// <summary>
	/// Okno 
	/// </summary>
    Leaf,
    /// <summary>
    /// Leaf node that can also hold other nodes.
    /// </summary>
    LeafContainer
  }
}
