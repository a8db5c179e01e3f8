using System;
using System.Collections;

using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Design.Designers;

[System.ComponentModel.Localizable(false)]
internal class DateRangeEditDesigner : OpBaseUserControlDesigner
{
    private OpDateRangeEdit uut;

    public override void Initialize(System.ComponentModel.IComponent component)
    {
        base.Initialize(component);

        uut = (OpDateRangeEdit)component;

        drawAdornmentBorder = true;

        EnableDesignMode(uut.FromDate, "FromDate");
        EnableDesignMode(uut.ToDate, "ToDate");
    }

    protected override void OnLoad(object sender, EventArgs e)
    {
        base.OnLoad(sender, e);

        CreateDefaultButtons(uut.FromDate);
        CreateDefaultButtons(uut.FromDate.Properties.VistaTimeProperties);
        CreateDefaultButtons(uut.ToDate);
        CreateDefaultButtons(uut.ToDate.Properties.VistaTimeProperties);

        IRibbonView ribbonView = uut.FindForm() as IRibbonView;

        if (ribbonView != null)
        {
            uut.ToDate.MenuManager = ribbonView.Ribbon;
            uut.FromDate.MenuManager = ribbonView.Ribbon;
        }
    }

    public override IList SnapLines
    {
        get
        {
            IList collection = base.SnapLines;

            SnaplineHelper.AddSnaplinesForChildControl(collection, uut, uut.FromDate);
            SnaplineHelper.AddSnaplinesForChildControl(collection, uut, uut.ToDate);
            SnaplineHelper.AddSnaplinesForChildControl(collection, uut, uut.OKButton);
            SnaplineHelper.AddSnaplinesForChildControl(collection, uut, uut.CancelButton);

            return collection;
        }
    }
}
