/*
 * Describes the arguments of a tile image request: a tile level, an X and a Y tile position, and
 * an image URI string, each recorded with MarkDirty when set. The metadata class has no parent to
 * inherit from, so its dictionary holds exactly these four entries. Register adds a factory that
 * creates a fresh description for the type name, then registers the dictionary.
 */
using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class GetTileImageUriArgsDescription : Description
    {
        /// <summary>
        /// The integer fields default to 0, and the setters accept any int, negative ones included,
        /// without range checks.
        /// </summary>
        private int _tileLevel;
        private int _tilePositionX;
        private int _tilePositionY;
        private string _tileImageUri;

        public virtual string Type
        {
            get {
                return "GetTileImageUriArgs";
            }
        }

        public GetTileImageUriArgsDescription()
        {
        }

        [ClientName("tileLevel")]
        public int TileLevel
        {
            get { return _tileLevel; }
            set
            {
                _tileLevel = value;
                MarkDirty("TileLevel");
            }
        }

        [ClientName("tilePositionX")]
        public int TilePositionX
        {
            get { return _tilePositionX; }
            set
            {
                _tilePositionX = value;
                MarkDirty("TilePositionX");
            }
        }

        [ClientName("tilePositionY")]
        public int TilePositionY
        {
            get { return _tilePositionY; }
            set
            {
                _tilePositionY = value;
                MarkDirty("TilePositionY");
            }
        }

        [ClientName("tileImageUri")]
        public string TileImageUri
        {
            get { return _tileImageUri; }
            set
            {
                _tileImageUri = value;
                MarkDirty("TileImageUri");
            }
        }
    }

    public class GetTileImageUriArgsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // Returns early when the context already reports this dictionary; the factory and
            // Register calls below still run on every call to Register.
            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // Keys are the PascalCase property names, the same strings the setters pass to
            // MarkDirty.
            metadata["TileLevel"] = "Number:int";
            metadata["TilePositionX"] = "Number:int";
            metadata["TilePositionY"] = "Number:int";
            metadata["TileImageUri"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // The lambda returns a new instance on each call, so objects built through the context
            // never share state.
            context.RegisterDescriptionConstructor("GetTileImageUriArgs", () => { return new GetTileImageUriArgsDescription(); });
            context.Register("GetTileImageUriArgs", _metadata);
        }
    }
}
