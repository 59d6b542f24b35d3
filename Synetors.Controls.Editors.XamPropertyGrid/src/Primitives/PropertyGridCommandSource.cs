using System;
using Synetors.Windows.Helpers;
using System.Windows.Threading;
using System.Windows;
using Synetors.Windows.Controls;
using System.Windows.Input;
using Synetors.Controls;
using Synetors.Controls.Primitives;
using System.Threading;
using Synetors.Controls.Editors;
using Synetors.Documents.RichText;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// A command source for handling commands which should be executed on a <see cref="XamPropertyGrid"/> object.
	/// </summary>
	/// <seealso cref="PropertyGridCommand"/>
	public class PropertyGridCommandSource : Synetors.Controls.CommandSource
	{
		#region Member Variables
		/// <summary>
		/// The value is per thread, matching the dispatcher that owns the operation. All sources
		/// built on a thread before it runs share that one pending notification.
		/// </summary>
		[ThreadStatic]
		private static DispatcherOperation _pendingNotifyCanExecute;
		#endregion //Member Variables

		/// <summary>
		/// Constructor
		/// </summary>
		public PropertyGridCommandSource()
		{
			// Schedule a single asynchronous can-execute notification for the property grid commands.
			if (null == _pendingNotifyCanExecute)
				_pendingNotifyCanExecute = this.Dispatcher.BeginInvoke(new SendOrPostCallback(DelayedCanExecuteChanged), new object[] { null });
		}

		/// <summary>
		/// Identifies the available commands.
		/// </summary>
		public PropertyGridCommandType CommandType { get; set; }

		/// <summary>
		/// Returns the command associated with the CommandType.
		/// </summary>
		/// <returns></returns>
		protected override System.Windows.Input.ICommand ResolveCommand()
		{
			// The command keeps the CommandType as of this call.
			return new PropertyGridCommand(this.CommandType);
		}

		private static void DelayedCanExecuteChanged(object param)
		{
			// This is cleared before notifying, so a source constructed after this point schedules
			// a fresh notification.
			_pendingNotifyCanExecute = null;
			Synetors.CommandSourceManager.NotifyCanExecuteChanged(typeof(PropertyGridCommand));
		}
	}
}
