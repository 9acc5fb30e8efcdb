/*
 * Holds a type package's size and designator, fixed at construction with no setters, and returns
 * them to COM callers through the out-parameter getters of ITypePackageInfoCOM.
 */
namespace ecl_com_wrapper
{
    public class TypePackageInfo : ITypePackageInfoCOM
    {
        private string TypeDesignator;
        private long Size;

        public TypePackageInfo(long size, string typeDesignator)
        {
            this.Size = size;
            this.TypeDesignator = typeDesignator;
        }

        public void get_TypeDesignator(out string typeDesignator)
        {
            typeDesignator = this.TypeDesignator;
        }

        public void get_Size(out long size)
        {
            size = this.Size;
        }
    }
}
