/*
 * A DevExpress DXMenuItem subclass with no added behaviour; its four constructors pass any
 * caption, click handler and image straight to the matching base constructors.
 */
using System;
using System.Drawing;
using DevExpress.Utils.Menu;

namespace Optima.Common.View.WinForms.Components {
    public class OpMenuItem : DXMenuItem {
        public OpMenuItem() {}

        public OpMenuItem(string caption) : base(caption) {}

        public OpMenuItem(string caption, EventHandler click) : base(caption, click) {}

        public OpMenuItem(string caption, EventHandler click, Image image) : base(caption, click, image) {}
    }
}
