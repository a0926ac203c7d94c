/*
 * Exports a DatFile either to a path, returning a success flag, or to a Stream.
 */
using System.IO;

namespace ALTALIX.Diver.Interfaces
{
    public interface IDatFileExporter
    {
        string FormatName { get; }
        bool Export(ALTALIX.Diver.DataFormats.DatFile file, string path);
        Stream Export(ALTALIX.Diver.DataFormats.DatFile file);
    }
}
