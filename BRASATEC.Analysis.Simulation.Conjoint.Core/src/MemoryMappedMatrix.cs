#region Namespace Imports

using System;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;

#endregion

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    /// <summary>
    /// Represents a matrix whose content is stored on disk using memory-mapped files. The matrix consists of contiguous blocks
    /// of memory of a fixed 32 MB size that are dynamically allocated and mapped to the hard disk. This class also maintains
    /// a pointer to the last block of memory used to reduce the number of memory mapping allocations when a sequence of indexers
    /// list within a small portion of the matrix.
    /// </summary>
    /// <typeparam name="T">The value type of the elements in each matrix cell.</typeparam>
    internal class MemoryMappedMatrix<T> : IDisposable where T : struct
    {
        #region Constants

        /// <summary>
        /// The size of the memory mapped file chunk in bytes.
        /// </summary>
        private const long PageSize = 33554432;

        #endregion

        #region Member Variables

        /// <summary>
        /// Value size of type T to be created.
        /// </summary>
        private Int32 valuesize;

        /// <summary>
        /// Memory-mapped file being used.
        /// </summary>
        private MemoryMappedFile mmf;

        /// <summary>
        /// Access manager to the current memory-mapped file.
        /// </summary>
        private MemoryMappedViewAccessor accessor;

        /// <summary>
        /// "Current" page reference.
        /// </summary>
        private Int32 currentpage = -1;

        /// <summary>
        /// Maximum file size.
        /// </summary>
        private Int64 maxsize;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of rows in the matrix.
        /// </summary>
        public Int32 RowCount { get; private set; }

        /// <summary>
        /// Gets the number of columns in the matrix.
        /// </summary>
        public Int32 ColumnCount { get; private set; }

        /// <summary>
        /// Provides indexed access to a matrix element.
        /// </summary>
        /// <param name="r">The row whose value is being accessed.</param>
        /// <param name="c">The column whose value is being accessed.</param>
        public T this[Int32 r, Int32 c]
        {
            // Every access maps at most one page view. Moving back and forth between pages
            // disposes and recreates the accessor each time, so callers that walk in row-major
            // order are much cheaper.
            get
            {
                //
                // Based on the row and column indices, compute the corresponding chunk of memory in the memory
                // mapped file that needs to be allocated.
                //
                Int32 page = this.ComputePage(r, c);

                //
                // Check if the current chunk of memory is the same being requested. If it isn't then free the last
                // and allocate a new one.
                //
                if (this.currentpage != page)
                {
                    this.accessor?.Dispose();

                    // A size of zero asks for a view from the offset to the end of the mapping.
                    // That is how the last, possibly shorter page avoids running past maxsize.
                    Int64 size = 0;

                    //
                    // Compute the correct size so we are still operating within bounds.
                    //
                    if ((page + 1) * MemoryMappedMatrix<T>.PageSize < this.maxsize)
                    {
                        size = MemoryMappedMatrix<T>.PageSize;
                    }

                    // Both page * PageSize and (page + 1) * PageSize promote to Int64 because
                    // PageSize is a long, so offsets past 2 GB do not overflow.
                    this.accessor = this.mmf.CreateViewAccessor(page * MemoryMappedMatrix<T>.PageSize, size, MemoryMappedFileAccess.ReadWrite);
                    this.currentpage = page;
                }

                T value;
                // Offset within the current view. Example: with 8-byte values and 1000 columns,
                // cell (5000, 10) is at byte 40,080,080. That is page 1, offset 6,525,648.
                Int64 offset = this.ComputeIndex(r, c) - (page * MemoryMappedMatrix<T>.PageSize);
                // A value that straddles a page boundary cannot be read from one view. This holds
                // only when valuesize divides PageSize evenly, which is true for power-of-two
                // sizes such as 4 or 8.
                this.accessor.Read(offset, out value);

                return value;
            }
            set
            {
                //
                // Based on the row and column indices, compute the corresponding chunk of memory in the memory
                // mapped file that needs to be allocated.
                //
                Int32 page = this.ComputePage(r, c);

                //
                // Check if the current chunk of memory is the same being requested. If it isn't then free the last
                // and allocate a new one.
                //
                if (currentpage != page)
                {
                    // The setter shares this view cache with the getter and GetRow, so a write
                    // also moves the current page.
                    this.accessor?.Dispose();

                    Int64 size = 0;

                    //
                    // Compute the correct size so we are still operating within bounds.
                    //
                    if ((page + 1) * MemoryMappedMatrix<T>.PageSize < this.maxsize)
                    {
                        size = MemoryMappedMatrix<T>.PageSize;
                    }

                    this.accessor = this.mmf.CreateViewAccessor(page * MemoryMappedMatrix<T>.PageSize, size, MemoryMappedFileAccess.ReadWrite);
                    this.currentpage = page;
                }

                //
                // Using the index, compute the exact number of bytes in the current memory page that needs to be assigned.
                //
                Int64 offset = this.ComputeIndex(r, c) - (page * MemoryMappedMatrix<T>.PageSize);
                // Writes go straight into the shared mapping. No flush is made, and the data lives
                // only as long as the mapping does.
                this.accessor.Write(offset, ref value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Prevent instantiations without via factory method.
        /// </summary>
        private MemoryMappedMatrix()
        {
        }
      
        #endregion

        #region Create Method
      
        /// <summary>
        /// Static factory method for instantiating and properly configuring a memory mapped matrix.
        /// </summary>
        /// <param name="rows">The number of rows in the matrix to be created.</param>
        /// <param name="columns">The number of columns in the matrix to be created.</param>
        /// <returns>The newly created memory-mapped matrix.</returns>
        public static MemoryMappedMatrix<T> Create(Int32 rows, Int32 columns)
        {
            // The private constructor forces construction through here, so valuesize and maxsize
            // are always set before any access.
            MemoryMappedMatrix<T> matrix = new MemoryMappedMatrix<T>
            {
                //
                // Compute the byte requirement of the matrix item type
                //
                valuesize = Marshal.SizeOf(typeof(T)),

                RowCount = rows,
                ColumnCount = columns
            };

            //
            // Compute the total size in bytes of the memory-mapped matrix
            //
            matrix.maxsize = ((Int64)rows * columns * matrix.valuesize);
            
            // The map is created without a backing file path. A new GUID name keeps each matrix's
            // mapping distinct.
            try
            {
                //
                // Allocate a new file for the memory-mapped matrix based on its size
                //
               matrix.mmf = MemoryMappedFile.CreateNew(Guid.NewGuid().ToString(), matrix.maxsize, MemoryMappedFileAccess.ReadWrite);
            }
            catch
            {
                // Every failure, including invalid sizes such as zero rows, is reported as out of
                // memory, and the original exception is dropped.
                throw new Exception("The matrix could not be created because the system could not allocate enough memory.");
            }

            return matrix;
        }
      
        #endregion
      
        #region Finalizers and IDisposable implementation
      
        /// <summary>
        /// Finalizer method.
        /// </summary>
        ~MemoryMappedMatrix()
        {
            // The finalizer disposes the current view and the mapping.
            Dispose();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the values of a row of the matrix.
        /// </summary>
        /// <param name="r">The index of the row whose values are to be returned.</param>
        /// <returns>An array containing the values of the row.</returns>
        public T[] GetRow(Int32 r)
        {
            // The page is found from the row's first cell only. ReadArray below assumes the whole
            // row lies in that page. A row that crosses a page boundary is read cell by cell
            // instead.
            Int32 page = this.ComputePage(r, 0);

            if (this.ComputePage(r, this.ColumnCount - 1) != page)
            {
                T[] cells = new T[this.ColumnCount];

                for (Int32 c = 0; c < this.ColumnCount; c++)
                {
                    cells[c] = this[r, c];
                }

                return cells;
            }

            //
            // Check if the current chunk of memory is the same being requested. If it isn't then free the last
            // and allocate a new one.
            //
            if (this.currentpage != page)
            {
                this.accessor?.Dispose();

                Int64 size = 0;

                //
                // Compute the correct size so we are still operating within bounds.
                //
                if ((page + 1) * MemoryMappedMatrix<T>.PageSize < this.maxsize)
                {
                    size = MemoryMappedMatrix<T>.PageSize;
                }

                this.accessor = this.mmf.CreateViewAccessor(page * MemoryMappedMatrix<T>.PageSize, size, MemoryMappedFileAccess.ReadWrite);
                this.currentpage = page;
            }

            Int64 offset = this.ComputeIndex(r, 0) - (page * MemoryMappedMatrix<T>.PageSize);
            T[] row = new T[ColumnCount];

            // This reads ColumnCount elements from the row start. It needs the row to fit within
            // the page's view.
            this.accessor.ReadArray(offset, row, 0, ColumnCount);
          
            return row;
        }
      
        /// <summary>
        /// Returns the values of a column of the matrix.
        /// </summary>
        /// <param name="c">The index of the column whose values are to be returned.</param>
        /// <returns>An array containing the values of the column.</returns>
        public T[] GetColumn(Int32 c)
        {
            // Column reads go cell by cell through the indexer. A column that spans many pages
            // remaps once per page change.
            List<T> column = new List<T>();

            for (Int32 r = 0; r < this.RowCount; r++)
            {
                column.Add(this[r, c]);
            }

            return column.ToArray();
        }

        /// <summary>
        /// Computes the beginning pedestal within a memory-mapped file chunk based an index.
        /// </summary>
        /// <param name="r">The row index.</param>
        /// <param name="c">The column index.</param>
        /// <returns>Pedestal offset for the memory-mapped file chunk.</returns>
        private Int64 ComputeIndex(Int32 r, Int32 c)
        {
            // Row-major byte offset. The cast to Int64 keeps r * ColumnCount from overflowing
            // Int32 on large matrices.
            return ((Int64)r * ColumnCount + c) * valuesize;
        }

        /// <summary>
        /// Computes the appropriate memory-mapped file chunk based on an index.
        /// </summary>
        /// <param name="r">The row index.</param>
        /// <param name="c">The column index.</param>
        /// <returns>The memory-mapped file chunk used to access the matrix element specified.</returns>
        private Int32 ComputePage(Int32 r, Int32 c)
        {
            // Convert.ToInt32 throws OverflowException when the page number exceeds
            // Int32.MaxValue, instead of wrapping.
            return Convert.ToInt32(this.ComputeIndex(r, c) / MemoryMappedMatrix<T>.PageSize);
        }

        /// <summary>
        /// The finalizer is not suppressed, so Dispose can run again from the finalizer. The null
        /// checks make that second call harmless.
        /// </summary>
        public void Dispose()
        {
            if (this.accessor != null)
            {
                this.accessor.Dispose();
                this.accessor = null;
                this.currentpage = -1;
            }

            if (mmf != null)
            {
                this.mmf.Dispose();
                this.mmf = null;
            }
        }
        #endregion
    }
}
