namespace Nokia.ZipManagement.Example
{
    using System;
    using System.IO;
    using Nokia.ZipManagement;

    /// <summary>
    /// Calls ZipManager as a caller would: lists a zip's entries, prints one
    /// file of it and extracts all of it to a folder.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: ZipManagerExample.exe <zip file> <path in zip> <output folder>");
                return 2;
            }

            Console.WriteLine("Entries of " + args[0] + ":");
            foreach (FileSystemInfo entry in ZipManager.GetZipFileEntries(args[0]))
            {
                Console.WriteLine((entry is DirectoryInfo ? "  [dir]  " : "  [file] ") + entry);
            }

            Console.WriteLine("Contents of " + args[1] + ":");
            using (StreamReader reader = new StreamReader(ZipManager.ExtractFileToStream(args[0], args[1])))
            {
                Console.WriteLine(reader.ReadToEnd());
            }

            ZipManager.ExtractAll(args[0], args[2]);
            Console.WriteLine("Extracted all to " + args[2]);
            return 0;
        }
    }
}
