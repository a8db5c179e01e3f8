namespace Optima.Designer.Panels
{
    /// <summary>
    /// Design-time behaviour comes from OpPanelDesigner, and ToolboxItem(false) keeps this panel
    /// out of the designer toolbox.
    /// </summary>
    [System.ComponentModel.Designer(typeof(global::Priteno.Common.View.WinForms.Design.Designers.OpPanelDesigner))]
    [System.ComponentModel.ToolboxItem(false)]
    internal class DesignerBoundOpPanel : Optima.Common.View.WinForms.Controls.OpPanel
    {
        /// <summary>
        /// Both flags start false and change only through their setters.
        /// </summary>
        private bool ready;
        private bool locked;

        internal bool GetReady() => ready;

        internal void SetReady(bool value) => ready = value;

        internal bool GetLocked() => locked;

        internal void SetLocked(bool value) => locked = value;

        /// <summary>
        /// Locked panels stand for controls an OpFilterPanel manages (ControlConversionHelper): in design their
        /// customization name takes the name of the group that holds them, as the filter panel's name in the view.
        /// </summary>
        internal bool IgnoreControlsNestingForCustomization() => locked;
    }
}
