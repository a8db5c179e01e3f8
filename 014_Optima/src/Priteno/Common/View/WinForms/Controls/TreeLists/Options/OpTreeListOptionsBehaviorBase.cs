/*
 * Behavior options for the custom tree list. They give several base DevExpress options different
 * defaults (no automatic column population, service columns on, no node resizing, no expand on
 * double click) and add flags for full-expand mode, check modes, summaries, refresh, sorting and
 * per-action permissions. Most added flags are plain stored values that this class does not act
 * on. A few setters cascade: FullExpandMode writes AllowExpandOnDblClick and the owning tree
 * list's ShowButtons, CheckMode writes AllowIndeterminateCheckState, and
 * AllowRecursiveNodeChecking rewrites CheckMode. The tree list given to the constructor is kept so
 * these setters can reach its view options.
 */
using DevExpress.XtraTreeList;
using Priteno.Common.View.WinForms.ViewResources;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Optima.Common.View.WinForms.Controls.TreeLists.Options;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using TreeListNodeCheckMode = Optima.Common.View.WinForms.Controls.TreeLists.TreeListNodeCheckMode;
namespace Priteno.Common.View.WinForms.Controls.TreeLists.Options
{
    public class OpTreeListOptionsBehaviorBase : TreeListOptionsBehavior
    {
        private bool _isFullExpandMode;
        private bool _allowSummaries;
        /// <summary>
        /// The owning tree list, also handed to the base constructor; FullExpandMode dereferences
        /// it.
        /// </summary>
        private readonly OpTreeListBase _treeList;
        private TreeListNodeCheckMode _checkMode;
        private bool _sortByFirstColumnWhenNoSorting = false;
        private bool _expandAllAfterRefresh = false;
        private bool _allowAdd = true;
        private bool _allowAdditional = true;
        private bool _allowDelete = true;
        private bool _allowEdit = true;
        private bool _allowAccept = true;
        private bool _allowSelection = true;
        private bool _allowClone = true;
        private bool _allowView = true;
        private bool _allowResetLayout = true;
        private bool _autoFocusNewNodeLight = false;
        /// <summary>
        /// The values assigned to the base overrides equal the DefaultValue declared on each
        /// override, so the designer writes out none of them unless they are changed.
        /// </summary>
        public OpTreeListOptionsBehaviorBase(OpTreeListBase treeList) : base(treeList)
        {
            _isFullExpandMode = false;
            _allowSummaries = true;
            _treeList = null;
            _checkMode = TreeListNodeCheckMode.Standard;
            _sortByFirstColumnWhenNoSorting = false;
            _expandAllAfterRefresh = false;
            _allowAdd = true;
            _allowAdditional = true;
            _allowDelete = true;
            _allowEdit = true;
            _allowAccept = true;
            _allowSelection = true;
            _allowClone = true;
            _allowView = true;
            _allowResetLayout = true;
            _autoFocusNewNodeLight = false;
            _treeList = treeList;
            AutoPopulateColumns = false;
            PopulateServiceColumns = true;
            ResizeNodes = false;
            AllowExpandOnDblClick = false;
        }

        /// <summary>
        /// Turning the mode on disables double-click expansion and hides the expand buttons;
        /// turning it off restores both. The early return means setting the same value again does
        /// not overwrite a ShowButtons value changed elsewhere. The setter itself expands no nodes,
        /// and it needs a non-null tree list.
        /// </summary>
        [DefaultValue(false)]
        [Description("Czy wszystkie węzły powinny być rozwinięte przez cały czas")]
        [NotifyParentProperty(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public virtual bool FullExpandMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isFullExpandMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_isFullExpandMode == value)
                    return;

                _isFullExpandMode = value;
                AllowExpandOnDblClick = !value;
                _treeList.OptionsView.ShowButtons = !value;
            }
        }

