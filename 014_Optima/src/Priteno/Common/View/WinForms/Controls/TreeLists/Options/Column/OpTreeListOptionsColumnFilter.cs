/*
 * Filter options that let a column pin its auto-filter condition. While
 * AutoFilterConditionOverride is anything other than Default, writes to AutoFilterCondition are
 * dropped, so the pinned value survives later assignments. DefaultAutoFilterCondition holds a
 * baseline that the current condition follows as long as nobody has moved it away from that
 * baseline. Assign copies both extra fields together with the base options inside one update
 * batch.
 */
using DevExpress.XtraTreeList.Columns;
using Optima.Common.Helpers;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Optima.Common.View.WinForms.Controls.TreeLists.Options;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpTreeListColumn = Optima.Common.View.WinForms.Controls.OpTreeListColumn;
namespace Priteno.Common.View.WinForms.Controls.TreeLists.Options.Column
{
    public class OpTreeListOptionsColumnFilter : TreeListOptionsColumnFilter
    {
        private AutoFilterCondition _autoFilterConditionOverride;
        private AutoFilterCondition _defaultAutoFilterCondition;

        /// <summary>
        /// Filtering starts disabled; the hidden AllowFilter override declares the same false
        /// default.
        /// </summary>
        public OpTreeListOptionsColumnFilter(OpTreeListColumn column) : base(column)
        {
            _autoFilterConditionOverride = AutoFilterCondition.Default;
            _defaultAutoFilterCondition = AutoFilterCondition.Default;
            AllowFilter = false;
        }

        [DefaultValue(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool AllowFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return base.AllowFilter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { base.AllowFilter = value; }
        }

        /// <summary>
        /// A non-Default value is pushed into the base condition immediately. Setting Default again
        /// only removes the pin: the base condition keeps the last pinned value until the next
        /// write to AutoFilterCondition.
        /// </summary>
        [DefaultValue(AutoFilterCondition.Default)]
        [Description("Ustawienie tej właściwości na wartość inną niż Default spowoduje ustawienie AutoFilterCondition na tą wartość oraz zignorowanie globalnych ustawień filtra (zawiera / zaczyna się od)")]
        public AutoFilterCondition AutoFilterConditionOverride
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _autoFilterConditionOverride; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _autoFilterConditionOverride = value;
                if (_autoFilterConditionOverride != AutoFilterCondition.Default)
                {
                    base.AutoFilterCondition = value;
                }
            }
        }

        public override AutoFilterCondition AutoFilterCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.AutoFilterCondition;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Example: with the override set to Contains, assigning Equals is ignored and the
                // getter still returns Contains.
                if (AutoFilterConditionOverride == AutoFilterCondition.Default)
                {
                    base.AutoFilterCondition = value;
                }
            }
        }

        /// <summary>
        /// These two methods follow the ShouldSerialize&lt;Property&gt;/Reset&lt;Property&gt;
        /// naming that the designer looks up by name. Both delegate through reflection to the
        /// same-named methods declared on TreeListOptionsColumnFilter.
        /// </summary>
        private bool ShouldSerializeAutoFilterCondition()
        {
            return (bool)ReflectionHelper.InvokeMethod(typeof(TreeListOptionsColumnFilter), this, "ShouldSerializeAutoFilterCondition");
        }

        private void ResetAutoFilterCondition()
        {
            ReflectionHelper.InvokeMethod(typeof(TreeListOptionsColumnFilter), this, "ResetAutoFilterCondition");
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AutoFilterCondition DefaultAutoFilterCondition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _defaultAutoFilterCondition;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The current condition follows the new default only if it still equals the old
                // one. Example: default Like, current Like, new default Contains gives current
                // Contains. If the current condition had been set to Equals, it stays Equals.
                // Either way, the write goes through the AutoFilterCondition setter, so an active
                // override still blocks it.
                if (AutoFilterCondition == _defaultAutoFilterCondition)
                    AutoFilterCondition = value;

                _defaultAutoFilterCondition = value;
            }
        }

        public override void Assign(DevExpress.Utils.Controls.BaseOptions options)
        {
            BeginUpdate();
            try
            {
                base.Assign(options);
                var source = options as OpTreeListOptionsColumnFilter;
                if (source != null)
                {
                    // The fields are written directly rather than through the setters, so copying
                    // a non-Default override does not push it into AutoFilterCondition again.
                    _autoFilterConditionOverride = source.AutoFilterConditionOverride;
                    _defaultAutoFilterCondition = source._defaultAutoFilterCondition;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
