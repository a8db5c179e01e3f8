/*
 * Guards calls on IBard24 so that a missing type shows up as a user message and logout failures
 * are ignored.
 */
using System;
using Optima.Common.Exceptions;

namespace Optima.Common.Logic.IBard24;

public class IBard24Wrapper
{
    public bool IsLogged
    {
        get
        {
            try
            {
                return new IBard24().IsLogged;
            }
            catch (TypeLoadException ex)
            {
                // Only a TypeLoadException becomes message Z30669. Other exceptions pass through
                // unchanged.
                throw new OptimaMessageException(OptimaMessageId.Z30669, ex);
            }
        }
    }

    public void Logout()
    {
        try
        {
            // Every exception from logout is swallowed.
            new IBard24().Logout();
        }
        catch (Exception)
        {
        }
    }
}
