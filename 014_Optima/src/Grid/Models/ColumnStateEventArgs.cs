/*
 * Carries three HookType values inside an EventArgs. Each value starts at the enum's default and
 * is read or replaced through its own get/set method pair.
 */
using System;

namespace Grid.Models
{
    /// <summary>
    /// The three values are independent, so setting one leaves the other two unchanged.
    /// </summary>
    internal class ColumnStateEventArgs : EventArgs
    {
        private StateDefinitions.HookType first;
        private StateDefinitions.HookType second;
        private StateDefinitions.HookType third;
        public ColumnStateEventArgs()
        {
            // These assignments give the same values the fields would hold without them.
            this.first = default(StateDefinitions.HookType);
            this.second = default(StateDefinitions.HookType);
            this.third = default(StateDefinitions.HookType);
        }

        /// <summary>
        /// SpecialName only sets a metadata flag; the methods are still called as ordinary methods.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public StateDefinitions.HookType GetFirst() => first;
        [System.Runtime.CompilerServices.SpecialName]
        public void SetFirst(StateDefinitions.HookType value) => first = value;
        [System.Runtime.CompilerServices.SpecialName]
        public StateDefinitions.HookType GetSecond() => second;
        [System.Runtime.CompilerServices.SpecialName]
        public void SetSecond(StateDefinitions.HookType value) => second = value;
        [System.Runtime.CompilerServices.SpecialName]
        public StateDefinitions.HookType GetThird() => third;
        [System.Runtime.CompilerServices.SpecialName]
        public void SetThird(StateDefinitions.HookType value) => third = value;
    }
}
