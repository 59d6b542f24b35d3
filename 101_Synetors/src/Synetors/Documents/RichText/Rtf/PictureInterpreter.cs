/*
 * Builds one PictureInfo from an RTF picture group and hands it to a caller's callback.
 * LoadPicture takes a per-thread reused instance, resets it and walks the group. The static tag
 * and group maps send each control word or nested group to a lambda that fills the current
 * PictureInfo. Text in the pict group is appended as hex data and text in the IGImageNodeId group
 * as the node id. Shape property groups go to ShapePropertyInterpreter, and each result is added
 * to the picture's property list.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;
using Itenso.Rtf.Converter.Image;



namespace Synetors.Documents.RichText.Rtf
{
	#region PictureInterpreter

	internal class PictureInterpreter : InterpreterBase<PictureInterpreter>
	{

		// ----------------------------------------------------------------------
		// Properties
		// ----------------------------------------------------------------------

		[ThreadStatic]
		private static PictureInterpreter _instance;

		/// <summary>
		/// The picture being built. Each Initialize resets it to null, and it is created lazily, so
		/// the callback gets null if no handler created it.
		/// </summary>
		private PictureInfo _currentPictureInfo;
		/// <summary>
		/// Both maps are built once when the type is initialized and are shared by every thread;
		/// only instance state is per thread.
		/// </summary>
		private static readonly Dictionary<string, Action<PictureInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, Action<PictureInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();

		protected override Dictionary<string, Action<PictureInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		} // GroupActionMap


		protected override void Initialize( RichTextDocumentInterpreter owner )
		{
			// The instance is reused across calls on a thread, so clearing here keeps the previous
			// picture from leaking into the next load.
			_currentPictureInfo = null;
			base.Initialize( owner );
		} // Initialize


		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		} // OnUnsupportedContentDetected


		protected override Dictionary<string, Action<PictureInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		} // TagActionMap


		private static Dictionary<string, Action<PictureInterpreter, IRtfGroup>> CreateGroupActionMap()
		{

			Dictionary<string, Action<PictureInterpreter, IRtfGroup>> groupActionMap =
				new Dictionary<string, Action<PictureInterpreter, IRtfGroup>>();

			// Starting a pict group creates the PictureInfo if none exists; its text children are
			// treated as hex image data.
			groupActionMap["pict"] = ( i, g ) =>
				{
					i.VisitChildrenOfGroup( g,
						i.InitializePictureInfo,
						null,
						i.AppendPictureHexData,
						true );
				};

			// Node id text is kept only if a picture already exists, because AppendIGImageNodeId
			// drops it otherwise.
			groupActionMap[ "IGImageNodeId" ] = ( i, g ) =>
				{
					i.VisitChildrenOfGroup( g,
						null,
						null,
						i.AppendIGImageNodeId,
						false );
				};

			groupActionMap["picprop"] = ( i, g ) =>
				{
					i.VisitChildrenOfGroup( g, null, null, null, true );
					
				};

			groupActionMap["sp"] = ( i, g ) =>
				{
					// Each loaded shape property is added to the current picture, which is created
					// first if needed.
					ShapePropertyInterpreter.LoadShapeProperty( i._owner, g, p =>
						{
							i.GetCurrentPictureInfoAllocated().Properties.Add( p );
						} );
				};

			return groupActionMap;

		} // CreateGroupActionMap


		private static Dictionary<string, Action<PictureInterpreter, IRtfTag>> CreateTagActionMap()
		{

			Dictionary<string, Action<PictureInterpreter, IRtfTag>> tagActionMap =
				new Dictionary<string, Action<PictureInterpreter, IRtfTag>>();

			// Crop and size values are stored as the tag's number; if a tag repeats, the last one
			// wins.
			tagActionMap["piccropb"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().CropBottomHeight = t.ValueAsNumber;
			};

			tagActionMap["piccropl"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().CropLeftWidth = t.ValueAsNumber;
			};

			tagActionMap["piccropr"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().CropRightWidth = t.ValueAsNumber;
			};

			tagActionMap["piccropt"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().CropTopHeight = t.ValueAsNumber;
			};

			// The format tags overwrite one another, so the last format tag seen in the group
			// decides the format.
			tagActionMap["emfblip"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.EnhancedWindowsMetafile;
			};

			tagActionMap["jpegblip"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.Jpeg;
			};

			tagActionMap["pngblip"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.Png;
			};

			tagActionMap["wbitmap"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.WindowsBitmap;
			};

			tagActionMap["dibitmap"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.DeviceIndependentBitmap;
			};

			tagActionMap["wmetafile"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().Format = RichTextImageFormat.WindowsMetafile;
			};

			tagActionMap["pichgoal"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().DesiredHeight = t.ValueAsNumber;
			};

			tagActionMap["picscaley"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().ScaleY = t.ValueAsNumber;
			};

			tagActionMap["picwgoal"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().DesiredWidth = t.ValueAsNumber;
			};

			tagActionMap["picscalex"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().ScaleX = t.ValueAsNumber;
			};

			tagActionMap["shplid"] = ( i, t ) =>
			{
				i.GetCurrentPictureInfoAllocated().ShapeId = t.ValueAsNumber;
			};

			return tagActionMap;

		} // CreateTagActionMap


		// ----------------------------------------------------------------------
		// Methods
		// ----------------------------------------------------------------------

		public static void LoadPicture( RichTextDocumentInterpreter owner, IRtfGroup group, Action<PictureInfo> completedCallback )
		{
			// Passing the thread-static field by ref lets GetInstance reuse one interpreter per
			// thread.
			var i = GetInstance( ref _instance );

			try
			{
				i.Initialize( owner );
				i.VisitGroup( group );
				// The callback runs before Cleanup, so it sees the finished object; it is skipped
				// if visiting throws.
				completedCallback( i._currentPictureInfo );
			}
			finally
			{
				// Cleanup runs on success and on failure, leaving the shared instance ready for
				// the next call.
				i.Cleanup();
			}
		} // LoadPicture


		private void AppendIGImageNodeId(string id)
		{
			if ( _currentPictureInfo == null )
				return;

			// Pieces concatenate in arrival order; "ab" then "12" gives "ab12".
			_currentPictureInfo.NodeId += id;
		} // AppendIGImageNodeId


		private void AppendPictureHexData( string pictureHexData )
		{
			var pictureInfo = GetCurrentPictureInfoAllocated();
			// Hex text can arrive in several chunks, joined in order; "0A1B" then "2C" gives
			// "0A1B2C".
			pictureInfo.HexDataText += pictureHexData;
		} // AppendPictureHexData


		private PictureInfo GetCurrentPictureInfoAllocated()
		{
			// Lazy creation gives tags and properties a target even when they are seen before the
			// pict group starts one.
			if ( _currentPictureInfo == null )
				InitializePictureInfo();

			return _currentPictureInfo;
		} // GetCurrentPictureInfoAllocated


		private void InitializePictureInfo()
		{
			// we ignore a new pic starting within a pic
			if ( _currentPictureInfo != null )
				return;

			_currentPictureInfo = new PictureInfo();
		} // InitializePictureInfo

	} // PictureInterpreter

	#endregion PictureInterpreter

} // Synetors.Documents.RichText.Rtf
