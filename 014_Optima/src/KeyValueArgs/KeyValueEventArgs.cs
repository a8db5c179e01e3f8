using System;

namespace KeyValueArgs
{
  /// <summary>
  /// Аргументы события, содержащие ключ.
  /// </summary>
  internal class KeyValueEventArgs : EventArgs
  {
    private Object _key;

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="KeyValueEventArgs" /> .
    /// </summary>
    public KeyValueEventArgs()
    { }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="KeyValueEventArgs" /> с указанным ключом.
    /// </summary>
    /// <param name="key">Ключ.</param>
    public KeyValueEventArgs(Object key)
    {
      _key = key;
    }

    /// <summary>
    /// Ключ.
    /// </summary>
    public Object Key
    {
      get { return _key; }
      // The key can be replaced after construction, for example by a handler. It stays null when
      // the parameterless constructor is used and nothing sets it.
      set { _key = value; }
    }
  }
}
