using System;
using System.Windows;

namespace Synetors.Controls
{
	/// <summary>
	/// Attached properties that give an element its command sources and, optionally, the command
	/// target its commands go to.
	/// </summary>
	public static class Commanding
	{
		#region Commands

		/// <summary>
		/// Identifies the Commands attached property: the <see cref="CommandSourceCollection"/> of an element.
		/// </summary>
		public static readonly DependencyProperty CommandsProperty = DependencyProperty.RegisterAttached("Commands",
			typeof(CommandSourceCollection), typeof(Commanding), new PropertyMetadata(null, OnCommandsChanged));

		/// <summary>
		/// Returns the element's command sources, creating the collection on first use (so XAML can add to it).
		/// </summary>
		public static CommandSourceCollection GetCommands(DependencyObject element)
		{
			CommandSourceCollection commands = (CommandSourceCollection)element.GetValue(CommandsProperty);
			if (commands == null)
			{
				commands = new CommandSourceCollection();
				element.SetValue(CommandsProperty, commands);
			}

			return commands;
		}

		private static void OnCommandsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			FrameworkElement element = d as FrameworkElement;
			if (element == null)
				throw new ArgumentException("Command sources attach to a FrameworkElement.");

			CommandSourceCollection oldValue = e.OldValue as CommandSourceCollection;
			if (oldValue != null)
				oldValue.SetOwner(null);

			CommandSourceCollection newValue = e.NewValue as CommandSourceCollection;
			if (newValue != null)
				newValue.SetOwner(element);
		}

		#endregion //Commands

		#region CommandTarget

		/// <summary>
		/// Identifies the CommandTarget attached property: a target that the commands of the element,
		/// and of the elements below it, may go to.
		/// </summary>
		public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.RegisterAttached("CommandTarget",
			typeof(ICommandTarget), typeof(Commanding), new PropertyMetadata(null));

		/// <summary>
		/// Returns the element's command target, or null.
		/// </summary>
		public static ICommandTarget GetCommandTarget(DependencyObject element)
		{
			return (ICommandTarget)element.GetValue(CommandTargetProperty);
		}

		#endregion //CommandTarget
	}
}
