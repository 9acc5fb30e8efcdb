/*
 * Defines the enums the COM interfaces use in place of the repository library's own types.
 */
using System.Runtime.InteropServices;
using ecl_com_wrapper;

namespace ecl_phoenix_wrapper
{
    using Nokia.Enterprise.Repository;
    
    public enum VersionComparisonResult
    {
        FirstIsOlder = -1,
        BothAreSame = 0,
        FirstIsNewer = 1
    }

    /// <summary>
    /// Cast by number to and from the library enum, so the values must stay aligned.
    /// </summary>
    public enum AuthenticationMethod
    {
        None = 0,       
        WebSso = 1,
        Nol = 2
    };

    public enum OptionalStatus
    {
        Unknown = -1,
        Mandatory = 0,      
        Optional = 1
    }
}
