using System;
using Microsoft.Windows.Design.Interaction;
using Microsoft.Windows.Design.Model;


namespace Synetors.Windows.Design.DockManager
{
	/// <summary>
	/// Justification: This class is not instantiated explicitly by design-time code, it is simply added into the attribute table and passed around.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses" )]
	internal class TabGroupPaneParentAdapter : ParentAdapter
	{
		internal TabGroupPaneParentAdapter()
		{

		}

		/// <summary>
		/// Parents the specified child.
		/// </summary>
		/// <param name="newParent">The new parent.</param>
		/// <param name="child">The child.</param>
		/// <exception cref="T:System.ArgumentNullException">The newParent or child are null.</exception>
		public override void Parent(ModelItem newParent, ModelItem child)
		{
			DesignUtilities.ValidateNotNull(newParent, "newParent");
			DesignUtilities.ValidateNotNull(child, "child");

			// The child is appended at the end of the new parent's content collection. This method
			// does no type check, because CanParent holds the type rule.
			newParent.Content.Collection.Add(child);
		}

		/// <summary>
		/// Removes the parent.
		/// </summary>
		/// <param name="currentParent">The current parent.</param>
		/// <param name="newParent">The new parent.</param>
		/// <param name="child">The child.</param>
		/// <exception cref="T:System.ArgumentNullException">The parent, newParent or child are null.</exception>
		public override void RemoveParent(ModelItem currentParent, ModelItem newParent, ModelItem child)
		{
			// All three arguments must be non-null. Only currentParent's content is changed, and
			// the child is not added anywhere here.
			DesignUtilities.ValidateNotNull(currentParent, "currentParent");
			DesignUtilities.ValidateNotNull(newParent, "newParent");
			DesignUtilities.ValidateNotNull(child, "child");

			currentParent.Content.Collection.Remove(child);
		}

		/// <summary>
		/// Defines whether the specified parent can parent a child of the type specified.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="childType">Type of the child.</param>
		/// <returns>True if the child type is a content pane or a content pane placeholder.</returns>
		public override bool CanParent(ModelItem parent, Type childType)
		{
			DesignUtilities.ValidateNotNull(parent, "parent");
			DesignUtilities.ValidateNotNull(childType, "childType");

			// Only ContentPane, ContentPanePlaceholder or types derived from them are accepted.
			// Any other child type returns false.
			return  ( typeof( Synetors.Windows.DockManager.ContentPane).IsAssignableFrom(childType))
				  ||( typeof( Synetors.Windows.DockManager.ContentPanePlaceholder).IsAssignableFrom(childType));
		}
	}

	
}
