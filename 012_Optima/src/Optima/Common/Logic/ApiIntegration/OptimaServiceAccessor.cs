/*
 * Resolves services from a container that subclasses supply. Both Configuration and GetService use
 * GetRequiredService, so a missing registration throws instead of returning null.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Optima.Core.Abstractions;

namespace Optima.Common.Logic.ApiIntegration;

public abstract class OptimaServiceAccessor : IOptimaServiceAccessor
{
    protected abstract IServiceProvider ServiceProvider { get; }

    public IOptimaConfiguration Configuration => ServiceProvider.GetRequiredService<IOptimaConfiguration>();

    public T GetService<T>()
    {
        return ServiceProvider.GetRequiredService<T>();
    }
}
