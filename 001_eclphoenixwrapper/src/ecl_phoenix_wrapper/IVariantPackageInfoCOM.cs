/*
 * Declares the read-only dual COM view of a variant package: its identity, product code, software
 * version, sizes with and without optional files, and its IRepositoryFileCOM entries.
 */
using System;

namespace ecl_phoenix_wrapper
{
    using System.Runtime.InteropServices;

    [Guid("ECE13AB3-C79B-4c04-A5B8-B952D76D8C2E")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IVariantPackageInfoCOM
    {
        void get_RepositoryFileCollection(out IRepositoryFileCOM[] repositoryFilesCOM);

        void get_Id(out string id);

        void get_Name(out string name);

        void get_ProductCode(out string productCode);

        void get_SoftwareVersion(out string softwareVersion);

        void get_Size(out long size);

        void get_SizeWithoutOptional(out long size);
    }
}
