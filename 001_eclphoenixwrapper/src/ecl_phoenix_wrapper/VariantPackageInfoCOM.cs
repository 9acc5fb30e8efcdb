/*
 * A plain value holder for one variant package: .NET code fills it through the set_ methods and
 * COM clients read it through the getters of IVariantPackageInfoCOM, which return the stored
 * values unchanged. The setters are not on that interface and the class has no class interface, so
 * COM callers cannot modify it.
 */
using System;

namespace ecl_phoenix_wrapper
{
    using System.Runtime.InteropServices;
    using Nokia.Enterprise.Repository;

    /// <summary>
    /// COM Wrapper class for .Net Variant Package Info
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("2E4E56E4-8D89-4b8e-9472-232D882BD425")]
    [ProgId("ecl_phoenix_wrapper.VariantPackageInfoCOM")]
    public class VariantPackageInfoCOM : IVariantPackageInfoCOM
    {
         /// <summary>
         /// Not set by the constructor, so get_RepositoryFileCollection returns null until
         /// set_RepositoryFileCollection has been called.
         /// </summary>
         IRepositoryFileCOM[] Files;
         string Name;
         string ProductCode;
         string SoftwareVersion;
         long Size;
         long SizeWithoutOptional;
         string Id;

         public VariantPackageInfoCOM()
        {
         Name ="";
         ProductCode = "";
         SoftwareVersion = "";
         Id = "";
         Size = 0;
         SizeWithoutOptional = 0;
        }
        
        public void get_RepositoryFileCollection(out IRepositoryFileCOM[] repositoryFilesCOM)
        {
                repositoryFilesCOM = Files;
        }

        public void get_Id(out string id)
        {
            id = Id;
        }

        public void get_Name(out string name)
        {
            name = Name;
        }

        public void get_ProductCode(out string productCode)
        {
            productCode = ProductCode;
        }

        public void get_Size(out long size)
        {
            size = Size;
        }


        public void get_SizeWithoutOptional(out long size)
        {
            size = SizeWithoutOptional;
        }

        public void get_SoftwareVersion(out string softwareVersion)
        {
            softwareVersion = this.SoftwareVersion;
        }

        /// <summary>
        /// Stores the caller's array reference without copying it; a null array is kept as is.
        /// </summary>
        public void set_RepositoryFileCollection(IRepositoryFileCOM[] repositoryFilesCOM)
        {
                Files = repositoryFilesCOM;
        }

        public void set_Id(string id)
        {
            Id = id;
        }

        public void set_Name(string name)
        {
            Name = name;
        }

        public void set_ProductCode(string productCode)
        {
            ProductCode = productCode;
        }

        public void set_Size(long size)
        {
            Size = size;
        }


        /// <summary>
        /// Nothing ties this to Size or to the files' own sizes; the value is stored exactly as
        /// given.
        /// </summary>
        public void set_SizeWithoutOptional(long size)
        {
            SizeWithoutOptional = size;
        }

        public void set_SoftwareVersion(string softwareVersion)
        {
            this.SoftwareVersion = softwareVersion;
        }
    }
}
