/*
 * Turns one RTF picture group into a PictureInfo and hands it to a callback. LoadPicture takes the
 * per-thread instance, initializes it, visits the group and passes on the collected picture.
 * Cleanup runs even if visiting or the callback throws. The group and tag handlers fill a single
 * PictureInfo that is created lazily on first use. Control words set crop, size, scale, shape id
 * and image format; picture text builds up as hex data; and sp groups add shape properties through
 * ShapePropertyInterpreter.
 */
namespace Synetors.Documents.RichText.Rtf
{
    using System;
    using System.Collections.Generic;
    using Itenso.Rtf;
    using Itenso.Rtf.Experimental;

    internal class PictureInterpreter : InterpreterBase<PictureInterpreter>
    {
        #region Data Members

        /// <summary>
        /// Reused for every picture loaded on the same thread, so Initialize must clear
        /// _currentPictureInfo before each load.
        /// </summary>
        [ThreadStatic]
        private static PictureInterpreter _instance;

        private static readonly Dictionary<string, Action<PictureInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
        private static readonly Dictionary<string, Action<PictureInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();
        /// <summary>
        /// The picture being built; null until a pict group or any picture tag allocates it.
        /// </summary>
        private PictureInfo _currentPictureInfo;

        #endregion Data Members

        #region Constructors

        public PictureInterpreter()
        {
        }

        #endregion Constructors

        #region Base class overrides

        protected override Dictionary<string, Action<PictureInterpreter, IRtfGroup>> GroupActionMap
        {
            get { return _groupActionMap; }
        }

        protected override void Initialize( RichTextDocumentInterpreter owner )
        {
            _currentPictureInfo = null;

            base.Initialize( owner );
        }

        public override void OnUnsupportedContentDetected()
        {
            _owner.OnUnsupportedContentDetected();
        }

        protected override Dictionary<string, Action<PictureInterpreter, IRtfTag>> TagActionMap
        {
            get { return _tagActionMap; }
        }

        #endregion Base class overrides

        #region Static Methods

        private static Dictionary<string, Action<PictureInterpreter, IRtfGroup>> CreateGroupActionMap()
        {
            // pict allocates the picture and sends its text to AppendPictureHexData. IGImageNodeId
            // text only extends a picture that already exists. picprop is visited with no
            // handlers. Each sp group yields one ShapeProperty, which is added to the picture.
            return new Dictionary<String, Action<PictureInterpreter, IRtfGroup>>
            {
                { "pict", delegate( PictureInterpreter i, IRtfGroup g ) { i.VisitChildrenOfGroup( g, i.InitializePictureInfo, null, i.AppendPictureHexData, true ); } },
                { "IGImageNodeId", delegate( PictureInterpreter i, IRtfGroup g ) { i.VisitChildrenOfGroup( g, null, null, i.AppendIGImageNodeId, false ); } },
                { "picprop", delegate( PictureInterpreter i, IRtfGroup g ) { i.VisitChildrenOfGroup( g, null, null, null, true ); } }, // ignore children for real
                { "sp", delegate( PictureInterpreter i, IRtfGroup g ) { ShapePropertyInterpreter.LoadShapeProperty( i._owner, g, delegate( ShapeProperty p ) { i.GetCurrentPictureInfoAllocated().Properties.Add( p ); } ); } },
            };
        }

        private static Dictionary<string, Action<PictureInterpreter, IRtfTag>> CreateTagActionMap()
        {
            // Each blip tag overwrites Format, so the last one in the group decides it. Numeric
            // tags store ValueAsNumber unchanged.
            return new Dictionary<String, Action<PictureInterpreter, IRtfTag>>
            {
                { "piccropb", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().CropBottomHeight = t.ValueAsNumber; } },
                { "piccropl", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().CropLeftWidth = t.ValueAsNumber; } },
                { "piccropr", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().CropRightWidth = t.ValueAsNumber; } },
                { "piccropt", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().CropTopHeight = t.ValueAsNumber; } },
                { "emfblip", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.Emf; } },
                { "jpegblip", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.Jpeg; } },
                { "pngblip", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.Png; } },
                { "wbitmap", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.Bmp; } },
                { "dibitmap", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.Dib; } },
                { "wmetafile", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.Wmf; } },
                { "pichgoal", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().DesiredHeight = t.ValueAsNumber; } },
                { "picscaley", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().ScaleY = t.ValueAsNumber; } },
                { "picwgoal", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().DesiredWidth = t.ValueAsNumber; } },
                { "picscalex", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().ScaleX = t.ValueAsNumber; } },
                { "shplid", delegate( PictureInterpreter i, IRtfTag t ) { i.GetCurrentPictureInfoAllocated().ShapeId = t.ValueAsNumber; } },
            };
        }

        #endregion Static Methods

        #region Methods

        #region Public Methods

        public static void LoadPicture( RichTextDocumentInterpreter owner, IRtfGroup group, Action<PictureInfo> completedCallback )
        {
            PictureInterpreter instance = InterpreterBase<PictureInterpreter>.GetInstance( ref _instance );
            try
            {
                // Initialize drops any picture left from an earlier call on this thread.
                instance.Initialize( owner );
                instance.VisitGroup( group );
                // The callback receives null if nothing in the group allocated a picture.
                completedCallback( instance._currentPictureInfo );
            }
            finally
            {
                instance.Cleanup();
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Node id text is dropped when no picture exists yet.
        /// </summary>
        private void AppendIGImageNodeId( string id )
        {
            if ( null == _currentPictureInfo )
            {
                return;
            }
            _currentPictureInfo.NodeId += id;
        }

        /// <summary>
        /// Hex text may arrive in several chunks; each chunk is concatenated in arrival order.
        /// </summary>
        private void AppendPictureHexData( string pictureHexData )
        {
            GetCurrentPictureInfoAllocated().HexDataText += pictureHexData;
        }

        /// <summary>
        /// Every tag handler goes through this, so the first tag creates the picture if the pict
        /// initializer has not.
        /// </summary>
        private PictureInfo GetCurrentPictureInfoAllocated()
        {
            if ( null == _currentPictureInfo )
            {
                InitializePictureInfo();

            }
            return _currentPictureInfo;
        }

        /// <summary>
        /// An existing picture is kept, so a nested pict group or a tag seen before the pict group
        /// adds to the same object instead of starting a new one.
        /// </summary>
        private void InitializePictureInfo()
        {
            if ( null != _currentPictureInfo )
            {
                return;
            }
            _currentPictureInfo = new PictureInfo();
        }

        #endregion Private Methods

        #endregion Methods
    }
}
