/*
 * Builds one ShapeInfo from an RTF shape group by looking up each child group or tag in two static
 * maps keyed by control word. A \shp group creates the shape and collects its loose text as hex
 * data, \pict attaches a picture, each \sp adds a property loaded by ShapePropertyInterpreter, and
 * \shplid sets the id. LoadShape reuses a per-thread instance: it resets state, visits the group,
 * passes the result to the callback, and always cleans up. The shape is created lazily, so it
 * stays null unless some handler asks for it.
 */
using System.Collections.Generic;
using Itenso.Rtf;
using Itenso.Rtf.Interpreter;

namespace Synetors.Documents.RichText.Rtf
{
	internal class ShapeInterpreter : InterpreterBase<ShapeInterpreter>
	{
		#region Fields

		// Performance Note: Keep the singleton field on a per-thread basis to increase 
		// the performance for multi-threaded conversion of RTF to RichText documents.
		[System.ThreadStatic]
		private static ShapeInterpreter _instance;

		/// <summary>
		/// Shape for the current LoadShape call; every handler writes into this same object,
		/// obtained through GetCurrentShapeInfoAllocated.
		/// </summary>
		private ShapeInfo _currentShapeInfo;

		#endregion // Fields

		#region Constructors

		public ShapeInterpreter()
		{
		}
		#endregion // Constructors

		#region Properties

		protected override Dictionary<string, System.Action<ShapeInterpreter, IRtfGroup>> GroupActionMap
		{
			get { return _groupActionMap; }
		}

		protected override void Initialize(RichTextDocumentInterpreter owner)
		{
			_currentShapeInfo = null;
			base.Initialize(owner);
		}

		public override void OnUnsupportedContentDetected()
		{
			_owner.OnUnsupportedContentDetected();
		}

		protected override Dictionary<string, System.Action<ShapeInterpreter, IRtfTag>> TagActionMap
		{
			get { return _tagActionMap; }
		}

		#endregion // Properties

		#region Methods

		private static Dictionary<string, System.Action<ShapeInterpreter, IRtfGroup>> CreateGroupActionMap()
		{
			var groupActionMap = new Dictionary<string, System.Action<ShapeInterpreter, IRtfGroup>>();

			// InitializeShapeInfo makes sure the shape exists before any child writes to it, and
			// AppendShapeHexData gathers the group's text.
			groupActionMap["shp"] = delegate(ShapeInterpreter i, IRtfGroup g)
				{
					i.VisitChildrenOfGroup(g, 
						i.InitializeShapeInfo,
						null, 
						i.AppendShapeHexData, 
						true);
				};

			groupActionMap["pict"] = delegate(ShapeInterpreter i, IRtfGroup g)
				{
					PictureInterpreter.LoadPicture(
						i._owner,
						g,
						i.OnPictureLoaded);
				};

			groupActionMap["shpinst"] = delegate(ShapeInterpreter i, IRtfGroup g)
				{
					i.VisitChildrenOfGroup(g, 
						null, 
						null, 
						null, 
						true);
				};

			groupActionMap["sp"] = delegate(ShapeInterpreter i, IRtfGroup g)
				{
					ShapePropertyInterpreter.LoadShapeProperty(i._owner, g,
						delegate (ShapeProperty p)
						{
							// Each \sp group adds one property in document order; properties with
							// the same name are not merged.
							i.GetCurrentShapeInfoAllocated().Properties.Add(p);
						});
				};

			return groupActionMap;
		}

		private static Dictionary<string, System.Action<ShapeInterpreter, IRtfTag>> CreateTagActionMap()
		{
			var tagActionMap = new Dictionary<string, System.Action<ShapeInterpreter, IRtfTag>>();

			tagActionMap["shplid"] = delegate(ShapeInterpreter i, IRtfTag t)
				{
					// A later \shplid overwrites an earlier one.
					i.GetCurrentShapeInfoAllocated().ShapeId = t.ValueAsNumber;
				};

			return tagActionMap;
		}

		public static void LoadShape(
			RichTextDocumentInterpreter owner,
			IRtfGroup group,
			System.Action<ShapeInfo> completedCallback)
		{
			// The instance is cached in the thread-static field, so calls on the same thread share
			// one object and must not nest.
			ShapeInterpreter instance = GetInstance(ref _instance);

			try
			{
				instance.Initialize(owner);
				instance.VisitGroup(group);

				// The callback runs only if visiting finishes without throwing, while Cleanup runs
				// in either case.
				completedCallback(instance._currentShapeInfo);
			}
			finally
			{
				instance.Cleanup();
			}
		}

		private void AppendShapeHexData(string shapeHexData)
		{
			var shapeInfo = GetCurrentShapeInfoAllocated();

			// Chunks concatenate in arrival order: "3f" then "a0" gives "3fa0", and a null start
			// plus "3f" is just "3f".
			shapeInfo.HexDataText += shapeHexData;
		}

		private ShapeInfo GetCurrentShapeInfoAllocated()
		{
			if (_currentShapeInfo == null)
				InitializeShapeInfo();

			return _currentShapeInfo;
		}

		private void InitializeShapeInfo()
		{
			// this can happen, because tags like \sn and \sv override the initialize method
			// but even the first tag after the \shp defines "shpinfo" property. Thus 
			// we need to accept multiple initialization calls but only allow the first one
			if (_currentShapeInfo != null)
				return;

			_currentShapeInfo = new ShapeInfo();
		}

		private void OnPictureLoaded(PictureInfo pictureInfo)
		{
			// A later picture replaces an earlier one.
			GetCurrentShapeInfoAllocated().PictureInfo = pictureInfo;
		}
		#endregion // Methods

		#region Lazy Initializations
		/// <summary>
		/// These maps are built once and shared by all threads, so handlers must keep per-call
		/// state on the instance they receive.
		/// </summary>
		private static readonly Dictionary<string, System.Action<ShapeInterpreter, IRtfGroup>> _groupActionMap = CreateGroupActionMap();
		private static readonly Dictionary<string, System.Action<ShapeInterpreter, IRtfTag>> _tagActionMap = CreateTagActionMap();
		#endregion // Lazy Initializations
	}
}
