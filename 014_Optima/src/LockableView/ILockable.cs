using System;

namespace LockableView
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
