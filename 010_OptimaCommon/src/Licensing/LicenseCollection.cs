/*
 * Keeps a set of License flags in one value, adding with bitwise OR and clearing with AND-NOT.
 * Enumeration yields each non-None License value from LicenseExtensions.GetLicenses whose bits are
 * all set here.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Optima.Common.Licensing
{
    public class LicenseCollection : IEnumerable<License>
    {
        private License _licenseSet;

        public License LicenseSet => _licenseSet;

        public IEnumerator<License> GetEnumerator()
        {
            return LicenseExtensions.GetLicenses().Where(Contains).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return LicenseExtensions.GetLicenses().Where(Contains).GetEnumerator();
        }

        public LicenseCollection() { }

        public LicenseCollection(params License[] licenses)
        {
            this.AddRange(licenses);
        }

        public LicenseCollection(License license)
        {
            this.Add(license);
        }

        public void Add(License license)
        {
            // OR leaves the set unchanged when the license is already present, so adding a
            // duplicate does nothing.
            this._licenseSet = this._licenseSet | license;
        }

        public void Remove(License license)
        {
            // A multi-bit license is cleared only when all its bits are present; if only some are
            // set, nothing changes.
            if (Contains(license))
            {
                _licenseSet = _licenseSet & ~license;
            }
        }

        public void AddRange(License[] licenses)
        {
            foreach (var l in licenses)
            {
                this._licenseSet = this._licenseSet | l;
            }
        }

        public bool Contains(License license)
        {
            // True when every bit of license is set, so Contains(License.None) is always true.
            return ((_licenseSet & license) == license);
        }

        public bool ContainsAll(License license)
        {
            return Contains(license);
        }

        public bool ContainsAnyOf(License license)
        {
            // Any shared bit is enough; None has no bits, so it is matched by the explicit check.
            return ((_licenseSet & license) != 0) || license == License.None;
        }

        public bool ContainsOnly(License license)
        {
            // Exact equality: a set holding Handel and Faktury does not ContainsOnly Handel.
            return _licenseSet == license;
        }

        public bool ContainsAll(LicenseCollection collection)
        {
            return ((_licenseSet & collection._licenseSet) == collection._licenseSet);
        }

        public bool ContainsAnyOf(LicenseCollection collection)
        {
            return ((_licenseSet & collection._licenseSet) != 0) || collection._licenseSet == License.None;
        }

        public void Clear()
        {
            _licenseSet = License.None;
        }
    }
}
