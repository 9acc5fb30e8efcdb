/*
 * Declares the dual COM callback interface a client implements to hear of aggregate download
 * progress and of each file's start, progress and completion; IFirmwareRepositoryCOM takes it
 * through add_DownloadProgressEvent, add_FileDownloadProgressEvents and remove_allEvents, and
 * drops it through remove_allEvents.
 */
using System;
using System.Runtime.InteropServices;
using Nokia.Enterprise.Repository;

namespace ecl_com_wrapper
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [Guid("4AAEF442-F9BD-428f-9892-1467250AA91D")]
    public interface IDownloadEventsInterfaceCOM
    {
        void DownloadProgressCallback(long lBytesReceived, long lBytesToReceive, int iProgressPercentage, bool bCancel);

        void FileDownloadCompletedCallback(bool bCancelled, string exeption, string LocalFileName, ecl_phoenix_wrapper.IRepositoryFileCOM RepositoryFile, bool bSkipped);

        void FileDownloadProgressCallback(long lBytesReceived, long lBytesToReceive, int iProgressPercentage, bool bCancel);

        void FileDownloadStartedCallback(string LocalFileName, ecl_phoenix_wrapper.IRepositoryFileCOM RepositoryFile, bool bSkipFile);
    }
}
