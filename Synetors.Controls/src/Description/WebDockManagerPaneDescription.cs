/*
 * Defines the abstract base description for dock manager panes, together with its metadata.
 * Because the class is abstract, Register adds only the metadata table under "WebDockManagerPane"
 * and no constructor, so pane-typed properties elsewhere hold instances of derived classes.
 * EnsureMetadata registers no dependencies; it builds the shared table once and marks it seen for
 * the context.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public abstract class WebDockManagerPaneDescription : Description
    {
        #region Constructor
        public WebDockManagerPaneDescription() : base() { }
        #endregion

        #region Properties

        #region Type
        public virtual string Type
        {
            get
            {
                return "WebDockManagerPane";
            }
        }
        #endregion


        #region __marshalByValue
        [DontObfuscate]
        static bool __marshalByValue = true;
        #endregion

        #region __marshalByValueAlias

        [DontObfuscate]
        static string __marshalByValueAlias = "DockManagerPane";
        #endregion
        #endregion
    }

    public class WebDockManagerPaneDescriptionMetadata
	{
		#region Private Members
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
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

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            metadata["__qualifiedNameTS"] = "String:DockManagerPane";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            metadata["Name"] = "String";
		}
		#endregion

		#region Public API

		/// <summary>
		/// This method uses the TypeDescriptionContext to register the metadata as well as the description types included in the metadata for this description
		/// </summary>
		/// <param name="context">The context to use for registration.</param>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);

			// There is no RegisterDescriptionConstructor call here, because an abstract class
			// cannot be created by a factory lambda.
			context.Register("WebDockManagerPane", _metadata);
		}
        #endregion
    }
}
