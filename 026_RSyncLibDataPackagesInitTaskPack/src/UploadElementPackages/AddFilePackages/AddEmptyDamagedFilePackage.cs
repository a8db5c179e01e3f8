/*
 * Adds an empty file marked as damaged. The building constructor sends size 0, the current local
 * time as the modification date, attributes 0 and an empty content type, and the class adds no
 * payload fields.
 */
using System;

namespace RSyncLib.DataPackages.InitTaskPackages.UploadElementPackages.AddFilePackages
{
    public class AddEmptyDamagedFilePackage : AddFilePackageV4
    {
        private const ushort packageType = 5436;

        public AddEmptyDamagedFilePackage(long parentId, string name, byte encryptionType)
            : base((PackageTypes)packageType, parentId, name, 0, DateTime.Now, 0, String.Empty, encryptionType)
        {
        }

        public AddEmptyDamagedFilePackage(RawPackage package)
            : base((PackageTypes)packageType, package)
        {
        }
    }
}
