/*
 * A plain value holder for one repository file. The constructor fills every field with an empty
 * string, zero or OptionalStatus.Unknown; .NET code then fills it through the set_ methods, and
 * COM clients read it through the getters of IRepositoryFileCOM. The setters are not on that
 * interface and the class has no class interface, so COM callers cannot change a file's values.
 */
using System;

namespace ecl_phoenix_wrapper
{
    using System.Runtime.InteropServices;
    using Nokia.Enterprise.Repository;
    /// <summary>
    /// COM Wrapper class for .Net RepositoryFile
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("3978687D-1279-4fc1-9650-149EAE69A602")]
    [ProgId("ecl_phoenix_wrapper.RepositoryFileCOM")]
    public class RepositoryFileCOM : IRepositoryFileCOM
    {
        string Checksum;
        int ChecksumType;
        string DownloadUrl;
        string Name;
        string RelativePath;
        long Size;
        OptionalStatus Optional;
         
        /// <summary>
        /// Starting from empty strings, zero and Unknown means a getter called before any setter
        /// returns those rather than null.
        /// </summary>
        public RepositoryFileCOM()
        {
          Checksum = "";
          ChecksumType = 0;
          DownloadUrl = "";
          Name = "";
          Size = 0;
          RelativePath = "";
          Optional = OptionalStatus.Unknown;
         }

        public void get_Checksum(out string checksum)
        {
            checksum = Checksum;
        }

        public void get_ChecksumType(out int checksumType)
        {
            checksumType = ChecksumType;
        }

        public void get_DownloadUrl(out string downloadUrl)
        {
            downloadUrl = DownloadUrl;
        }

        public void get_Name(out string name)
        {
            name = Name;
        }

        public void get_Optional(out OptionalStatus optionalStatus)
        {
            optionalStatus = Optional;
        }

        public void get_RelativePath(out string relPath)
        {
            relPath = RelativePath;
        }

        public void get_Size(out long size)
        {
            size = Size;
        }

        /// <summary>
        /// Setters are reachable only from .NET code and store the value as given, without checks,
        /// so a null passed here comes back from get_Checksum as null.
        /// </summary>
        public void set_Checksum(string checksum)
        {
            Checksum = checksum;
        }

        public void set_ChecksumType(int checksumType)
        {
            ChecksumType = checksumType;
        }

        public void set_DownloadUrl(string downloadUrl)
        {
            DownloadUrl = downloadUrl;
        }

        public void set_Name(string name)
        {
            Name = name;
        }

        public void set_Optional(OptionalStatus optionalStatus)
        {
            Optional = optionalStatus;
        }

        public void set_RelativePath(string relPath)
        {
            RelativePath = relPath;
        }

        public void set_Size(long size)
        {
            Size = size;
        }
    }
}