        /// <summary>
        /// Stored only, with no change notification and no effect inside this class.
        /// </summary>
        [Description("Lighter wersion of AutoFocusNewNode. Does not cause recalculating ViewInfo.")]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool AutoFocusNewNodeLight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _autoFocusNewNodeLight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _autoFocusNewNodeLight = value; }
        }

        /// <summary>
        /// A plain stored flag; the setter triggers nothing here.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(true)]
        [Description("Czy w menu widoczne są opcje wiersz sum")]
        [NotifyParentProperty(true)]
        public virtual bool AllowSummaries
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowSummaries; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _allowSummaries = value; }
        }

        /// <summary>
        /// This and the following Allow* permission flags all start true and are stored without
        /// notification or any effect inside this class. A change matters only to code that reads
        /// the flag afterwards.
        /// </summary>
        [Description("Gets or sets if end user can add items")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public virtual bool AllowAddItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowAdd; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowAdd = value;
            }
        }

        [Description("Gets or sets if end user can add serial items")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public virtual bool AllowAddSerial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowAdditional; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowAdditional = value;
            }
        }

        [Description("Gets or sets if end user can delete items")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public virtual bool AllowDeleteItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowDelete; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowDelete = value;
            }
        }

        [Description("Gets or sets if end user can edit items")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public virtual bool AllowEditItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowEdit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowEdit = value;
            }
        }

        [Description("Gets or sets if end user can accept row by double click or press ENTER key")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public virtual bool AllowAcceptItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowAccept; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowAccept = value;
            }
        }

        [Description("Gets or sets if end user can select items")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public virtual bool AllowSelectItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowSelection; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowSelection = value;
            }
        }

        [Description("Gets or sets if end user can clone items")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public virtual bool AllowCloneItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowClone; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowClone = value;
            }
        }

        [Description("Gets or sets if end user can view items")]
        [DefaultValue(true)]
        [NotifyParentProperty(true)]
        public virtual bool AllowItemPreview
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowView; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowView = value;
            }
        }

        [DefaultValue(true)]
        [Description("Gets or sets if end user can reset layout")]
        [NotifyParentProperty(true)]
        public virtual bool AllowResetLayout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allowResetLayout; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _allowResetLayout = value;
            }
        }

        /// <summary>
        /// Only CascadeCheckWithIndeterminateState turns AllowIndeterminateCheckState on; every
        /// other mode turns it off. The flag is reassigned on every set, even when the mode is
        /// unchanged. This setter does not touch AllowRecursiveNodeChecking.
        /// </summary>
        [DefaultValue(TreeListNodeCheckMode.Standard)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("Tryb zaznaczania")]
        public virtual TreeListNodeCheckMode CheckMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _checkMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _checkMode = value;
                AllowIndeterminateCheckState = _checkMode == TreeListNodeCheckMode.CascadeCheckWithIndeterminateState;
            }
        }

        /// <summary>
        /// Keeps CheckMode in step with recursive checking. True selects
        /// CascadeCheckWithAutoCheckParent, which also clears the indeterminate state. False
        /// reverts to Standard only when the mode was CascadeCheckWithAutoCheckParent. For example,
        /// with CascadeCheckWithIndeterminateState, setting false leaves the mode and the
        /// indeterminate state unchanged.
        /// </summary>
        public override bool AllowRecursiveNodeChecking
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.AllowRecursiveNodeChecking;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.AllowRecursiveNodeChecking = value;
                if (value)
                    CheckMode = TreeListNodeCheckMode.CascadeCheckWithAutoCheckParent;
                else if (CheckMode == TreeListNodeCheckMode.CascadeCheckWithAutoCheckParent)
                    CheckMode = TreeListNodeCheckMode.Standard;
            }
        }

        /// <summary>
        /// Stored only; nothing in this class reads it.
        /// </summary>
        [Description("Gets or sets if nodes are expanded after refresh")]
        [DefaultValue(false)]
        public bool ExpandAllAfterRefresh
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _expandAllAfterRefresh; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _expandAllAfterRefresh = value; }
        }

        /// <summary>
        /// This and the ResizeNodes, AllowExpandOnDblClick and PopulateServiceColumns overrides
        /// only redeclare defaults that match the constructor; get and set pass straight through to
        /// the base.
        /// </summary>
        [DefaultValue(false)]
        public override bool AutoPopulateColumns
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.AutoPopulateColumns;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.AutoPopulateColumns = value;
            }
        }

        [DefaultValue(false)]
        public override bool ResizeNodes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.ResizeNodes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.ResizeNodes = value;
            }
        }

        /// <summary>
        /// FullExpandMode also writes this property, so a value set directly is replaced the next
        /// time FullExpandMode changes.
        /// </summary>
        [DefaultValue(false)]
        public override bool AllowExpandOnDblClick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.AllowExpandOnDblClick;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.AllowExpandOnDblClick = value;
            }
        }

        [DefaultValue(true)]
        public override bool PopulateServiceColumns
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.PopulateServiceColumns;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.PopulateServiceColumns = value;
            }
        }

        /// <summary>
        /// Stored only; sorting by the first column is not applied inside this class.
        /// </summary>
        [Description("Gets or sets whether sort automatically by first column when there is no sorting")]
        [DefaultValue(false)]
        public virtual bool SortByFirstColumnWhenNoSorting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _sortByFirstColumnWhenNoSorting; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _sortByFirstColumnWhenNoSorting = value; }
        }
    }
}
