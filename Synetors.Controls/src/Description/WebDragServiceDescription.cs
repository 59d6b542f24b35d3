/*
 * Registers a drag service type that carries no properties of its own. The description class only
 * reports its type key. The metadata class fills a shared dictionary with three type-level keys
 * and no property entries, then registers it together with a constructor delegate.
 */
using Synetors.Controls.Description;
using Synetors;
using System.Collections.Generic;
#region Synetors Source Cleanup Region

#pragma warning disable
#endregion

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description for Web Drag Service.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscate]
	[System.Runtime.CompilerServices.DontHide]
	public partial  class WebDragServiceDescription : Synetors.Description
	{

		#region Public Properties
		
		/// <summary>
		/// Returns the type of the Description object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				// This string is the key that Register uses for both the constructor and the
				// metadata.
				return "WebDragService";
			}
		}

		#endregion // Public Properties

		#region Constructor
		
		/// <summary>
		/// WebDragService constructor.
		/// </summary>
		
		public WebDragServiceDescription()
		{
			
		}
		#endregion // Constructor

		#region Public Methods
		
		#endregion // Public Methods

		#region Properties

		#endregion // Properties

		
    }


	public class WebDragServiceDescriptionMetadata
	{
		/// <summary>
		/// Filled once with three entries and then reused for every context.
		/// </summary>
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(Synetors.TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// Nothing is registered after MarkSeen, because the type has no properties that refer
			// to other description types.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Only type-level keys are set, since the service exposes no properties.
			metadata["__qualifiedNameTS"] = "String:DragService";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
		}

		public static void Register(Synetors.TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The delegate returns a new description with no state beyond its type.
			context.RegisterDescriptionConstructor("WebDragService", delegate { return new WebDragServiceDescription(); });
			context.Register("WebDragService", _metadata);
		}
	}
}

#pragma warning restore
