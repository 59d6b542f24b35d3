using System.Collections.Generic;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;

namespace Synetors.Documents.RichText.Rtf
{
	/// <summary>
	/// Builds one ShapeProperty from an "sp" group: a name from "sn" plus a value that is text from
	/// "sv", bytes from "svb" or a picture from "pict".
	/// </summary>
	internal class ShapePropertyInterpreter : InterpreterBase<ShapePropertyInterpreter>
	{
		#region Fields

		// Performance Note: Keep the singleton field on a per-thread basis to increase 
		// the performance for multi-threaded conversion of RTF to RichText documents.
		[System.ThreadStatic]
		private static ShapePropertyInterpreter _instance;

		private ShapeProperty _currentShapeProperty;

		#endregion // Fields

		#region Constructors

		public ShapePropertyInterpreter()
		{
		}
		#endregion // Constructors

		#region Properties

		protected override Dictionary<string, System.Action<ShapePropertyInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		protected override void Initialize(RichTextDocumentInterpreter owner)
		{
			// Reset so a property from a previous call on this per-thread instance is not returned
			// again.
			_currentShapeProperty = null;
			base.Initialize(owner);
		}

		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		}

		protected override Dictionary<string, System.Action<ShapePropertyInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		#endregion // Properties

		#region Methods

		private static Dictionary<string, System.Action<ShapePropertyInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			var groupActionMap = new Dictionary<string, System.Action<ShapePropertyInterpreter, IRtfGroup>>();

			#region HACK: a fix to suppor the \{pict\ group inside of the \{sp\ group are required partly due to a bad design
			// in the RTF reader library. The RTF spec says that the picture property value has the holder Destination 
			// (see section Destination Control Words, sub-section Special Destinations, sub-sub-section Circle) 
			// and thus must be enclosed in a sub-group. However, the control word is defined as Flag. Because of 
			// this, when reading the RTF documents we cannot distinguish between destination groups and property value 
			// groups and thus the picture property value group is handled as destination group within the library 
			// which wrongly cuts off the picture content.
			groupActionMap["pict"] = delegate(ShapePropertyInterpreter i, IRtfGroup g)
				{
					// A picture replaces Value, and it does not clear ValueText, so both may end
					// up set.
					PictureInterpreter.LoadPicture(
						i._owner,
						g,
						i.OnPictureLoaded);
				};
			#endregion // HACK

			// Entering the group allocates the property, so the callback gets a non-null property
			// even when the group has no name or value.
			groupActionMap["sp"] = delegate(ShapePropertyInterpreter i, IRtfGroup g)
				{
					i.VisitChildrenOfGroup(g,
						i.InitializeShapeProperty,
						null,
						null,
						true);
				};

			groupActionMap["sn"] = delegate(ShapePropertyInterpreter i, IRtfGroup g)
				{
					// A name split across several text runs is joined; the first part is appended
					// to a null Name, which concatenation treats as empty.
					i.VisitChildrenOfGroup(g,
						null,
						null,
						i.AppendShapePropertyName,
						true);
				};

			groupActionMap["sv"] = delegate(ShapePropertyInterpreter i, IRtfGroup g)
				{
					i.VisitChildrenOfGroup(g,
						null,
						null,
						i.AppendShapePropertyValue,
						true);
				};

			groupActionMap["svb"] = delegate(ShapePropertyInterpreter i, IRtfGroup g)
				{
					// The hex text is gathered as ValueText by the nested "sv" group, then decoded
					// once the group finishes. That is why the decode runs as the group-end action
					// and not per text run.
					i.VisitChildrenOfGroup(g,
						null,
						i.OnBinaryValueLoaded,
						null,
						true);
				};

			return groupActionMap;
		}

		private static Dictionary<string, System.Action<ShapePropertyInterpreter, IRtfTag>> CreateTagActionMap()
		{
			var tagActionMap = new Dictionary<string, System.Action<ShapePropertyInterpreter, IRtfTag>>();

			return tagActionMap;
		}


		public static void LoadShapeProperty(
			RichTextDocumentInterpreter owner,
			IRtfGroup group,
			System.Action<ShapeProperty> completedCallback)
		{
			ShapePropertyInterpreter instance = GetInstance(ref _instance);

			try
			{
				instance.Initialize(owner);
				instance.VisitGroup(group);

				// The property is handed over before Cleanup, because Cleanup may reset instance
				// state.
				completedCallback(instance._currentShapeProperty);
			}
			finally
			{
				instance.Cleanup();
			}
		}

		private void AppendShapePropertyName(string shapePropertyName)
		{
			var shapeProperty  = GetCurrentShapePropertyAllocated();

			shapeProperty.Name += shapePropertyName;
		}

		private void AppendShapePropertyValue(string shapePropertyValue)
		{
			var shapeProperty = GetCurrentShapePropertyAllocated();

			shapeProperty.ValueText += shapePropertyValue;
		}

		private ShapeProperty GetCurrentShapePropertyAllocated()
		{
			if (_currentShapeProperty == null)
				InitializeShapeProperty();

			return _currentShapeProperty;
		}

		private void InitializeShapeProperty()
		{
			// this can happen, because tags like \sn and \sv override the initialize method
			// but even the first tag after the \shp defines "shpinfo" property. Thus 

			// we need to accept multiple initialization calls but only allow the first one
			if (_currentShapeProperty != null)
				return;

			_currentShapeProperty = new ShapeProperty();
		}

		private void OnBinaryValueLoaded()
		{
			var shapeProperty = GetCurrentShapePropertyAllocated();

			// This relies on "sv" having appended the hex text first. With no text, ValueText is
			// null when it is decoded.
			shapeProperty.Value = RtfUtilities.DecodeHexEncodedBytes(shapeProperty.ValueText);
			// Cleared so the value is held only in decoded form, in Value.
			shapeProperty.ValueText = null;
		}

		private void OnPictureLoaded(PictureInfo pictureInfo)
		{
			GetCurrentShapePropertyAllocated().Value = pictureInfo;
		}

		#endregion // Methods

		#region Lazy Initializations
		private static readonly Dictionary<string, System.Action<ShapePropertyInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, System.Action<ShapePropertyInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();
		#endregion // Lazy Initializations
	}
}
