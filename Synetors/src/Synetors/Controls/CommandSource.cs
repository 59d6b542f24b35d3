using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Synetors.Controls
{
	/// <summary>
	/// Ties a command to an event of the element it is attached to (through
	/// <see cref="Commanding.CommandsProperty"/>). When the event fires, the command runs for the
	/// first <see cref="ICommandTarget"/> from the element up the tree that supports it, with the
	/// source's <see cref="Parameter"/> or else the target's, and only if it can execute.
	/// </summary>
	public abstract class CommandSource : Freezable
	{
		#region Member Variables

		private static readonly MethodInfo _onSourceEvent = typeof(CommandSource).GetMethod("OnSourceEvent", BindingFlags.Instance | BindingFlags.NonPublic);

		private ICommand _command;
		private bool _commandResolved;
		private EventInfo _event;
		private Delegate _handler;

		#endregion //Member Variables

		#region Properties

		#region Command

		/// <summary>
		/// The command this source runs, resolved once by <see cref="ResolveCommand"/>.
		/// </summary>
		public ICommand Command
		{
			get
			{
				if (!_commandResolved)
				{
					_commandResolved = true;
					_command = this.ResolveCommand();

					CommandBase commandBase = _command as CommandBase;
					if (commandBase != null)
						commandBase.CommandSource = this;
				}

				return _command;
			}
		}

		#endregion //Command

		#region EventName

		/// <summary>
		/// The name of the element's event that runs the command (e.g. "Click").
		/// </summary>
		public string EventName { get; set; }

		#endregion //EventName

		#region Handled

		/// <summary>
		/// Set by a command that handled the event; the routed event is then marked handled.
		/// </summary>
		public bool Handled { get; set; }

		#endregion //Handled

		#region Parameter

		/// <summary>
		/// Identifies the <see cref="Parameter"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ParameterProperty = DependencyProperty.Register("Parameter", typeof(object), typeof(CommandSource));

		/// <summary>
		/// The command's parameter; when null, the target's <see cref="ICommandTarget.GetParameter"/> is used.
		/// </summary>
		public object Parameter
		{
			get { return this.GetValue(ParameterProperty); }
			set { this.SetValue(ParameterProperty, value); }
		}

		#endregion //Parameter

		#region SourceElement

		/// <summary>
		/// The element this source is attached to.
		/// </summary>
		public FrameworkElement SourceElement { get; private set; }

		#endregion //SourceElement

		#region Target

		/// <summary>
		/// Identifies the <see cref="Target"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TargetProperty = DependencyProperty.Register("Target", typeof(ICommandTarget), typeof(CommandSource));

		/// <summary>
		/// A target to use instead of searching the tree.
		/// </summary>
		public ICommandTarget Target
		{
			get { return (ICommandTarget)this.GetValue(TargetProperty); }
			set { this.SetValue(TargetProperty, value); }
		}

		#endregion //Target

		#endregion //Properties

		#region Methods

		#region Protected

		/// <summary>
		/// Returns the command for this source.
		/// </summary>
		protected abstract ICommand ResolveCommand();

		/// <summary>
		/// Creates a new instance of the derived source.
		/// </summary>
		protected override Freezable CreateInstanceCore()
		{
			return (Freezable)Activator.CreateInstance(this.GetType());
		}

		/// <summary>
		/// A source is never frozen: it belongs to one element, so a template must not share it
		/// between the elements it creates.
		/// </summary>
		protected override bool FreezeCore(bool isChecking)
		{
			return false;
		}

		#endregion //Protected

		#region Internal

		internal void Attach(FrameworkElement element)
		{
			this.Detach();
			this.SourceElement = element;

			if (!string.IsNullOrEmpty(this.EventName))
			{
				_event = element.GetType().GetEvent(this.EventName);
				if (_event == null)
					throw new ArgumentException(string.Format("{0} has no event named {1}.", element.GetType().Name, this.EventName));

				_handler = Delegate.CreateDelegate(_event.EventHandlerType, this, _onSourceEvent);
				_event.AddEventHandler(element, _handler);
			}

			CommandSourceManager.AddSource(this);
		}

		internal void Detach()
		{
			if (this.SourceElement == null)
				return;

			if (_event != null)
				_event.RemoveEventHandler(this.SourceElement, _handler);

			_event = null;
			_handler = null;
			this.SourceElement = null;
			CommandSourceManager.RemoveSource(this);
		}

		/// <summary>
		/// Runs the command for its target, if it can execute.
		/// </summary>
		internal void Execute(RoutedEventArgs args)
		{
			ICommand command = this.Command;
			if (command == null)
				return;

			object parameter = this.ResolveParameter(this.ResolveTarget(command));
			if (!command.CanExecute(parameter))
				return;

			this.Handled = false;
			command.Execute(parameter);

			if (this.Handled && args != null)
				args.Handled = true;
		}

		/// <summary>
		/// Enables the source element when its command can execute, and disables it otherwise.
		/// </summary>
		internal void RefreshCanExecute()
		{
			ICommand command = this.Command;
			FrameworkElement element = this.SourceElement;
			if (command == null || element == null)
				return;

			bool canExecute = command.CanExecute(this.ResolveParameter(this.ResolveTarget(command)));
			element.SetCurrentValue(UIElement.IsEnabledProperty, canExecute);
		}

		/// <summary>
		/// The explicit <see cref="Target"/> if it supports the command; else the first element from
		/// the source element up (visual, then logical parents; a context menu's placement target)
		/// that is, or has as its <see cref="Commanding.CommandTargetProperty"/>, a target supporting
		/// the command; else a target registered with <see cref="CommandSourceManager"/>.
		/// </summary>
		internal ICommandTarget ResolveTarget(ICommand command)
		{
			ICommandTarget target = this.Target;
			if (target != null)
				return target.SupportsCommand(command) ? target : null;

			for (DependencyObject element = this.SourceElement; element != null; element = GetParent(element))
			{
				target = element as ICommandTarget;
				if (target != null && target.SupportsCommand(command))
					return target;

				target = Commanding.GetCommandTarget(element);
				if (target != null && target.SupportsCommand(command))
					return target;
			}

			return CommandSourceManager.FindRegisteredTarget(command);
		}

		#endregion //Internal

		#region Private

		private object ResolveParameter(ICommandTarget target)
		{
			object parameter = this.Parameter;
			if (parameter == null && target != null)
				parameter = target.GetParameter(this);

			return parameter;
		}

		private void OnSourceEvent(object sender, EventArgs e)
		{
			this.Execute(e as RoutedEventArgs);
		}

		private static DependencyObject GetParent(DependencyObject element)
		{
			ContextMenu menu = element as ContextMenu;
			if (menu != null && menu.PlacementTarget != null)
				return menu.PlacementTarget;

			DependencyObject parent = element is Visual || element is Visual3D ? VisualTreeHelper.GetParent(element) : null;
			return parent ?? LogicalTreeHelper.GetParent(element);
		}

		#endregion //Private

		#endregion //Methods
	}
}
