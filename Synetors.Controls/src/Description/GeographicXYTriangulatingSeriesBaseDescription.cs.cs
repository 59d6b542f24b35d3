/*
 * Describes an abstract series type that adds no properties of its own. Its metadata class
 * registers the parent host metadata first, then fills and registers a dictionary that holds only
 * inherited entries. No description constructor is registered for it.
 */
using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public abstract class GeographicXYTriangulatingSeriesBaseDescription : GeographicMapSeriesHostDescription
    {
        public override string Type
        {
            get {
                return "GeographicXYTriangulatingSeriesBase";
            }
        }

        public GeographicXYTriangulatingSeriesBaseDescription()
        {
        }
    }

    public class GeographicXYTriangulatingSeriesBaseDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        /// <summary>
        /// The dictionary is static, so it is built once and then shared by every context. After
        /// that, the dictionary is marked seen on the context unless the context already reports
        /// it.
        /// </summary>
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
            GeographicMapSeriesHostDescriptionMetadata.FillMetadata(metadata);
        }

        public static void Register(TypeDescriptionContext context)
        {
            GeographicMapSeriesHostDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("GeographicXYTriangulatingSeriesBase", _metadata);
        }
    }
}
