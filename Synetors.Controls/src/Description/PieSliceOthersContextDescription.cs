/*
 * Describes a pie slice others context that derives directly from Description and carries no
 * properties of its own. Its metadata table is left empty and no base metadata is registered.
 * Register therefore only marks the empty table seen in the context, adds a factory and registers
 * the table under the PieSliceOthersContext name.
 */
using System;
using System.Collections.Generic;
using Synetors;
using Synetors.Shared;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{

    [System.Runtime.CompilerServices.DontHideAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class PieSliceOthersContextDescription : Description
	{
		#region Members
		#endregion Members

		#region Type

		public virtual string Type { get { return "PieSliceOthersContext"; } }
		#endregion // Type

		#region Constructor
		public PieSliceOthersContextDescription()
		{
		}

		#endregion //Constructor

		#region Properties
		#endregion //Properties
	}

	public class PieSliceOthersContextDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata)) { return; }
			context.MarkSeen(_metadata);

			
		}
		/// <summary>
		/// Adds no entries, so the registered table stays empty.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("PieSliceOthersContext", delegate() { return new PieSliceOthersContextDescription(); });
			context.Register("PieSliceOthersContext", _metadata);
		}
	}
}
