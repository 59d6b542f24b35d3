using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Synetors.Documents.Core.Packaging;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Imaging;

namespace Synetors.Documents.Core
{
    #region OfficeDocumentManager

    /// <summary>
    /// The state shared by the part managers while a document is written or read: the conformance
    /// class it is written in, the part being processed and the XML namespaces the document uses.
    /// </summary>
    internal abstract class OfficeDocumentManager
    {
        private readonly Dictionary<string, XmlNamespaceDefinitionBase> _namespaceDefinitions =
            new Dictionary<string, XmlNamespaceDefinitionBase>(StringComparer.Ordinal);

        /// <summary>
        /// namespaceDefinitions are the namespaces the document's parts may use; each is found by
        /// its transitional and by its strict URI.
        /// </summary>
        protected OfficeDocumentManager(ST_ConformanceClass conformance, IEnumerable<XmlNamespaceDefinitionBase> namespaceDefinitions)
        {
            this.Conformance = conformance;

            foreach (XmlNamespaceDefinitionBase definition in namespaceDefinitions)
            {
                _namespaceDefinitions[definition.GetNamespaceUri(ST_ConformanceClass.transitional)] = definition;
                _namespaceDefinitions[definition.GetNamespaceUri(ST_ConformanceClass.strict)] = definition;
            }
        }

        public ST_ConformanceClass Conformance { get; private set; }

        /// <summary>
        /// The part being read or written.
        /// </summary>
        public IPackagePart ActivePart { get; set; }

        /// <summary>
        /// The definition of the namespace with this URI (strict or transitional), or null.
        /// </summary>
        public XmlNamespaceDefinitionBase GetNamespaceDefinition(string namespaceUri)
        {
            XmlNamespaceDefinitionBase definition;
            _namespaceDefinitions.TryGetValue(namespaceUri ?? string.Empty, out definition);
            return definition;
        }
    }

    #endregion // OfficeDocumentManager

    #region WorkItem

    /// <summary>
    /// A step of a load or save. Steps here run on the calling thread as they are created, so a
    /// work item stands for finished work (with its result, for WorkItem&lt;T&gt;); a null work
    /// item means there was nothing to do.
    /// </summary>
    internal class WorkItem
    {
        protected WorkItem()
        {
        }

        public static WorkItem Create(Action action)
        {
            action();
            return new WorkItem();
        }

        public static WorkItem<T> FromResult<T>(T result)
        {
            return new WorkItem<T>(result);
        }

        /// <summary>
        /// Waits for the work to finish; it already has.
        /// </summary>
        public void ExecuteSynchronously()
        {
        }
    }

    internal class WorkItem<T> : WorkItem
    {
        internal WorkItem(T result)
        {
            this.Result = result;
        }

        public T Result { get; private set; }
    }

    /// <summary>
    /// Chaining of work items; a null item counts as finished work.
    /// </summary>
    internal static class Async
    {
        public static WorkItem If(bool condition, Func<WorkItem> body)
        {
            return condition ? body() : null;
        }

        public static WorkItem ForEach<T>(IEnumerable<T> items, Func<T, WorkItem> body)
        {
            foreach (T item in items)
                body(item);

            return null;
        }

        public static WorkItem Then(this WorkItem workItem, Action next)
        {
            return WorkItem.Create(next);
        }

        public static WorkItem Then(this WorkItem workItem, Func<WorkItem> next)
        {
            return next();
        }
    }

    #endregion // WorkItem

    #region Utilities

    internal static class Utilities
    {
        /// <summary>
        /// The exception for text that is not a valid T.
        /// </summary>
        public static FormatException CreateFormatException<T>(string value)
        {
            return new FormatException(string.Format("'{0}' is not a valid {1} value.", value, typeof(T).Name));
        }

        public static double MidpointRoundingAwayFromZero(double value)
        {
            return Math.Round(value, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Notes something the reader or writer does not support; only a debugger sees it.
        /// </summary>
        [Conditional("DEBUG")]
        public static void LogDebuggerError(string message)
        {
            Debug.WriteLine(message);
        }

        public static byte[] StreamToArray(Stream stream)
        {
            MemoryStream memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }
    }

    #endregion // Utilities

    #region BinaryData, ImageData

    /// <summary>
    /// The bytes of a part kept as they are.
    /// </summary>
    internal class BinaryData
    {
        public BinaryData(byte[] buffer)
        {
            this.Buffer = buffer;
        }

        public byte[] Buffer { get; private set; }
    }

    /// <summary>
    /// The bytes of an image part and their format.
    /// </summary>
    internal class ImageData
    {
        public ImageData(ImageFormat format, Stream stream)
        {
            this.Format = format;
            this.Data = Utilities.StreamToArray(stream);
        }

        public ImageFormat Format { get; private set; }

        public byte[] Data { get; private set; }

        public void Save(Stream stream)
        {
            stream.Write(this.Data, 0, this.Data.Length);
        }
    }

    #endregion // BinaryData, ImageData
}

namespace Synetors.Imaging
{
    /// <summary>
    /// The formats of the image parts.
    /// </summary>
    internal enum ImageFormat
    {
        Bmp,
        Dib,
        Emf,
        Gif,
        Jpeg,
        Png,
        Tiff
    }
}

namespace Synetors.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// The conformance class of a document: transitional (ECMA-376 1st edition namespaces) or
    /// strict (ISO/IEC 29500 strict namespaces).
    /// </summary>
    internal enum ST_ConformanceClass
    {
        strict,
        transitional,
        Strict = strict,
        Transitional = transitional
    }

    /// <summary>
    /// The application whose document a part belongs to; it decides the part's location.
    /// </summary>
    internal enum OfficeApplication
    {
        Excel,
        Word,
        PowerPoint
    }
}
