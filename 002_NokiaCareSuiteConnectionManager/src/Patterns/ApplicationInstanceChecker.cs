using System;
using System.Collections.Generic;
using System.IO;

namespace Nokia.CareSuite.ConnectionManager.Patterns
{
    /// <summary>
    /// Lets one instance of an application run at a time on this machine. The reservation is a lock
    /// on a file in the temporary folder, which other processes see and which ends with the process.
    /// </summary>
    public static class ApplicationInstanceChecker
    {
        #region Fields

        private static readonly HashSet<string> s_ReservedInstances = new HashSet<string>();

        #endregion

        #region Methods

        /// <summary>
        /// Reserves the application instance of the given id.
        /// </summary>
        /// <param name="applicationId">The id of the application.</param>
        /// <returns>The reservation, or null while another running instance holds it.</returns>
        public static ApplicationInstanceReservationToken ReserveApplicationInstance(string applicationId)
        {
            lock (s_ReservedInstances)
            {
                if (s_ReservedInstances.Contains(applicationId))
                {
                    return null;
                }

                string lockFilePath = Path.Combine(Path.GetTempPath(), Environment.UserName + "." + applicationId + ".instance");
                FileStream lockFile = new FileStream(lockFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    lockFile.Lock(0, 1);
                }
                catch (IOException)
                {
                    lockFile.Dispose();
                    return null;
                }

                s_ReservedInstances.Add(applicationId);
                return new ApplicationInstanceReservationToken(applicationId, lockFile);
            }
        }

        #endregion

        /// <summary>
        /// The reservation of an application instance, held until it is released.
        /// </summary>
        public sealed class ApplicationInstanceReservationToken
        {
            private readonly string m_ApplicationId;
            private FileStream m_LockFile;

            internal ApplicationInstanceReservationToken(string applicationId, FileStream lockFile)
            {
                m_ApplicationId = applicationId;
                m_LockFile = lockFile;
            }

            /// <summary>
            /// Releases the reservation so that another instance can start.
            /// </summary>
            public void Release()
            {
                lock (s_ReservedInstances)
                {
                    if (m_LockFile != null)
                    {
                        m_LockFile.Unlock(0, 1);
                        m_LockFile.Dispose();
                        m_LockFile = null;
                        s_ReservedInstances.Remove(m_ApplicationId);
                    }
                }
            }
        }
    }
}
