// OpDropDownColumnInfoCollectionEditor: declared nowhere in the first commit; OpDropDownColumnInfoCollection
// (Controls/Infrastructure/OpDateEdit.cs) names it as its property-grid editor.
using System;
using System.ComponentModel.Design;

namespace Optima.Common.View.WinForms.Design.Editors
{
    /// <summary>
    /// Property-grid editor of a drop-down's columns (OpDropDownColumnInfoCollection), in the standard
    /// collection dialog.
    /// </summary>
    public class OpDropDownColumnInfoCollectionEditor : CollectionEditor
    {
        public OpDropDownColumnInfoCollectionEditor(Type type)
            : base(type)
        {
        }
    }
}
