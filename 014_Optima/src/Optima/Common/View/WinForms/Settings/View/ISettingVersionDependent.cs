/*
 * Receives a Version through a write-only property.
 */
using System;

namespace Optima.Common.View.WinForms.Settings.View
{
    public interface ISettingVersionDependent
    {
        Version Version { set; }
    }
}
