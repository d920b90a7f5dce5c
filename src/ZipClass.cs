/*
 * Extracts a zip file's entries under a target directory with SharpZipLib, copying each file in
 * reads of up to 2049 bytes. Entries whose resolved path falls outside that directory are skipped.
 * Missing folders are created, and existing files are overwritten.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Common.Entity;
using ICSharpCode.SharpZipLib.Core;


namespace Common
{
    /// <summary>
    /// Zip压缩
    /// </summary>
	public class ZipClass
    {
        public static void UnZip(string zipFilePath, string unZipDir)
        {
            //解压缩
            var fs = File.OpenRead(zipFilePath);
            ZipInputStream zipStream = new ZipInputStream(fs);
            ZipEntry entry;
            // A null or empty directory means the current one. The trailing separator makes the
            // prefix test exact, so C:\output\x does not pass as inside C:\out\.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(unZipDir) ? "." : unZipDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            try
            {
                while ((entry = zipStream.GetNextEntry()) != null)
                {
                    if (entry.Name != String.Empty)
                    {
                        //创建文件夹路径
                        if (!Directory.Exists(baseDir))
                            Directory.CreateDirectory(baseDir);
                        string path = Path.GetFullPath(Path.Combine(baseDir, entry.Name));
                        // A name such as ..\a.txt resolves above baseDir, so the entry is skipped.
                        if (!path.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                            continue;
                        string entryDir = Path.GetDirectoryName(path);
                        if (!string.IsNullOrEmpty(entryDir) && !Directory.Exists(entryDir))
                            Directory.CreateDirectory(entryDir);
                        // Directory entries only create their folder.
                        if (entry.IsDirectory)
                            continue;
                        //解压缩文件
                        using (FileStream streamWriter = File.Create(path))
                        {
                            int size = 2048;
                            byte[] data = new byte[size + 1];
                            while (true)
                            {
                                size = zipStream.Read(data, 0, data.Length);
                                // Read returns 0 at the end of the current entry, not of the
                                // archive, and GetNextEntry then moves to the next one.
                                if (size <= 0)
                                break;
                                streamWriter.Write(data, 0, size);
                            }
                        }
                    }
                }
            }
            finally
            {
                zipStream.Close();
                fs.Close();
            }
        }
    }   
}
