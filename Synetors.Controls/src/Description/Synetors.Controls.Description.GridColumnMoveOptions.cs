/*
 * Registers the "GridColumnMoveOptions" type with a TypeDescriptionContext. The description adds
 * two caption properties. Each setter stores the value and calls MarkDirty with the property's own
 * name. The metadata class layers two "String" entries with those same names over the
 * simple-section base entries. Register registers the base type, builds the dictionary once, and
 * then ties the type name to a constructor and to that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Accessibility;
using Synetors;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class GridColumnMoveOptionsDescription : GridColumnOptionsSimpleSectionBaseDescription
	{
		#region Private

		private string _moveLeftCaption;
		
		private string _moveRightCaption;
		#endregion // Private
		#region Public

		public override string Type { get { return "GridColumnMoveOptions"; } }
		
		/// <summary>
		/// ClientName supplies the lower-camel "moveLeftCaption", while MarkDirty and the metadata
		/// key both use "MoveLeftCaption".
		/// </summary>
		[ClientName("moveLeftCaption")]
		public string MoveLeftCaption
		{
			get
			{
				return _moveLeftCaption;
			}
			set
			{
				_moveLeftCaption = value;
				// Every assignment marks the property dirty, even when the new value equals the
				// old one, because nothing is compared before storing; null is stored as given.
				MarkDirty("MoveLeftCaption");
			}
		}
		
		[ClientName("moveRightCaption")]
		public string MoveRightCaption
		{
			get
			{
				return _moveRightCaption;
			}
			set
			{
				_moveRightCaption = value;
				MarkDirty("MoveRightCaption");
			}
		}
		#endregion // Public
	}

	public class GridColumnMoveOptionsDescriptionMetadata
	{
		#region Internal

		#region Private

		private static Dictionary<string,string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string,string>();
				FillMetadata(_metadata);
			}
	
			// A context that already reports this dictionary skips MarkSeen, so repeated
			// registration leaves it marked once.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		#endregion // Private
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			GridColumnOptionsSimpleSectionBaseDescriptionMetadata.FillMetadata(metadata);
			
			// Each key matches the name a setter passes to MarkDirty; "String" is the type tag for
			// both captions.
			metadata["MoveLeftCaption"] = "String";
			
			metadata["MoveRightCaption"] = "String";
		}
		#endregion // Internal

		#region Public

		public static void Register(TypeDescriptionContext context)
		{
			// The base is registered first so its entries and constructor precede this type's own
			// in the context.
			GridColumnOptionsSimpleSectionBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("GridColumnMoveOptions", () =>
				{
					return new GridColumnMoveOptionsDescription();
				});
			context.Register("GridColumnMoveOptions", _metadata);
		}
		#endregion // Public
	}
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class GridColumnMoveOptionsDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			GridColumnMoveOptionsDescriptionMetadata.Register(context);
		}
	}
}
