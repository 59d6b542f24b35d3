using System;
using Synetors;
using Synetors.Documents.Excel;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// Command base with support for commands that should only execute if there is an XamSpreadsheet chosen as the destination.
	/// </summary>
	
	public abstract class SpreadsheetCommandBase : Synetors.CommandBase
	{
		#region ExecuteCommand

		/// <summary>
		/// Performs the command operation .
		/// </summary>
		/// <param name="ctrl">The XamSpreadsheet that is the target for this command.</param>
		/// <param name="parameter">Command specific argument.</param>
		protected abstract void ExecuteCommand( XamSpreadsheet ctrl, object parameter );
	
		#endregion //ExecuteCommand

		#region CanExecute
		/// <summary>
		/// Determines if the command can be executed
		/// </summary>
		/// <param name="parameter">
		/// A parameter passed to the command
		/// </param>
		/// <returns>Returns true if the command can be executed.</returns>
		public override bool CanExecute(object parameter)
		{
            // The base always allows execution. Subclasses decide based on the target spreadsheet.
            return true;
		}
		#endregion //CanExecute

		#region Execute
		/// <summary>
		/// Executes the command on the target XamSpreadsheet.
		/// </summary>
		/// <param name="parameter">The parameter passed to the command.</param>
		public override void Execute(object parameter)
		{
			XamSpreadsheet ctrl = this.GetSpreadsheet(parameter);

			if (ctrl != null)
			{
				this.ExecuteCommand(ctrl, parameter);

                // The source is marked handled only when a target spreadsheet was found, so an
                // unresolved command can still be handled elsewhere.
                if (this.CommandSource != null)
                    this.CommandSource.Handled = true;
			}

			base.Execute(parameter);
		}
		#endregion // Execute

		#region GetSpreadsheet

		internal XamSpreadsheet GetSpreadsheet(object parameter)
		{
			// Lookup order: an explicit spreadsheet parameter, then the command source target,
			// then the nearest spreadsheet or command target above the source element.
			XamSpreadsheet ctrl = parameter as XamSpreadsheet;

			if (ctrl != null)
				return ctrl;

			CommandSource source = this.CommandSource;
			if (source == null)
				return null;

			ctrl = source.Target as XamSpreadsheet;
			if (ctrl != null)
				return ctrl;

			DependencyObject element = source.SourceElement;

			// content elements are not part of the visual tree so walk up to the logical parent first
			while (element is ContentElement)
				element = LogicalTreeHelper.GetParent(element);

			while (element != null && ctrl == null)
			{
				FrameworkElement fe = element as FrameworkElement;

				ctrl = element as XamSpreadsheet;
				if (ctrl == null && fe != null)
					ctrl = Commanding.GetCommandTarget(fe) as XamSpreadsheet;

				// Walks up the visual tree first, then falls back to the logical parent for
				// elements outside the visual tree, such as popup content.
				element = VisualTreeHelper.GetParent(element) ?? (fe != null ? fe.Parent : null);
			}

			return ctrl;
		}
		#endregion //GetSpreadsheet
	}

	/// <summary>
	/// Represents a <see cref="CommandSource"/> that provides SpreadsheetCommands for the XamSpreadsheet control.
	/// </summary>
	public class SpreadsheetCommandSource : CommandSource
	{
		#region Member Variables

		/// <summary>
		/// This is stored per thread because each UI thread has its own dispatcher. The field is
		/// cleared when the queued callback runs.
		/// </summary>
		[System.ThreadStatic]
		private static System.Windows.Threading.DispatcherOperation _pendingNotifyCanExecute;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates a new CommandSource for the XamSpreadsheet control.
		/// </summary>
		public SpreadsheetCommandSource()
		{
			// Many sources created in the same pass share one deferred can-execute refresh for all
			// SpreadsheetCommand instances.
			if (_pendingNotifyCanExecute == null)
			{
				_pendingNotifyCanExecute = this.Dispatcher.BeginInvoke(
					new System.Threading.SendOrPostCallback(SpreadsheetCommandSource.DelayedCanExecuteChanged),
					new object[1]);
			}
		}
        #endregion //Constructor

		#region Properties

		#region CommandType

		/// <summary>
		/// Gets/sets the value of the command to run on the XamSpreadsheet
		/// </summary>
		public SpreadsheetCommandType CommandType
		{
            get;
			set;
		}
		#endregion //CommandType


		#endregion // Properties

		#region Methods

		#region ResolveCommand
		/// <summary>
		/// Makes an SpreadsheetCommand out of the CommandType
		/// </summary>
		/// <returns>The SpreadsheetCommand for the CommandType.</returns>
		protected override System.Windows.Input.ICommand ResolveCommand()
		{
			return new SpreadsheetCommand(this.CommandType);
		}
		#endregion //ResolveCommand


		private static void DelayedCanExecuteChanged(object param)
		{
			SpreadsheetCommandSource._pendingNotifyCanExecute = null;
			CommandSourceManager.NotifyCanExecuteChanged(typeof(SpreadsheetCommand));
		}

		#endregion //Methods

        #region ModifierKeys

        /// <summary>
        /// Gets or sets a modifier key that must be pressed at the time of the command execution.
        /// </summary>
        public System.Windows.Input.ModifierKeys RequiredModifiers
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a modifier key that cannot be pressed at the time of the command execution.
        /// </summary>
        public System.Windows.Input.ModifierKeys DisallowedModifiers
        {
            get;
            set;
        }
        #endregion //ModifierKeys
    }


    /// <summary>
    /// Represents ICommand for XamSpreadsheet commands.
    /// </summary>
    public class SpreadsheetCommand : SpreadsheetCommandBase
    {
        private SpreadsheetCommandType _commandType;

        /// <summary>
        /// Initializes a new SpreadsheetCommand using the given <see cref="SpreadsheetCommandType"/> value.
        /// </summary>
        /// <param name="commandType">The command type to be set</param>
        public SpreadsheetCommand(SpreadsheetCommandType commandType)            
        {
            this._commandType = commandType;
        }

        /// <summary>
        /// Determines whether the command can be executed.
        /// </summary>
        /// <param name="parameter">The object passed to the SpreadsheetCommand.</param>
        /// <returns>True if the command can be executed; otherwise, false.</returns>
        public override bool CanExecute(object parameter)
        {
            XamSpreadsheet ctrl = this.GetSpreadsheet(parameter);
            // With no spreadsheet found, this reports executable. Execute then does nothing,
            // because the base skips the command when there is no target.
            return ctrl == null || ctrl.CanExecuteCommand(this._commandType, parameter, true);
        }

        /// <summary>
        /// Executes the command with the given argument.
        /// </summary>
        /// <param name="ctrl">The XamSpreadsheet instance to execute the command.</param>
        /// <param name="parameter">An object used to customize the behavior of the command.</param>
        protected override void ExecuteCommand(XamSpreadsheet ctrl, object parameter) 
        {
            CommandSource cmdSource = this.CommandSource;
            var spreadsheetCommandSource = cmdSource as SpreadsheetCommandSource;
            if (spreadsheetCommandSource != null)
            {
                if (spreadsheetCommandSource.RequiredModifiers != ModifierKeys.None || spreadsheetCommandSource.DisallowedModifiers != ModifierKeys.None)
                {
                    // For mouse-triggered commands, the modifiers are taken from the mouse event
                    // args. Otherwise the current keyboard state is used.
                    var currentModifiers = spreadsheetCommandSource.OriginEventArgs is MouseEventArgs
                        ? PresentationUtilities.GetCurrentModifierKeys(spreadsheetCommandSource.OriginEventArgs as MouseEventArgs)
                        : PresentationUtilities.GetCurrentModifierKeys();

                    // Every required modifier must be down and no disallowed one may be. For
                    // example, Required Control with Disallowed Shift runs on Ctrl or Ctrl+Alt,
                    // but not on Ctrl+Shift. When the check fails, the command quietly does
                    // nothing.
                    if ((spreadsheetCommandSource.RequiredModifiers & currentModifiers) != spreadsheetCommandSource.RequiredModifiers ||
                        (spreadsheetCommandSource.DisallowedModifiers & currentModifiers) != ModifierKeys.None)
                    {
                        return;
                    }
                }
            }

            ctrl.ExecuteCommand(this._commandType, parameter, cmdSource != null ? cmdSource.SourceElement : null);
        }        
    }
}
