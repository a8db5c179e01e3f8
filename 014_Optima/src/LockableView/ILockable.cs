using System;

// The controls name this interface Contracts2.ILockable (recovered under the folder name LockableView).
namespace Contracts2
{
  /// <summary>
  /// Представляет элемент, который может быть заблокирован.
  /// </summary>
  internal interface ILockable
  {
    /// <summary>
    /// Readable and writable, so a caller can save the current lock state and restore it.
    /// </summary>
    Boolean Locked { get; set; }
  }
}
