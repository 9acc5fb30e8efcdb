/*
 * Declares the dual COM interface through which a client fills in a status report field by field
 * before passing it to IFirmwareRepositoryCOM.ReportStatus; it has only setters, so COM callers
 * cannot read any value back.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Nokia.Enterprise.Repository;

namespace ecl_com_wrapper {
    [Guid("2C14E4D3-1C98-467b-A85F-9F1A95324CD2")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IReportStatusArgsCOM
    {
        void set_TimeStamp(long timeStamp);

        void set_ApplicationName(string applicationName);

        void set_ApplicationVersion(string applicationVersion);

        void set_ApplicationVendorName(string applicationVendorName);

        void set_ProductType(string productType);

        void set_ProductCode(string productCode);

        void set_ActionDescription(string actionDescription);

        void set_ApiError(string apiError);

        void set_ApiErrorText(string apiErrorText);

        void set_IP(string ip);

        void set_Imei(string imei);

        void set_DebugField(string debugField);

        void set_UriDescription(string uriDescription);

        /// <summary>
        /// Uri is passed as a long, not as a text address, and ReportStatusArgsCOM stores it
        /// unchanged.
        /// </summary>
        void set_Uri(long uri);

        void set_DownloadDuration(long downloadDuration);

        void set_Duration(long duration);
    }
}
