using System.IO;
using System.IO.MemoryMappedFiles;

namespace BRASATEC.Application
{
    /// <summary>
    /// A record kept in a memory-mapped file: both Serialize forms write the bytes
    /// GetSerializedSize counts, and Deserialize reads them back from the start of a view and
    /// returns how many it read.
    /// </summary>
    public interface IMemoryMappedFileSerialization
    {
        int GetSerializedSize(bool includeid);

        void Serialize(MemoryMappedViewAccessor va, bool includeid);

        void Serialize(BinaryWriter writer, bool includeid);

        long Deserialize(MemoryMappedViewAccessor va, bool includeid);
    }
}
