/*
 * Provides three design-time extender properties for controls that implement IEditValueControl: a
 * dynamic variable name, its value type and an OnlyWhenVisible flag. Each property keeps its
 * per-view values in its own ExtenderProviderSerializationDecisionMakingStrategy, created with
 * that property's default. The Get/Set, ShouldSerialize and Reset methods are the name-based hooks
 * the designer looks up for each ProvideProperty entry. BeginInit, EndInit and Dispose are passed
 * on to all three strategies. Through IDynamicParametersEditView and EditValueViews, runtime code
 * reads the assigned values per IEditValueView, and the component registers itself with an
 * IInitializer and with a container implementing ICanSupportInitializeView.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.DynamicParametersLanguage;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Components {
    [ProvideProperty("OnlyWhenVisible", typeof(System.Windows.Forms.Control))]
    [ProvideProperty("DynamicVariableName", typeof(System.Windows.Forms.Control))]
    [ProvideProperty("DynamicVariableValueType", typeof(System.Windows.Forms.Control))]
    [ToolboxItem(true)]
    public class OpDynamicParametersProvider : OpComponentView,
        IExtenderProvider, ISupportInitialize, IDynamicParametersEditView, IInitialableView {

        /// <summary>
        /// One strategy per extender property; EditValueViews is served by the name strategy alone.
        /// </summary>
        ExtenderProviderSerializationDecisionMakingStrategy<IEditValueView, string> dynamicVariableName;
        ExtenderProviderSerializationDecisionMakingStrategy<IEditValueView, DynamicVariableValueType> dynamicVariableValueType;
        ExtenderProviderSerializationDecisionMakingStrategy<IEditValueView, bool> onlyWhenVisible;

        public OpDynamicParametersProvider() {
            // Defaults are an empty name, DynamicVariableValueType.String and OnlyWhenVisible
            // true. The second constructor argument is true only for the name strategy.
            dynamicVariableName = new ExtenderProviderSerializationDecisionMakingStrategy<IEditValueView, string>(string.Empty, true);
            dynamicVariableValueType = new ExtenderProviderSerializationDecisionMakingStrategy<IEditValueView, DynamicVariableValueType>(DynamicVariableValueType.String, false);
            onlyWhenVisible = new ExtenderProviderSerializationDecisionMakingStrategy<IEditValueView, bool>(true, false);
        }

        public bool CanExtend(object extendee) {
            // The designer offers the three properties only on controls that pass this check, and
            // the ShouldSerialize and Reset hooks repeat it before casting.
            return extendee is IEditValueControl;
        }

        /// <summary>
        /// Forwarded so that values assigned by designer-generated initialization code are handled
        /// by each strategy between BeginInit and EndInit.
        /// </summary>
        public void BeginInit() {
            dynamicVariableName.BeginInit();
            dynamicVariableValueType.BeginInit();
            onlyWhenVisible.BeginInit();
        }

        public void EndInit() {
            dynamicVariableName.EndInit();
            dynamicVariableValueType.EndInit();
            onlyWhenVisible.EndInit();
        }

        [Category("DynamicVariables")]
        [Description("Typ zmiennej dynamicznej przypisanej do kontrolki.")]
        public DynamicVariableValueType GetDynamicVariableValueType(System.Windows.Forms.Control view) {
            // Direct cast: a control that is not an IEditValueView throws InvalidCastException
            // instead of yielding the default.
            return dynamicVariableValueType.GetValue((IEditValueView)view);
        }

        public void SetDynamicVariableValueType(System.Windows.Forms.Control view, DynamicVariableValueType value) {
            dynamicVariableValueType.SetValue((IEditValueView)view, value);
        }

        [Category("DynamicVariables")]
        [Description("Nazwa zmiennej dynamicznej przypisanej do kontrolki.")]
        public string GetDynamicVariableName(System.Windows.Forms.Control view) {
            return dynamicVariableName.GetValue((IEditValueView)view);
        }

        public void SetDynamicVariableName(System.Windows.Forms.Control view, string value) {
            dynamicVariableName.SetValue((IEditValueView)view, value);
        }

        [Category("DynamicVariables")]
        [Description("Czy zmienna dynamiczna jest kontekstowa. Zostaje dodana tylko w aktualnym kontekście.")]
        public bool GetOnlyWhenVisible(System.Windows.Forms.Control view) {
            return onlyWhenVisible.GetValue((IEditValueView)view);
        }

        public void SetOnlyWhenVisible(System.Windows.Forms.Control view, bool value) {
            onlyWhenVisible.SetValue((IEditValueView)view, value);
        }

        /// <summary>
        /// Returns false for controls that cannot be extended, and the &amp;&amp; keeps the cast
        /// from running for them.
        /// </summary>
        bool ShouldSerializeDynamicVariableName(System.Windows.Forms.Control control) {
            return CanExtend(control) && dynamicVariableName.ShouldSerializeValue((IEditValueControl)control);
        }

        void ResetDynamicVariableName(System.Windows.Forms.Control control) {
            if (CanExtend(control))
                dynamicVariableName.ResetValue((IEditValueControl)control);
        }

        bool ShouldSerializeDynamicVariableValueType(System.Windows.Forms.Control control) {
            return CanExtend(control) && dynamicVariableValueType.ShouldSerializeValue((IEditValueControl)control);
        }

        void ResetDynamicVariableValueType(System.Windows.Forms.Control control) {
            if (CanExtend(control))
                dynamicVariableValueType.ResetValue((IEditValueControl)control);
        }

        bool ShouldSerializeOnlyWhenVisible(System.Windows.Forms.Control control) {
            return CanExtend(control) && onlyWhenVisible.ShouldSerializeValue((IEditValueControl)control);
        }

        void ResetOnlyWhenVisible(System.Windows.Forms.Control control) {
            if (CanExtend(control))
                onlyWhenVisible.ResetValue((IEditValueControl)control);
        }

        public void Init(IInitializer initializer) {
            initializer.Init((IDynamicParametersEditView)this);
        }

        public override System.Windows.Forms.ContainerControl ContainerControl {
            get { return base.ContainerControl; }
            set {
                // The base setter runs first. Registration follows on every assignment of a
                // container that implements ICanSupportInitializeView.
                base.ContainerControl = value;
                if (value is ICanSupportInitializeView) {
                    ((ICanSupportInitializeView)value).Register(this);
                }
            }
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (disposing) {
                // The strategies are disposed after the base component, and only on explicit
                // disposal.
                dynamicVariableName.Dispose();
                onlyWhenVisible.Dispose();
                dynamicVariableValueType.Dispose();
            }
        }

        [Browsable(false)]
        public System.Collections.Generic.IDictionary<string, IEditValueView> EditValueViews {
            // Returns the dictionary held by the name strategy, not a copy made here.
            get { return dynamicVariableName.Controls; }
        }

        #region IDynamicParametersEditView Implementation

        public DynamicVariableValueType GetDynamicVariableValueType(IEditValueView view) {
            // The cast to Control selects the Control overload above rather than recursing into
            // this one. A view that is not a Control throws InvalidCastException.
            return GetDynamicVariableValueType((System.Windows.Forms.Control)view);
        }

        public string GetDynamicVariableName(IEditValueView value) {
            return GetDynamicVariableName((System.Windows.Forms.Control)value);
        }

        public bool GetOnlyWhenVisible(IEditValueView view) {
            return GetOnlyWhenVisible((System.Windows.Forms.Control)view);
        }

        #endregion
    }
}
