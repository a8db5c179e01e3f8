// Stands in for the DevExpress.XtraTreeList.TreeList option properties (created by overridable Create* methods).
using System.ComponentModel;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Utils;
using DevExpress.Utils.Controls;

namespace DevExpress.XtraTreeList
{
    public partial class TreeList
    {
        private TreeListOptionsBehavior optionsBehavior;
        private TreeListOptionsView optionsView;
        private TreeListOptionsSelection optionsSelection;
        private TreeListOptionsMenu optionsMenu;
        private TreeListOptionsDragAndDrop optionsDragAndDrop;
        private TreeListOptionsFind optionsFind;
        private TreeListOptionsCustomization optionsCustomization;
        private TreeListOptionsFilter optionsFilter;
        private TreeListOptionsNavigation optionsNavigation;
        private TreeListOptionsPrint optionsPrint;
        private TreeListOptionsClipboard optionsClipboard;
        private OptionsLayoutTreeList optionsLayout;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListOptionsBehavior OptionsBehavior => optionsBehavior ?? (optionsBehavior = Hook(CreateOptionsBehavior(), null));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListOptionsView OptionsView => optionsView ?? (optionsView = Hook(CreateOptionsView(), OnOptionsViewChanged));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListOptionsSelection OptionsSelection => optionsSelection ?? (optionsSelection = Hook(CreateOptionsSelection(), OnOptionsSelectionChanged));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListOptionsMenu OptionsMenu => optionsMenu ?? (optionsMenu = Hook(CreateOptionsMenu(), null));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListOptionsDragAndDrop OptionsDragAndDrop => optionsDragAndDrop ?? (optionsDragAndDrop = Hook(CreateOptionsDragAndDrop(), null));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListOptionsFind OptionsFind => optionsFind ?? (optionsFind = Hook(CreateOptionsFind(), null));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListOptionsCustomization OptionsCustomization => optionsCustomization ?? (optionsCustomization = Hook(CreateOptionsCustomization(), null));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListOptionsFilter OptionsFilter => optionsFilter ?? (optionsFilter = Hook(CreateOptionsFilter(), null));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListOptionsNavigation OptionsNavigation => optionsNavigation ?? (optionsNavigation = Hook(CreateOptionsNavigation(), null));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListOptionsPrint OptionsPrint => optionsPrint ?? (optionsPrint = Hook(CreateOptionsPrint(), null));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public TreeListOptionsClipboard OptionsClipboard => optionsClipboard ?? (optionsClipboard = Hook(CreateOptionsClipboard(), null));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)] public OptionsLayoutTreeList OptionsLayout => optionsLayout ?? (optionsLayout = Hook(CreateOptionsLayout(), null));

        protected virtual TreeListOptionsBehavior CreateOptionsBehavior() => new TreeListOptionsBehavior();
        protected virtual TreeListOptionsView CreateOptionsView() => new TreeListOptionsView();
        protected virtual TreeListOptionsSelection CreateOptionsSelection() => new TreeListOptionsSelection();
        protected virtual TreeListOptionsMenu CreateOptionsMenu() => new TreeListOptionsMenu();
        protected virtual TreeListOptionsDragAndDrop CreateOptionsDragAndDrop() => new TreeListOptionsDragAndDrop();
        protected virtual TreeListOptionsFind CreateOptionsFind() => new TreeListOptionsFind();
        protected virtual TreeListOptionsCustomization CreateOptionsCustomization() => new TreeListOptionsCustomization();
        protected virtual TreeListOptionsFilter CreateOptionsFilter() => new TreeListOptionsFilter();
        protected virtual TreeListOptionsNavigation CreateOptionsNavigation() => new TreeListOptionsNavigation();
        protected virtual TreeListOptionsPrint CreateOptionsPrint() => new TreeListOptionsPrint();
        protected virtual TreeListOptionsClipboard CreateOptionsClipboard() => new TreeListOptionsClipboard();
        protected virtual OptionsLayoutTreeList CreateOptionsLayout() => new OptionsLayoutTreeList();

        /// <summary>
        /// Only OptionsView and OptionsSelection get a Changed handler here, and the selection one
        /// is empty, so changing the other options objects updates nothing in this stub, while
        /// DevExpress's TreeList reacts to changes in its options.
        /// </summary>
        private T Hook<T>(T options, BaseOptionChangedEventHandler handler) where T : BaseOptions
        {
            if (options != null && handler != null) options.Changed += handler;
            return options;
        }
        protected virtual void OnOptionsViewChanged(object sender, BaseOptionChangedEventArgs e) => LayoutChanged();
        protected virtual void OnOptionsSelectionChanged(object sender, BaseOptionChangedEventArgs e) { }
    }
}
