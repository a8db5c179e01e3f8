/*
 * Splits the stored views into two lazily filtered sequences, one to initialize before loading and
 * one after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optima.Common.View;

namespace ViewLoading {
    internal class InitialableViewList : List<IInitialableView>
    {
        public IEnumerable<IInitialableView> GetPreLoadViews() => this.Where<IInitialableView>((Func<IInitialableView, bool>) (v =>
        {
            // Views that are not load sensitive never initialize before load.
            if (!(v is ILoadSensitiveInitialableView initialableView))
                return false;
            return initialableView.InitializeBeforeLoad;
        }));

        public IEnumerable<IInitialableView> GetPostLoadViews() => this.Where<IInitialableView>((Func<IInitialableView, bool>) (v =>
        {
            // They always initialize after load instead, while a load-sensitive view can land in
            // both sequences, one or neither, by its two flags.
            if (!(v is ILoadSensitiveInitialableView initialableView))
                return true;
            return initialableView.InitializeAfterLoad;
        }));
  }

}
