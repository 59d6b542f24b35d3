using System.Linq;
using System.Windows;
using Synetors.Windows.Controls;
using Synetors.Documents.RichText;
using System.Windows.Media;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// Base class for the <see cref="PropertyGridCommand"/> and <see cref="PropertyGridPropertyItemCommand"/> 
	/// classes.
	/// </summary>
	public abstract class PropertyGridCommandBase : Synetors.CommandBase
	{
		#region Methods

		#region Abstract

		/// <summary>
		/// Override to execute the command.
		/// </summary>
		protected abstract void ExecuteCommand(XamPropertyGrid ctrl, object parameter);

		#endregion //Abstract

		#region Base Class Overrides

		#region CanExecute
		/// <summary>
		/// Returns true.
		/// </summary>
		public override bool CanExecute(object parameter)
		{
			// we always want the command to be able to execute on the objects that are commandable because we want the command to take over if this is
			// the execution context. the appropriateness or capability will be determined in execution or by the CanCommandExecute method which will be fired by 
			// the command source and tie into the CanExecute mechanism for the command source
			// we only use CanCommandExecute for things like the UI visibility in subitems of the drop down or other things where we want to control the UI itself because we cannot
			// resolve context between which grid is the command target and the one that a given object is contained in
			return true;
		} 
		#endregion // CanExecute

		#region Execute
		/// <summary>
		/// ExecuteCommand runs and the source is marked handled only when a grid is resolved.
		/// base.Execute runs in either case.
		/// </summary>
		public override void Execute(object parameter)
		{
			XamPropertyGrid propertyGrid = this.GetPropertyGrid(parameter);
			if (null != propertyGrid)
			{
				this.ExecuteCommand(propertyGrid, parameter);

				if (null != this.CommandSource)
				{
					// This is set only after ExecuteCommand returns, so an exception there leaves
					// Handled unchanged.
					this.CommandSource.Handled = true;
				}
			}

			base.Execute(parameter);
		} 
		#endregion // Execute

		#endregion //Base Class Overrides	

		#region Private/Internal

		/// <summary>
		/// Resolution order, where the first non-null wins: the parameter itself, the source's
		/// Target, a property item's PropertyGrid, then a walk up from the source element. Returns
		/// null if every step fails.
		/// </summary>
		internal XamPropertyGrid GetPropertyGrid(object parameter)
		{
			XamPropertyGrid XamPropertyGrid = parameter as XamPropertyGrid;

			if (null == XamPropertyGrid)
			{
				var source = this.CommandSource;

				if (null != source)
					XamPropertyGrid = source.Target as XamPropertyGrid;

				// if the parameter is an item (and we didn't find it yet)
				if (null == XamPropertyGrid)
				{
					var item = parameter as PropertyGridPropertyItem;
					if (item != null)
					{
						XamPropertyGrid = item.PropertyGrid;
					}
				}

				// Get the target from the source's visual object
				if (null == XamPropertyGrid && null != source)
				{
					DependencyObject visual = source.SourceElement;

					// If the command source is a content element (such as a hyperlinkbutton in a textblock) step up to
					// the first non-content element.
					while (visual is System.Windows.ContentElement)
						visual = LogicalTreeHelper.GetParent(visual);

					// The walk uses VisualTreeHelper, which accepts only visuals. That is why
					// content elements were replaced by their logical parent first.
					while (null != visual && XamPropertyGrid == null)
					{
						XamPropertyGrid = visual as XamPropertyGrid;
						// An ancestor's command target also counts, so a grid can be reached from
						// an element outside its own subtree.
						if (XamPropertyGrid == null && visual is FrameworkElement)
							XamPropertyGrid = Synetors.Controls.Commanding.GetCommandTarget(visual as FrameworkElement) as XamPropertyGrid;

						// This falls back to the logical parent when there is no visual parent.
						// The loop ends when both parents are null.
						DependencyObject topVisual = VisualTreeHelper.GetParent(visual) ?? (visual is FrameworkElement ? (visual as FrameworkElement).Parent : null);
						visual = topVisual;
					}
				}
			}

			return XamPropertyGrid;
		}

		#endregion //Private/Internal
		#endregion //Methods
	}
}
