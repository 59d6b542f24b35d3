/*
 * Picks the toolbox visibility attribute that designer metadata attaches to a control. The choice
 * depends on whether the host is Visual Studio and whether it supports a richer browsable
 * behaviour. Otherwise it falls back to the plain Yes or No attribute.
 */
using System;
using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;
using System.Windows.Controls;
using Microsoft.Windows.Design.Features;
using System.Windows;
using Microsoft.Windows.Design.Policy;
using Microsoft.Windows.Design.PropertyEditing;


namespace Synetors.Controls.Grids.XamPivotGridDesign
{
	#region MetadataStore class

	internal partial class MetadataStore : IProvideAttributeTable
	{

		#region ConstructToolboxBrowsableAttribute

		/// <summary>
		/// shouldAddIfNotVS is read only when isVS is false, and in that case the other flags have
		/// no effect.
		/// </summary>
		private static Attribute ConstructToolboxBrowsableAttribute(
			bool isVS,
			bool supportsToolboxBrowsableBehavior,
			bool hideFromToolbox,
			bool couldBeAddedToToolboxManually,
			bool shouldAddIfNotVS)
		{
			Attribute constructedAttribute = null;
			object toolboxBrowsableBehavior = null;

			if (supportsToolboxBrowsableBehavior && isVS)
			{
				if (hideFromToolbox && couldBeAddedToToolboxManually)
				{
					// Hidden-but-manually-addable takes precedence over plain hidden, so this test
					// must come before the hideFromToolbox-only branch.
					toolboxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehavior_CanBeAdded);
				}
				else if (hideFromToolbox)
				{
					toolboxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_Disabled);
				}
				else
				{
					toolboxBrowsableBehavior = Enum.ToObject(ToolboxBrowsableBehaviorType, _toolBoxBrowsableBehaviur_AddedByDefault);
				}
				if (toolboxBrowsableBehavior != null)
				{
					// The attribute is built through reflection, with the enum value passed as the
					// single constructor argument.
					constructedAttribute = (Attribute)Activator.CreateInstance(typeof(ToolboxBrowsableAttribute), toolboxBrowsableBehavior);
				}
			}

			else if (isVS)
			{
				constructedAttribute = hideFromToolbox ? ToolboxBrowsableAttribute.No : ToolboxBrowsableAttribute.Yes;
			}
			else
			{
				constructedAttribute = shouldAddIfNotVS ? ToolboxBrowsableAttribute.Yes : ToolboxBrowsableAttribute.No;
			}

			return constructedAttribute;
		}

		#endregion // ConstructToolboxBrowsableAttribute

	}
	#endregion
}
