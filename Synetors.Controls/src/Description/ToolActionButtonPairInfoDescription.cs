/*
 * Carries a leaner two-button tool action description that derives from ToolActionInfoDescription.
 * For each side it holds a title, command argument, icon name and collection, fill and stroke,
 * stroke width and view box, plus one IsToggleDisabled flag. Unlike
 * ToolActionButtonPairDescription it has no selected or disabled flags, no Actual* values, no
 * color arrays, no display type and no corner radius. Each setter stores the value and calls
 * MarkDirty with the PascalCase name, which matches the keys
 * ToolActionButtonPairInfoDescriptionMetadata fills in. The static alias, the Type override and
 * that metadata's registration all use the string "ToolActionButtonPairInfo".
 */
using System;
using System.Runtime.CompilerServices;




namespace Synetors.Controls.Description
{
		/// <summary>
		/// Describes a .NET object of type ToolActionButtonPairInfo for serialization and communication with a client.
		/// </summary>
    /// <remarks>NOTE: This class is only used to describe objects so that client-side components can determine their exact type.</remarks>
        [DontObfuscate, DontHide]
	public class ToolActionButtonPairInfoDescription : ToolActionInfoDescription
	{
        #region Static Properties

		[DontObfuscate]
		private static bool __marshalByValue = true;
		
		/// <summary>
		/// Holds the same literal that Type returns and that the metadata class registers under;
		/// change all three together.
		/// </summary>
		[DontObfuscate]
		private static string __marshalByValueAlias = "ToolActionButtonPairInfo";

        #endregion Static Properties

		// NOTE: we override Type so we can emit a strongly-typed value for derived types instead of the actual base class name.
		public override string Type
		{
			// Returns a constant, so subclasses that do not override Type also report
			// "ToolActionButtonPairInfo".
			get
			{
				return "ToolActionButtonPairInfo";
			}
		}
	
        #region Constructor

		/// <summary>
		/// Adds no state; strings start null, doubles 0 and the flag false until their setters run.
		/// </summary>
		public ToolActionButtonPairInfoDescription() : base()
		{
		}

        #endregion Constructor








		
		/// <summary>
		/// The left side's members are declared in this order: title, command argument, icon name
		/// and collection, fill, stroke, stroke width, then view box; the Right* members below
		/// follow the same order.
		/// </summary>
		private string _leftTitle;
		[ClientName("leftTitle")]
		public string LeftTitle
		{
			get { return _leftTitle; }
			set { _leftTitle = value; MarkDirty("LeftTitle"); }
		}
		
		private string _leftCommandArgument;
		[ClientName("leftCommandArgument")]
		public string LeftCommandArgument
		{
			get { return _leftCommandArgument; }
			set { _leftCommandArgument = value; MarkDirty("LeftCommandArgument"); }
		}
		
		private string _leftIconName;
		[ClientName("leftIconName")]
		public string LeftIconName
		{
			get { return _leftIconName; }
			set { _leftIconName = value; MarkDirty("LeftIconName"); }
		}
		
		private string _leftIconCollectionName;
		[ClientName("leftIconCollectionName")]
		public string LeftIconCollectionName
		{
			get { return _leftIconCollectionName; }
			set { _leftIconCollectionName = value; MarkDirty("LeftIconCollectionName"); }
		}
		
		/// <summary>
		/// Fill and stroke are plain strings here, and this type's metadata declares them as
		/// String, whereas ToolActionButtonPairDescriptionMetadata declares the same names as
		/// Brush.
		/// </summary>
		private string _leftIconFill;
		[ClientName("leftIconFill")]
		public string LeftIconFill
		{
			get { return _leftIconFill; }
			set { _leftIconFill = value; MarkDirty("LeftIconFill"); }
		}
		
		private string _leftIconStroke;
		[ClientName("leftIconStroke")]
		public string LeftIconStroke
		{
			get { return _leftIconStroke; }
			set { _leftIconStroke = value; MarkDirty("LeftIconStroke"); }
		}
		
		/// <summary>
		/// Stroke width stays 0 until assigned.
		/// </summary>
		private double _leftIconStrokeWidth;
		[ClientName("leftIconStrokeWidth")]
		public double LeftIconStrokeWidth
		{
			get { return _leftIconStrokeWidth; }
			set { _leftIconStrokeWidth = value; MarkDirty("LeftIconStrokeWidth"); }
		}
		
		/// <summary>
		/// A single flag with no Left or Right variant, covering the pair as a whole.
		/// </summary>
		private bool _isToggleDisabled;
		[ClientName("isToggleDisabled")]
		public bool IsToggleDisabled
		{
			get { return _isToggleDisabled; }
			set { _isToggleDisabled = value; MarkDirty("IsToggleDisabled"); }
		}
		
