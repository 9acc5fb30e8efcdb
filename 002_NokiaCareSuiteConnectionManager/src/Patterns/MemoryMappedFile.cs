using System;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace Nokia.CareSuite.ConnectionManager.Patterns
{
    /// <summary>
    /// Named shared memory that holds a window handle for other processes on this machine.
    /// The memory is a map of a file in the temporary folder, named after the shared memory.
    /// </summary>
    public class MemoryMappedFile : IDisposable
    {
        #region Fields

        private readonly System.IO.MemoryMappedFiles.MemoryMappedFile m_Map;
        private readonly MemoryMappedViewAccessor m_View;

        #endregion

        /// <summary>
        /// The access that a process has to the shared memory.
        /// </summary>
        public enum FileAccessModifier
        {
            ReadOnly,
            ReadWrite
        }

        private MemoryMappedFile(string name, FileMode mode, FileAccessModifier access, long size)
        {
            MemoryMappedFileAccess mapAccess = access == FileAccessModifier.ReadWrite ? MemoryMappedFileAccess.ReadWrite : MemoryMappedFileAccess.Read;
            // The file is shared, so that other processes can map it while this one has it open.
            FileStream file = new FileStream(GetPath(name), mode, access == FileAccessModifier.ReadWrite ? FileAccess.ReadWrite : FileAccess.Read, FileShare.ReadWrite);
            // The map needs the file to be at least size bytes long. A size of 0 never grows the
            // file, so a read-only open leaves it as it is.
            if (file.Length < size)
            {
                file.SetLength(size);
            }
            // A capacity of 0 maps the file at its current length. Passing leaveOpen false means
            // disposing the map also closes the FileStream.
            m_Map = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateFromFile(file, null, size, mapAccess, null, HandleInheritability.None, false);
            m_View = m_Map.CreateViewAccessor(0, 0, mapAccess);
        }

        #region Methods

        /// <summary>
        /// Creates the named shared memory, or opens it when it exists.
        /// </summary>
        /// <param name="name">The name of the shared memory.</param>
        /// <param name="access">The access of this process.</param>
        /// <param name="size">The size of the shared memory in bytes.</param>
        public static MemoryMappedFile CreateFile(string name, FileAccessModifier access, int size)
        {
            return new MemoryMappedFile(name, FileMode.OpenOrCreate, access, size);
        }

        /// <summary>
        /// Writes a window handle to the start of the shared memory.
        /// </summary>
        public void WriteHandleToFile(IntPtr handle)
        {
            // The handle is always stored as 8 bytes, whatever the pointer size of this process,
            // so ReadHandleFromFile reads the same layout. The size given to CreateFile must be at
            // least 8.
            m_View.Write(0, handle.ToInt64());
            m_View.Flush();
        }

        /// <summary>
        /// Reads the window handle that another process has written to the named shared memory.
        /// </summary>
        /// <returns>The handle, or IntPtr.Zero when the shared memory does not exist.</returns>
        public static IntPtr ReadHandleFromFile(string name)
        {
            if (!File.Exists(GetPath(name)))
            {
                return IntPtr.Zero;
            }

            // Size 0 maps the file at the length the writer gave it, without changing it.
            using (MemoryMappedFile sharedMemory = new MemoryMappedFile(name, FileMode.Open, FileAccessModifier.ReadOnly, 0))
            {
                return new IntPtr(sharedMemory.m_View.ReadInt64(0));
            }
        }

        /// <summary>
        /// Releases the view and the map of the shared memory.
        /// </summary>
        public void Dispose()
        {
            // The view is released before the map it was created from.
            m_View.Dispose();
            m_Map.Dispose();
        }

        private static string GetPath(string name)
        {
            // The user name keeps the files of different users apart. Backslashes become
            // underscores so the name stays a single file name: "Local\Foo" for user "u" gives
            // "u.Local_Foo" in the temp folder.
            return Path.Combine(Path.GetTempPath(), Environment.UserName + "." + name.Replace('\\', '_'));
        }

        #endregion
    }
}
