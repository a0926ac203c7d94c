/*
 * Writes a stream's entire contents to a new file, refusing an existing file or directory path
 * unless overwrite is set.
 */
using System;
using System.IO;

namespace ALTALIX.Diver.Utilities
{
    public static class StreamExtension
    {
        public static void SaveAsFile(this Stream stream, string path, bool overwrite=false)
        {
            if (!overwrite)
            {
                if (File.Exists(path) || Directory.Exists(path))
                    throw new Exception("The path already exists");
            }

            using (FileStream fileStream = File.Create(path, (int) stream.Length))
            {
                // Rewinds first so the whole stream is saved whatever its position, which requires
                // a seekable stream with a known Length.
                stream.Position = 0;
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                fileStream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
