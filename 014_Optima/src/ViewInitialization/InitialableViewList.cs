/*
 * Splits a list of initializable views into those to initialize before load and those to
 * initialize after load. Views that do not implement ILoadSensitiveInitialableView appear only in
 * the after-load set. A load-sensitive view with both flags set appears in both sets.
 */
using System.Collections.Generic;
using System.Linq;
using Optima.Common.View;

namespace ViewInitialization
{
    internal class InitialableViewList : List<IInitialableView>
    {
        #region Public area
        #region Methods
        #region Public
        /// <summary>
        /// The results are evaluated lazily, so they reflect the list's contents at the time of
        /// enumeration.
        /// </summary>
        public IEnumerable<IInitialableView> GetInitializeBeforeLoadViews()
        {
            return this.Where(v => v is ILoadSensitiveInitialableView && ((ILoadSensitiveInitialableView)v).InitializeBeforeLoad);
        }

        public IEnumerable<IInitialableView> GetInitializeAfterLoadViews()
        {
            return this.Where(v => !(v is ILoadSensitiveInitialableView) || ((ILoadSensitiveInitialableView)v).InitializeAfterLoad);
        }
        #endregion
        #endregion
        #endregion
    }
}
