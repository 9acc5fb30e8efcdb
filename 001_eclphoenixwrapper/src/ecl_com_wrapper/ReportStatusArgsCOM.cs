/*
 * Wraps a repository-library ReportStatusArgs so COM clients can fill in a status report. The
 * constructor builds it with placeholder values, and each set_ method overwrites one property on
 * that single instance. get_ReportStatusArgs hands the same object back to .NET callers. Fields a
 * client never sets keep the "Unknown" text or zero given at construction. With no class
 * interface, COM sees only IReportStatusArgsCOM.
 */
using System;

namespace ecl_com_wrapper
{
    using System.Runtime.InteropServices;
    using Nokia.Enterprise.Repository;

    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("89759E0B-BFBE-4e3f-81C6-2610B6A85871")]
    [ProgId("ecl_phoenix_wrapper.ReportStatusArgsCOM")]
    public class ReportStatusArgsCOM : IReportStatusArgsCOM   
    {
        /// <summary>
        /// The single wrapped report; every setter writes into it and get_ReportStatusArgs returns
        /// it, so setter calls made after that return change an object already handed out.
        /// </summary>
        ReportStatusArgs reportStatusArgs;

        public ReportStatusArgsCOM()
        {
            // Every string argument is "Unknown" and every numeric one is 0; the 34 positional
            // arguments must stay in the order the ReportStatusArgs constructor expects.
            this.reportStatusArgs = new ReportStatusArgs(
                "Unknown", "Unknown", 0,
                "Unknown", "Unknown", "Unknown", "Unknown", "Unknown", "Unknown",
                "Unknown", "Unknown", "Unknown", "Unknown", "Unknown", "Unknown",
                0, 0, 0,
                "Unknown", "Unknown", "Unknown", "Unknown", "Unknown", "Unknown", "Unknown", "Unknown",
                0,
                "Unknown", "Unknown", "Unknown", "Unknown", "Unknown", "Unknown", "Unknown");
        }

       /// <summary>
       /// Not part of IReportStatusArgsCOM, and the class has no class interface, so only .NET code
       /// can call this; it returns the live instance, not a copy.
       /// </summary>
       public ReportStatusArgs get_ReportStatusArgs()
       {
           return this.reportStatusArgs;
       }

        public void set_TimeStamp(long timeStamp)
        {
             this.reportStatusArgs.TimeStamp=timeStamp;
        } 

        public void set_ApplicationName(string applicationName)
        {
            this.reportStatusArgs.ApplicationName = applicationName;
        } 

        public void set_ApplicationVersion(string applicationVersion)
        {
            this.reportStatusArgs.ApplicationVersion = applicationVersion;
        } 

        public void set_ApplicationVendorName(string applicationVendorName)
        {
            this.reportStatusArgs.ApplicationVendorName = applicationVendorName;
        } 

        public void set_ProductType(string productType)
        {
            this.reportStatusArgs.ProductType =  productType;
        } 

        public void set_ProductCode(string productCode)
        {
            this.reportStatusArgs.ProductCode = productCode;
        } 

       public void set_ActionDescription(string actionDescription)
        {
            this.reportStatusArgs.ActionDescription = actionDescription;
        }


        public void set_ApiError(string apiError)
        {
            this.reportStatusArgs.ApiError = apiError;
        }

        public void set_ApiErrorText(string apiErrorText)
        {
            this.reportStatusArgs.ApiErrorText = apiErrorText;
        }


        public void set_IP(string ip)
        {
            this.reportStatusArgs.IP = ip;
        }

        public void set_Imei(string imei)
        {
            this.reportStatusArgs.Imei = imei;
        }

        public void set_Duration(long duration)
        {
            this.reportStatusArgs.Duration = duration;
        }

        public void set_DownloadDuration(long downloadDuration)
        {
            this.reportStatusArgs.DownloadDuration = downloadDuration;
        }

        public void set_Uri(long uri)
        {
            this.reportStatusArgs.Uri = uri;
        }

        public void set_UriDescription(string uriDescription)
        {
            this.reportStatusArgs.UriDescription = uriDescription;
        }

        public void set_DebugField(string debugField)
        {
            this.reportStatusArgs.DebugField = debugField;
        }
    }
}
