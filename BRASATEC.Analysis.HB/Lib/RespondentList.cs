/*
 * Stores serialized records of T in a temporary file and reads them back through a read-only
 * memory map. GetWriter closes any open map and returns a writer that appends records, noting each
 * one's offset and byte size in the owner's lists. Disposing the writer records the file length
 * and reopens the map. The indexer then deserializes a new T from its own view on each call, and
 * throws while no map is open. Disposing the list closes the map and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using BRASATEC.Application;

namespace BRASATEC.Lib
{
    /// <summary>
    /// Respondents kept in a temporary file and read back through a memory map, so that large
    /// data sets stay out of memory. A writer appends records; each read deserializes a fresh
    /// copy. Dispose deletes the file.
    /// </summary>
    public class RespondentList<T> : IDisposable where T : IMemoryMappedFileSerialization, new()
    {
        private readonly string strFile = Path.GetTempFileName();
        private readonly List<long> lstOffsets = new List<long>();
        private readonly List<int> lstSizes = new List<int>();
        private MemoryMappedFile mmf;
        private long lLength;

        public int Count
        {
            get { return lstOffsets.Count; }
        }

        public T this[int index]
        {
            get
            {
                if (mmf == null)
                    throw new InvalidOperationException("The respondent list is being written.");

                // Each call yields a separate copy, and the view is read-only, so changing the
                // copy leaves the file as it was.
                var item = new T();
                using (var va = mmf.CreateViewAccessor(lstOffsets[index], lstSizes[index], MemoryMappedFileAccess.Read))
                    item.Deserialize(va, true);
                return item;
            }
        }

        /// <summary>
        /// A writer that appends to the list; the records can be read once it is disposed.
        /// </summary>
        public RespondentListWriter GetWriter()
        {
            CloseMap();
            return new RespondentListWriter(this);
        }

        public void Dispose()
        {
            CloseMap();
            if (File.Exists(strFile))
                File.Delete(strFile);
        }

        private void CloseMap()
        {
            if (mmf != null)
            {
                mmf.Dispose();
                mmf = null;
            }
        }

        private void OpenMap()
        {
            // An empty file is not mapped, so the indexer keeps throwing when nothing was written.
            if (lLength > 0)
                mmf = MemoryMappedFile.CreateFromFile(strFile, FileMode.Open, null, 0, MemoryMappedFileAccess.Read);
        }

        public class RespondentListWriter : IDisposable
        {
            private readonly RespondentList<T> list;
            private BinaryWriter writer;

            internal RespondentListWriter(RespondentList<T> owner)
            {
                list = owner;
                var stream = new FileStream(owner.strFile, FileMode.Append, FileAccess.Write);
                writer = new BinaryWriter(stream);
            }

            public void Add(T item)
            {
                // In append mode the stream starts at the file's end, so offsets are absolute
                // positions in the file, also across several writers.
                long offset = writer.BaseStream.Position;
                item.Serialize(writer, true);
                list.lstOffsets.Add(offset);
                // The size is the number of bytes Serialize wrote, which sets the view's length
                // when the record is read.
                list.lstSizes.Add((int)(writer.BaseStream.Position - offset));
            }

            public void Dispose()
            {
                // A second Dispose does nothing.
                if (writer == null)
                    return;

                list.lLength = writer.BaseStream.Position;
                writer.Dispose();
                writer = null;
                list.OpenMap();
            }
        }
    }
}
