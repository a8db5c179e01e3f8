/*
 * Designer for OpPreDekretControl. After the base initialization, it makes each inner part of the
 * control selectable and editable in the designer under the given name: SchematKsiegowyControl,
 * DziennikControl, the sublist grid, the add, edit, delete and Ksieguj buttons, the
 * DataKsiegowania date editor, and the KwotaWn and KwotaMa fields with their labels.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Design.Designers;

using OpBaseUserControlDesigner = Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner;
namespace Optima.Common.View.WinForms.Controls
{
    public class OpPreDekretControlDesigner : OpBaseUserControlDesigner
    {
        private OpPreDekretControl control;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // The component is cast to OpPreDekretControl, whose child properties are read below.
            this.control = component as OpPreDekretControl;

            // Each call passes a child that the control exposes as a public property, and the
            // string is the name the designer shows for it.
            this.EnableDesignMode(this.control.SchematKsiegowyControl, "SchematKsiegowyControl");
            this.EnableDesignMode(this.control.DziennikControl, "DziennikControl");
            this.EnableDesignMode(this.control.SublistGrid, "OpSublistGrid");
            this.EnableDesignMode(this.control.AddDropDownButton, "AddDropDownButton");
            this.EnableDesignMode(this.control.EditButton, "EditButton");
            this.EnableDesignMode(this.control.DeleteButton, "DeleteButton");
            this.EnableDesignMode(this.control.DataKsiegowaniaLabel, "DataKsiegowaniaLabel");
            this.EnableDesignMode(this.control.KwotaWnLabel, "KwotaWnLabel");
            this.EnableDesignMode(this.control.KwotaMaLabel, "KwotaMaLabel");
            this.EnableDesignMode(this.control.DataKsiegowaniaDateEdit, "DataKsiegowaniaDateEdit");
            this.EnableDesignMode(this.control.KwotaWn, "KwotaWn");
            this.EnableDesignMode(this.control.KwotaMa, "KwotaMa");
            this.EnableDesignMode(this.control.KsiegujButton, "KsiegujButton");
        }
    }
}
