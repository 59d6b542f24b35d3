/*
 * Describes a filter row definition that adds four integer paddings to the base definition
 * description. Each padding setter stores the value and passes the property name to MarkDirty. The
 * metadata class first registers the base definition metadata. It then fills its own static
 * dictionary with the base keys plus the four paddings, and registers a constructor and the
 * dictionary under "FilterRowDefinition".
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;


#region Synetors.Controls.Description.FilterRowDefinitionDescription 


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FilterRowDefinitionDescription 
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class FilterRowDefinitionDescription : DefinitionBaseDescription
	{
		#region Fields
	
		/// <summary>
		/// The paddings are ints that start at 0. They are not range checked, so a negative value
		/// is stored as given.
		/// </summary>
		private int _paddingLeft;
		private int _paddingTop;
		private int _paddingRight;
		private int _paddingBottom;
		#endregion
		#region Type
		public override string Type
		{
			get { return "FilterRowDefinition"; }
		}
		#endregion // Type

		// Constructors
		#region Constructors

		/// <summary>
		/// Constructor FilterRowDefinitionDescription
		/// </summary>
		public  FilterRowDefinitionDescription()
		{
		}
		#endregion

		//Property Declarations
		#region Properties
		[ClientName("paddingLeft")]
		public int PaddingLeft
			{
				get { return this._paddingLeft; }
				set { this._paddingLeft = value; MarkDirty("PaddingLeft"); }
			}

		[ClientName("paddingTop")]
		public int PaddingTop
			{
				get { return this._paddingTop; }
				set { this._paddingTop = value; MarkDirty("PaddingTop"); }
			}

		[ClientName("paddingRight")]
		public int PaddingRight
			{
				get { return this._paddingRight; }
				set { this._paddingRight = value; MarkDirty("PaddingRight"); }
			}

		[ClientName("paddingBottom")]
		public int PaddingBottom
			{
				get { return this._paddingBottom; }
				set { this._paddingBottom = value; MarkDirty("PaddingBottom"); }
			}
		#endregion


		#region Marshalling
	
		/// <summary>
		/// In this class the flag is named __canMarshalByValue, and the alias is the same string as
		/// the Type name.
		/// </summary>
		[DontObfuscate]
		static bool __canMarshalByValue = true;

		[DontObfuscate]
		static string __marshalByValueAlias = "FilterRowDefinition";
		#endregion

	}

	#region Description Metadata

	public class FilterRowDefinitionDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;

		static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

		}
			
		/// <summary>
		/// The base keys come first, then the four paddings, each described as Number:int. A base
		/// key with one of these names would be replaced.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			DefinitionBaseDescriptionMetadata.FillMetadata(metadata);

			metadata["PaddingLeft"] = "Number:int";
			metadata["PaddingTop"] = "Number:int";
			metadata["PaddingRight"] = "Number:int";
			metadata["PaddingBottom"] = "Number:int";
		}

		/// <summary>
		/// The base registration runs before EnsureMetadata, the same order FilterCellInfo uses
		/// with its own base.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			DefinitionBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("FilterRowDefinition", () => new FilterRowDefinitionDescription());
			context.Register("FilterRowDefinition", _metadata);
		}
	}

	#endregion // Description Metadata
}

#endregion // Synetors.Controls.Description.FilterRowDefinitionDescription
