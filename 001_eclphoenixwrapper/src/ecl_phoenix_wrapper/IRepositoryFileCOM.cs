/*
 * Declares the read-only dual COM view of one repository file, as passed to the download-started
 * and download-completed callbacks and listed by IVariantPackageInfoCOM; every value comes back
 * through an out parameter.
 */
using System;

namespace ecl_phoenix_wrapper
{
    using System.Runtime.InteropServices;

    [Guid("86B6059E-074E-4b81-97F4-E1511C2F33F3")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRepositoryFileCOM
    {
        void get_Checksum(out string checksum);

        void get_ChecksumType(out int checksumType);

        void get_DownloadUrl(out string downloadUrl);

        void get_Name(out string name);

        void get_Optional(out OptionalStatus optionalStatus);

        void get_RelativePath(out string relPath);

        void get_Size(out long size);
    }
}
