/*
 * Declares a dual COM interface exposing a type package's designator and size through out
 * parameters; TypePackageInfo implements it.
 */
using System;

namespace ecl_com_wrapper
{
    using System.Runtime.InteropServices;

    [Guid("E707CEF4-973B-455b-BB30-DE1701DE33CC")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITypePackageInfoCOM
    {
        void get_TypeDesignator(out string typeDesignator);

        void get_Size(out long size);
    }
}
