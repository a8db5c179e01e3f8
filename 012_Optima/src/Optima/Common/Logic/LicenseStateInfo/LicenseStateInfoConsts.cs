/*
 * Supplies the far-future date that stands for no earlier expiry found.
 */
using System;
using Optima.Common.Licensing;

namespace Optima.Common.Logic.LicenseStateInfo
{
    public static class LicenseStateInfoConsts
    {
        public static readonly DateTime MaxLicenceDate = new DateTime(2099, 12, 31);
    }
}
