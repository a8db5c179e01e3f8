using System;

namespace Optima.Common.Helpers
{
    /// <summary>
    /// Represents <see cref="EventArgs"/> for event with <see cref="ValueEventArgs{T}.Value"/>.
    /// </summary>
    /// <typeparam name="T">Type of <see cref="Value"/>.</typeparam>
    public class ValueEventArgs<T> : EventArgs
    {
        public T Value { get; private set; }

        /// <summary>
        /// Creates a new instance of <see cref="ValueEventArgs{T}"/>.
        /// </summary>
        /// <param name="passedValue"></param>
        public ValueEventArgs(T passedValue)
        {
            Value = passedValue;
        }
    }
}
