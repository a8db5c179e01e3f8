/*
 * Declares a view contract that adds a service-restart check to the IView and IDisposable
 * contracts.
 */
using System;
using Optima.Common.View.ePracownikService;
using System.ServiceModel;
using Optima.Common.Logic;
using Microsoft.Win32;
using Optima.Common.DataAccess;

namespace Optima.Common.View.iKsg24
{
    public interface IiKsg24View : IView, IDisposable
    {
        void CheckRestartService();
    }
}
