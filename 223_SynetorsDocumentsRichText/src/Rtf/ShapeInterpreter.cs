/*
 * Reads one RTF shape group into a ShapeInfo. LoadShape resets a reusable per-thread interpreter,
 * walks the group, passes the result to the caller's callback, and runs Cleanup even if any step
 * throws. Handlers are looked up by keyword in two static maps and fill the shared
 * _currentShapeInfo with hex text, the shape id, a nested picture, and properties read by
 * ShapePropertyInterpreter. Each handler creates the ShapeInfo on first use, so whichever keyword
 * comes first allocates it.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
	internal class ShapeInterpreter : InterpreterBase<ShapeInterpreter>
	{
		/// <summary>
		/// Each thread gets its own reusable interpreter, while the static action maps below are
		/// built once and shared read-only by all threads.
		/// </summary>
		[ThreadStatic]
		private static ShapeInterpreter _instance;

		protected override Dictionary<string, Action<ShapeInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		protected override void Initialize(RichTextDocumentInterpreter owner)
		{
			// Cleared before base initialization so a shape from an earlier LoadShape call on the
			// same thread cannot carry over into this one.
			_currentShapeInfo = null;
			base.Initialize(owner);
		}

		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		}

		protected override Dictionary<string, Action<ShapeInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		private static Dictionary<string, Action<ShapeInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			// The shp start callback only allocates if needed, so data gathered earlier in the
			// group is kept. Each sp group adds one entry, so a shape with three sp groups ends
			// with three Properties.
			return new Dictionary<string, Action<ShapeInterpreter, IRtfGroup>>
					   {

						   {
							   "shp",
							   (i, g) =>
							   i.VisitChildrenOfGroup(g, delegate { i.InitializeShapeInfo(); }, null,
													  i.AppendShapeHexData, true)
						   },
						   {
							   "pict",
							   (i, g) =>
							   PictureInterpreter.LoadPicture(i._owner, g, i.OnPictureLoaded)
						   },
						   {
							   "shpinst",
							   (i, g) =>
							   i.VisitChildrenOfGroup(g, null, null, null, true)
						   },
						   {
							   "sp",
							   (i, g) =>
							   ShapePropertyInterpreter.LoadShapeProperty(i._owner, g,
																		  p => i.GetCurrentShapeInfoAllocated().Properties.Add(p)
								)
						   }
					   };
		}

		private static Dictionary<string, Action<ShapeInterpreter, IRtfTag>> CreateTagActionMap()
		{
			return new Dictionary<string, Action<ShapeInterpreter, IRtfTag>>
					   {

						   {
							   "shplid",
							   (i, t) =>
							   i.GetCurrentShapeInfoAllocated().ShapeId = t.ValueAsNumber
						   }
					   };
		}

		public static void LoadShape(RichTextDocumentInterpreter owner, IRtfGroup group, Action<ShapeInfo> completedCallback)
		{
			var interpreter = GetInstance(ref _instance);
			try
			{
				interpreter.Initialize(owner);
				interpreter.VisitGroup(group);

				// This can be null when no handler ran, because allocation is lazy.
				completedCallback(interpreter._currentShapeInfo);
			}
			finally
			{
				interpreter.Cleanup();
			}
		}

		private void AppendShapeHexData(string shapeHexData)
		{
			// Hex text arrives in fragments and is joined in order: "0A" then "1B" gives "0A1B".
			// The first += on a null string yields just the fragment.
			GetCurrentShapeInfoAllocated().HexDataText += shapeHexData;
		}

		private ShapeInfo GetCurrentShapeInfoAllocated()
		{
			if (_currentShapeInfo == null)
			{
				InitializeShapeInfo();
			}
			return _currentShapeInfo;
		}

		private void InitializeShapeInfo()
		{
			// Returns early if a ShapeInfo already exists, so a second shp group or an earlier tag
			// does not discard collected data.
			if (_currentShapeInfo != null)
			{
				return;
			}
			_currentShapeInfo = new ShapeInfo();
		}

		private void OnPictureLoaded(PictureInfo pictureInfo)
		{
			GetCurrentShapeInfoAllocated().PictureInfo = pictureInfo;
		}

		private ShapeInfo _currentShapeInfo;
		public ShapeInterpreter() { }

		private static readonly Dictionary<string, Action<ShapeInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, Action<ShapeInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();
	}
}
