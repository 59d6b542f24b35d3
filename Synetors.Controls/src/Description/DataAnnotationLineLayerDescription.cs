/*
 * Describes a line annotation layer; it adds nothing to the point-layer description except its
 * type name, "DataAnnotationLineLayer".
 */
using System;
using Synetors.Controls.Charts;
using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
	[DontHideAttribute]
	[DontObfuscateAttribute]
	public class DataAnnotationLineLayerDescription : DataAnnotationPointLayerDescription
	{
		public override string Type
		{
			get
			{
				return "DataAnnotationLineLayer";
			}
		}
	}
}
