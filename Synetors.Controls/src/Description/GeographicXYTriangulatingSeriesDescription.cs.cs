/*
 * Describes a triangulating geographic series as six string settings: longitude and latitude
 * paths, a triangle source reference and three triangle vertex paths. Each setter stores its
 * value, then calls MarkDirty with the property's own name, which is also the property's key in
 * the metadata dictionary. The metadata class fills the parent host's entries first and adds one
 * entry per property. On Register it registers the parent type first, then this type under its
 * Type string, without a description constructor.
 */
using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public abstract class GeographicXYTriangulatingSeriesDescription : GeographicMapSeriesHostDescription
    {
        /// <summary>
        /// Backing fields start null, so an unset path or source reference reads back as null.
        /// </summary>
        private string _longitudeMemberPath;
        private string _latitudeMemberPath;
        private string _trianglesSourceRef;
        private string _triangleVertexMemberPath1;
        private string _triangleVertexMemberPath2;
        private string _triangleVertexMemberPath3;

        public override string Type
        {
            get {
                return "GeographicXYTriangulatingSeries";
            }
        }

        public GeographicXYTriangulatingSeriesDescription()
        {
        }

        [ClientName("longitudeMemberPath")]
        public string LongitudeMemberPath
        {
            get { return _longitudeMemberPath; }
            set
            {
                // MarkDirty gets the PascalCase property name, not the camelCase client name from
                // the attribute, and this matches the metadata keys below.
                _longitudeMemberPath = value;
                MarkDirty("LongitudeMemberPath");
            }
        }

        [ClientName("latitudeMemberPath")]
        public string LatitudeMemberPath
        {
            get { return _latitudeMemberPath; }
            set
            {
                _latitudeMemberPath = value;
                MarkDirty("LatitudeMemberPath");
            }
        }

        [ClientName("trianglesSourceRef")]
        public string TrianglesSourceRef
        {
            get { return _trianglesSourceRef; }
            set
            {
                _trianglesSourceRef = value;
                MarkDirty("TrianglesSourceRef");
            }
        }

        [ClientName("triangleVertexMemberPath1")]
        public string TriangleVertexMemberPath1
        {
            get { return _triangleVertexMemberPath1; }
            set
            {
                _triangleVertexMemberPath1 = value;
                MarkDirty("TriangleVertexMemberPath1");
            }
        }

        [ClientName("triangleVertexMemberPath2")]
        public string TriangleVertexMemberPath2
        {
            get { return _triangleVertexMemberPath2; }
            set
            {
                _triangleVertexMemberPath2 = value;
                MarkDirty("TriangleVertexMemberPath2");
            }
        }

        [ClientName("triangleVertexMemberPath3")]
        public string TriangleVertexMemberPath3
        {
            get { return _triangleVertexMemberPath3; }
            set
            {
                _triangleVertexMemberPath3 = value;
                MarkDirty("TriangleVertexMemberPath3");
            }
        }
    }

    public class GeographicXYTriangulatingSeriesDescriptionMetadata
    {
        /// <summary>
        /// Shared by every call and every context; EnsureMetadata builds it once and then reuses
        /// it.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Parent entries go in first, so any key set below with the same name replaces the
            // inherited value, because the indexer overwrites.
            GeographicMapSeriesHostDescriptionMetadata.FillMetadata(metadata);
            metadata["LongitudeMemberPath"] = "String";
            metadata["LatitudeMemberPath"] = "String";
            // Unlike the other five entries, this one is not a plain String descriptor, although
            // the property itself is a string.
            metadata["TrianglesSourceRef"] = "(w:TrianglesSource,p:TrianglesSource)DataRef::object";
            metadata["TriangleVertexMemberPath1"] = "String";
            metadata["TriangleVertexMemberPath2"] = "String";
            metadata["TriangleVertexMemberPath3"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // The parent type's registration runs before this type is ensured and registered.
            GeographicMapSeriesHostDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("GeographicXYTriangulatingSeries", _metadata);
        }
    }
}
