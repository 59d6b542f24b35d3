/*
 * Describes a format specifier that has no properties. Its metadata holds only the
 * __marshalByValue key, matching the static flag. Register adds a constructor and that one-key
 * dictionary under "FormatSpecifier", which is also the marshalling alias.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;


#region Synetors.Controls.Description.FormatSpecifierDescription 


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FormatSpecifierDescription 
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class FormatSpecifierDescription : Description
	{
		#region Type
		public virtual string Type
		{
			get { return "FormatSpecifier"; }
		}
		#endregion // Type

		// Constructors
		#region Constructors

		/// <summary>
		/// Constructor FormatSpecifierDescription
		/// </summary>
		public  FormatSpecifierDescription()
		{
		}
		#endregion

		#region Marshalling
	
		/// <summary>
		/// The flag is static and private. The registered dictionary exposes only a metadata key
		/// with the same name.
		/// </summary>
		[DontObfuscate]
		static bool __marshalByValue = true;

		[DontObfuscate]
		static string __marshalByValueAlias = "FormatSpecifier";
		#endregion

	}

	#region Description Metadata

	public class FormatSpecifierDescriptionMetadata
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
		/// With one key only, the registered dictionary describes no instance properties.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["__marshalByValue"] = "Boolean";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("FormatSpecifier", () => new FormatSpecifierDescription());
			context.Register("FormatSpecifier", _metadata);
		}
	}

	#endregion // Description Metadata
}

#endregion // Synetors.Controls.Description.FormatSpecifierDescription
