/*
 * Extends the base NIP rule: once its check passes, a non-empty value is rejected when it matches
 * the global PieczatkaNipE, and the error text switches to the own-stamp message.
 */
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.Logic.Validation;
using Optima.Common.View.WinForms.Components.Validation.Rule;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.iKsiegowosc24;

public class OpiKsg24NipValidationRule : OpNipValidationRule
{
    public OptimaContext Context;
    private readonly NipValidator nipValidator = new();
    private string baseErrorMessage;
    
    public OpiKsg24NipValidationRule(string name) : base(name)
    {
        // Kept from construction so that a later base failure can restore this text after an
        // own-stamp failure has replaced it.
        baseErrorMessage = ErrorText;
    }
    
    public override bool Validate(Control control, object value)
    {
        if (!base.Validate(control, value))
        {
            ErrorText = TooltipErrorText = baseErrorMessage;
            return false;   
        }
        
        if (value == null) return true;
        var v = System.Convert.ToString(value);
        if (string.IsNullOrEmpty(v)) return true;
        // Hyphens are removed on both sides, so "123-45" equals "12345". Context must be set
        // before Validate runs.
        bool r = System.Convert.ToString(v).Replace("-","") != Context.OptimaAccess.GlobalVariables.PieczatkaNipE.Replace("-","");
        if (!r)
            ErrorText = TooltipErrorText = iKsiegowosc24Resources.CannotSetYourOwnStamp;

        return r;
    }

}
