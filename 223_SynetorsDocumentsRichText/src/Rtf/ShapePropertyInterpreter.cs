/*
 * Builds one ShapeProperty from an RTF sp group, using a reusable per-thread instance.
 * LoadShapeProperty resets state, walks the group, passes _currentShapeProperty to the callback,
 * and runs Cleanup even if any step throws. Text from sn groups is concatenated into Name and text
 * from sv groups into ValueText. The text of an svb group is converted into Value once it is
 * complete. A nested picture becomes the Value. The property object is created lazily by whichever
 * handler needs it first.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
	internal class ShapePropertyInterpreter : InterpreterBase<ShapePropertyInterpreter>
	{
		[ThreadStatic]
		private static ShapePropertyInterpreter _instance;

		protected override Dictionary<string, Action<ShapePropertyInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		protected override void Initialize(RichTextDocumentInterpreter owner)
		{
			// Cleared first so the reused per-thread instance starts each property fresh instead
			// of appending to the previous one.
			_currentShapeProperty = null;
			base.Initialize(owner);
		}

		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		}

		protected override Dictionary<string, Action<ShapePropertyInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		private static Dictionary<string, Action<ShapePropertyInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			// svb passes both a text handler and OnBinaryValueLoaded. OnBinaryValueLoaded decodes
			// ValueText, so it depends on all svb text having been appended before it runs. sn and
			// sv only accumulate strings.
			return new Dictionary<string, Action<ShapePropertyInterpreter, IRtfGroup>>
					   {

						   {
							   "pict",
							   (i, g) => PictureInterpreter.LoadPicture(i._owner, g, i.OnPictureLoaded)
						   },
						   {
							   "sp",
							   (i, g) => i.VisitChildrenOfGroup(g, i.InitializeShapeProperty, null, null, true)
						   },
						   {
							   "sn",
							   (i, g) => i.VisitChildrenOfGroup(g, null, null, i.AppendShapePropertyName, true)
						   },
						   {
							   "sv",
							   (i, g) => i.VisitChildrenOfGroup(g, null, null, i.AppendShapePropertyValue, true)
						   },
						   {
							   "svb",
							   (i, g) => i.VisitChildrenOfGroup(g, null, i.OnBinaryValueLoaded, i.AppendShapePropertyValue, true)
						   }
					   };
		}

		private static Dictionary<string, Action<ShapePropertyInterpreter, IRtfTag>> CreateTagActionMap()
		{
			// No tag has its own action here, so property content comes only from the group
			// handlers above.
			return new Dictionary<string, Action<ShapePropertyInterpreter, IRtfTag>>
					   {

					   };
		}

		public static void LoadShapeProperty(RichTextDocumentInterpreter owner, IRtfGroup group, Action<ShapeProperty> completedCallback)
		{
			var interpreter = GetInstance(ref _instance);
			try
			{
				interpreter.Initialize(owner);
				interpreter.VisitGroup(group);

				// This is null if the group produced no name, value or picture.
				completedCallback(interpreter._currentShapeProperty);
			}
			finally
			{
				interpreter.Cleanup();
			}
		}

		private void AppendShapePropertyName(string shapePropertyName)
		{
			GetCurrentShapePropertyAllocated().Name += shapePropertyName;
		}

		private void AppendShapePropertyValue(string shapePropertyValue)
		{
			GetCurrentShapePropertyAllocated().ValueText += shapePropertyValue;
		}

		private ShapeProperty GetCurrentShapePropertyAllocated()
		{
			if (_currentShapeProperty == null)
			{
				InitializeShapeProperty();
			}
			return _currentShapeProperty;
		}

		private void InitializeShapeProperty()
		{
			if (_currentShapeProperty != null)
			{
				return;
			}
			_currentShapeProperty = new ShapeProperty();
		}

		private void OnBinaryValueLoaded()
		{
			var currentShapeProperty = GetCurrentShapePropertyAllocated();
			// The accumulated hex text is decoded into Value and ValueText is then cleared, so a
			// binary property is read from Value only.
			currentShapeProperty.Value = RtfUtilities.DecodeHexEncodedBytes(currentShapeProperty.ValueText);
			currentShapeProperty.ValueText = null;
		}

		private void OnPictureLoaded(PictureInfo pictureInfo)
		{
			// A picture overwrites any Value set earlier, such as decoded svb bytes, because Value
			// holds a single object.
			GetCurrentShapePropertyAllocated().Value = pictureInfo;
		}

		private ShapeProperty _currentShapeProperty;

		public ShapePropertyInterpreter() { }

		private static readonly Dictionary<string, Action<ShapePropertyInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, Action<ShapePropertyInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();
	}
}
