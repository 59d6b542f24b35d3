/*
 * Adds an abstract PolarLineSeriesBase level between PolarBase and the line-style polar series; it
 * has no properties, and its table is an unchanged copy of the PolarBase table. Register registers
 * PolarBase first, then this table under its own name, with no factory because the class is
 * abstract.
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
    public abstract class PolarLineSeriesBaseDescription : PolarBaseDescription
	{

		#region Type

		public override string Type { get { return "PolarLineSeriesBase"; } }
		#endregion // Type

	}

	public class PolarLineSeriesBaseDescriptionMetadata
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
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{

			PolarBaseDescriptionMetadata.FillMetadata(metadata);
		}
		public static void Register(TypeDescriptionContext context)
		{
			PolarBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.Register("PolarLineSeriesBase", _metadata);
		}
	}
}
