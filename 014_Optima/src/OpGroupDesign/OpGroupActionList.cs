/*
 * Supplies the design-time smart-tag panel for an OpGroup component. GetSortedActionItems lists
 * nine property items, and the designer binds each item by name to the same-named public property
 * of this list. Each property reads straight from the wrapped OpGroup and writes through
 * PropertySetter.SetPropertyValue, naming the target property as a string. The item names, the
 * properties here and the OpGroup property names must all match.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using PropertyHelpers;

namespace OpGroupDesign {
    #region OpGroupDesigner

    [Localizable(false)]
    internal class OpGroupActionList : DesignerActionList {
        /// <summary>
        /// Stays null when the component is not an OpGroup; the properties below assume it is set.
        /// </summary>
        private readonly OpGroup _opGroup = null;

        internal OpGroupActionList(IComponent component)
            : base(component) {
            // Uses "as" rather than a cast, so a component of another type yields null instead of
            // throwing.
            _opGroup = component as OpGroup;
        }
        public override DesignerActionItemCollection GetSortedActionItems() {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            // With no OpGroup, the collection stays empty and the panel shows no items.
            if (_opGroup != null) {
                // The first argument is the member name the designer looks up on this list; the
                // second is the display text, here the same string.
                items.Add(new DesignerActionPropertyItem("CollapsingEnabled", "CollapsingEnabled"));
                items.Add(new DesignerActionPropertyItem("SeparateExtraordinaryUncollapsibleArea", "SeparateExtraordinaryUncollapsibleArea"));
                items.Add(new DesignerActionPropertyItem("ShowAnimation", "ShowAnimation"));
                items.Add(new DesignerActionPropertyItem("ShowUncollapsibleAreaSeparatorInDesign", "ShowUncollapsibleAreaSeparatorInDesign"));
                items.Add(new DesignerActionPropertyItem("TopDownCollapse", "TopDownCollapse"));
                items.Add(new DesignerActionPropertyItem("UncollapsibleAreaAlwaysAtTheBottom", "UncollapsibleAreaAlwaysAtTheBottom"));

                // The check-related items follow the collapse items, and Checked is listed before
                // CheckGroupMode, unlike the order of the properties below.
                items.Add(new DesignerActionPropertyItem("CheckGroup", "CheckGroup"));
                items.Add(new DesignerActionPropertyItem("Checked", "Checked"));
                items.Add(new DesignerActionPropertyItem("CheckGroupMode", "CheckGroupMode"));

            }
            return items;
        }

        public bool CollapsingEnabled {
            get { return _opGroup.CollapsingEnabled; }
            set {
                // The OpGroup property is named by string, so renaming it on OpGroup is not caught
                // by the compiler.
                PropertySetter.SetPropertyValue(_opGroup, "CollapsingEnabled", value);
            }
        }
        public bool SeparateExtraordinaryUncollapsibleArea {
            get { return _opGroup.SeparateExtraordinaryUncollapsibleArea; }
            set {
                PropertySetter.SetPropertyValue(_opGroup, "SeparateExtraordinaryUncollapsibleArea", value);
            }
        }
        public bool ShowAnimation {
            get { return _opGroup.ShowAnimation; }
            set {
                PropertySetter.SetPropertyValue(_opGroup, "ShowAnimation", value);
            }
        }
        public bool ShowUncollapsibleAreaSeparatorInDesign {
            get { return _opGroup.ShowUncollapsibleAreaSeparatorInDesign; }
            set {
                PropertySetter.SetPropertyValue(_opGroup, "ShowUncollapsibleAreaSeparatorInDesign", value);
            }
        }
        public bool TopDownCollapse {
            get { return _opGroup.TopDownCollapse; }
            set {
                PropertySetter.SetPropertyValue(_opGroup, "TopDownCollapse", value);
            }
        }
        public bool UncollapsibleAreaAlwaysAtTheBottom {
            get { return _opGroup.UncollapsibleAreaAlwaysAtTheBottom; }
            set {
                PropertySetter.SetPropertyValue(_opGroup, "UncollapsibleAreaAlwaysAtTheBottom", value);
            }
        }

        public bool CheckGroup {
            get {
                return _opGroup.CheckGroup;
            }
            set {
                PropertySetter.SetPropertyValue(_opGroup, "CheckGroup", value);
            }
        }
        /// <summary>
        /// The only item that is not a bool.
        /// </summary>
        public CheckGroupMode CheckGroupMode {
            get {
                return _opGroup.CheckGroupMode;
            }
            set {
                PropertySetter.SetPropertyValue(_opGroup, "CheckGroupMode", value);
            }
        }
        public bool Checked {
            get {
                return _opGroup.Checked;
            }
            set {
                PropertySetter.SetPropertyValue(_opGroup, "Checked", value);
            }
        }
    }

    #endregion
}
