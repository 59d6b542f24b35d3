/*
 * Describes a two-dimensional point with double X and Y coordinates, the type used by the dock
 * manager's DropPosition, and registers it with a TypeDescriptionContext. The metadata class
 * lazily builds a shared table that maps both coordinates to Number:double and marks that table
 * seen for each context. It then registers a constructor and the table under
 * "WebDockManagerPoint". WebDockManagerPointDescriptionModule only forwards to that registration.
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
    public class WebDockManagerPointDescription : Description
    {
        #region Constructor
        public WebDockManagerPointDescription() : base() { }
        #endregion

        #region Properties

        #region Type
        public virtual string Type
        {
            get
            {
                return "WebDockManagerPoint";
            }
        }
        #endregion

        #region X
        /// <summary>
        /// Both coordinates start at 0 and have no range checks, so negative, infinite or NaN
        /// values are stored as given.
        /// </summary>
        double _x;
        [ClientName("x")]
        public double X
        {
            get
            {
                return this._x;
            }
            set
            {
                this._x = value;
                base.MarkDirty("X");
            }
        }
        #endregion


        #region Y
        double _y;
        [ClientName("y")]
        public double Y
        {
            get
            {
                return this._y;
            }
            set
            {
                this._y = value;
                base.MarkDirty("Y");
            }
        }
        #endregion

        #region __marshalByValue

        /// <summary>
        /// This static flag pairs with the "__marshalByValue" metadata entry, and the alias repeats
        /// the "DockManagerPoint" name given in __qualifiedNameTS.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        #endregion

        #region __marshalByValueAlias

        [DontObfuscate]
        static string __marshalByValueAlias = "DockManagerPoint";
        #endregion
        #endregion
    }

    public class WebDockManagerPointDescriptionMetadata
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

			// A point has no nested description types, so nothing follows the mark below: there
			// are no dependent Register calls.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);

		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            metadata["__qualifiedNameTS"] = "String:DockManagerPoint";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["X"] = "Number:double";
            metadata["Y"] = "Number:double";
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

			context.RegisterDescriptionConstructor("WebDockManagerPoint", () => new WebDockManagerPointDescription());

			// This call gets the table created by EnsureMetadata above; if it ran before that
			// call, it would pass null the first time.
			context.Register("WebDockManagerPoint", _metadata);
		}
        #endregion
    }

    [DontObfuscate()]
	[SwiftExposedToObjC()]
	public class WebDockManagerPointDescriptionModule
    {
        #region Public API

        /// <summary>
        ///	This methods registers with the TypeDescriptionContext provided the types and all their metadata for this module
        /// </summary>
        /// <param name="context">The context to use for registration.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // This is a forwarding call, and the module registers only the point type.
            WebDockManagerPointDescriptionMetadata.Register(context);
        
        }
        #endregion
    }
}
