/*
 * Builds a per-company key from the database server and name, each null-safe and trimmed and
 * joined by a pipe: " srv " and "db" give "srv|db".
 */
#nullable enable

using System;

namespace Optima.Common.Logic.AiAgent.ClientProfile.Host
{
    public static class OptimaHostContextExtensions
    {
        public static string CompanyKey(this IOptimaHostContext host)
        {
            return (host.CompanyDatabaseServer ?? string.Empty).Trim() + "|" + (host.CompanyDatabaseName ?? string.Empty).Trim();
        }
    }
}