		/// <summary>
		/// All four view box values default to 0, so an unassigned view box reaches the client with
		/// zero width and height.
		/// </summary>
		private double _leftIconViewBoxLeft;
		[ClientName("leftIconViewBoxLeft")]
		public double LeftIconViewBoxLeft
		{
			get { return _leftIconViewBoxLeft; }
			set { _leftIconViewBoxLeft = value; MarkDirty("LeftIconViewBoxLeft"); }
		}
		
		private double _leftIconViewBoxTop;
		[ClientName("leftIconViewBoxTop")]
		public double LeftIconViewBoxTop
		{
			get { return _leftIconViewBoxTop; }
			set { _leftIconViewBoxTop = value; MarkDirty("LeftIconViewBoxTop"); }
		}
		
		private double _leftIconViewBoxWidth;
		[ClientName("leftIconViewBoxWidth")]
		public double LeftIconViewBoxWidth
		{
			get { return _leftIconViewBoxWidth; }
			set { _leftIconViewBoxWidth = value; MarkDirty("LeftIconViewBoxWidth"); }
		}
		
		private double _leftIconViewBoxHeight;
		[ClientName("leftIconViewBoxHeight")]
		public double LeftIconViewBoxHeight
		{
			get { return _leftIconViewBoxHeight; }
			set { _leftIconViewBoxHeight = value; MarkDirty("LeftIconViewBoxHeight"); }
		}
		
		/// <summary>
		/// The right side mirrors the left member for member, with the same defaults.
		/// </summary>
		private string _rightTitle;
		[ClientName("rightTitle")]
		public string RightTitle
		{
			get { return _rightTitle; }
			set { _rightTitle = value; MarkDirty("RightTitle"); }
		}
		
		private string _rightCommandArgument;
		[ClientName("rightCommandArgument")]
		public string RightCommandArgument
		{
			get { return _rightCommandArgument; }
			set { _rightCommandArgument = value; MarkDirty("RightCommandArgument"); }
		}
		
		private string _rightIconName;
		[ClientName("rightIconName")]
		public string RightIconName
		{
			get { return _rightIconName; }
			set { _rightIconName = value; MarkDirty("RightIconName"); }
		}
		
		private string _rightIconCollectionName;
		[ClientName("rightIconCollectionName")]
		public string RightIconCollectionName
		{
			get { return _rightIconCollectionName; }
			set { _rightIconCollectionName = value; MarkDirty("RightIconCollectionName"); }
		}
		
		private string _rightIconFill;
		[ClientName("rightIconFill")]
		public string RightIconFill
		{
			get { return _rightIconFill; }
			set { _rightIconFill = value; MarkDirty("RightIconFill"); }
		}
		
		private string _rightIconStroke;
		[ClientName("rightIconStroke")]
		public string RightIconStroke
		{
			get { return _rightIconStroke; }
			set { _rightIconStroke = value; MarkDirty("RightIconStroke"); }
		}
		
		/// <summary>
		/// Like the left stroke width, this is typed Number:double in the metadata and starts at 0.
		/// </summary>
		private double _rightIconStrokeWidth;
		[ClientName("rightIconStrokeWidth")]
		public double RightIconStrokeWidth
		{
			get { return _rightIconStrokeWidth; }
			set { _rightIconStrokeWidth = value; MarkDirty("RightIconStrokeWidth"); }
		}
		
		private double _rightIconViewBoxLeft;
		[ClientName("rightIconViewBoxLeft")]
		public double RightIconViewBoxLeft
		{
			get { return _rightIconViewBoxLeft; }
			set { _rightIconViewBoxLeft = value; MarkDirty("RightIconViewBoxLeft"); }
		}
		
		private double _rightIconViewBoxTop;
		[ClientName("rightIconViewBoxTop")]
		public double RightIconViewBoxTop
		{
			get { return _rightIconViewBoxTop; }
			set { _rightIconViewBoxTop = value; MarkDirty("RightIconViewBoxTop"); }
		}
		
		private double _rightIconViewBoxWidth;
		[ClientName("rightIconViewBoxWidth")]
		public double RightIconViewBoxWidth
		{
			get { return _rightIconViewBoxWidth; }
			set { _rightIconViewBoxWidth = value; MarkDirty("RightIconViewBoxWidth"); }
		}
		
		private double _rightIconViewBoxHeight;
		[ClientName("rightIconViewBoxHeight")]
		public double RightIconViewBoxHeight
		{
			get { return _rightIconViewBoxHeight; }
			set { _rightIconViewBoxHeight = value; MarkDirty("RightIconViewBoxHeight"); }
		}

        
	}
}
