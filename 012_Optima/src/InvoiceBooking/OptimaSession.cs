using System;
using System.Runtime.InteropServices;
using CDNBase;
using Optima.Core.Abstractions;

namespace InvoiceBooking;

/// <summary>
/// A COM session of the signed-in login, released when disposed; objects are created by class id with an
/// optional where clause.
/// </summary>
internal sealed class OptimaSession : IDisposable
{
    private AdoSession session;

    internal OptimaSession(AdoSession session)
    {
        this.session = session ?? throw new ArgumentNullException(nameof(session));
    }

    public T CreateObject<T>(string classId, object where)
    {
        if (session == null)
            throw new ObjectDisposedException(nameof(OptimaSession));
        return (T)session.CreateObject(classId, where);
    }

    public void Dispose()
    {
        if (session != null && Marshal.IsComObject(session))
            Marshal.ReleaseComObject(session);
        session = null;
    }
}

internal static class OptimaApplicationSessionExtensions
{
    /// <summary>Opens a session on the application's current login (it must be signed in).</summary>
    public static OptimaSession CreateSession(this IOptimaApplication application)
    {
        return new OptimaSession(application.Login.CreateSession());
    }
}
