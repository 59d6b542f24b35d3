/*
 * Wraps one pointer event so that mouse operations can read position, modifier keys, the changed
 * button and capture state without depending on the event type. MouseProxy is the mouse
 * implementation, built over an element and its MouseEventArgs. Position is measured relative to
 * that element, and capture calls act on the element rather than on the event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;


namespace Synetors.Controls.Primitives
{
	internal abstract class InputProxy
	{
		#region Abstract Methods

		public abstract void EndCapture();
		public abstract InputContactChangeType GetChangeType();
		public abstract bool IsInputContactPressed();
		public abstract ModifierKeys GetModifierKeys();
		public abstract Point GetRelativePoint();
		public abstract bool HasCapture();

		public abstract bool StartCapture();
		#endregion // Abstract Methods
	}

	internal class MouseProxy : InputProxy
	{
		#region Private Members

		private FrameworkElement _element;
		private MouseEventArgs _args;

		#endregion // Private Members

		#region Constructor

		internal MouseProxy(FrameworkElement element, MouseEventArgs args)
		{
			_element = element;
			_args = args;
		}

		#endregion // Constructor

		#region Overrides

		#region EndCapture

		public override void EndCapture()
		{
			_element.ReleaseMouseCapture();
		}

		#endregion // EndCapture

		#region GetChangeType

		/// <summary>
		/// Events that are not button events, such as moves, report None; XButton1, XButton2 and
		/// any other button report MouseOtherButton.
		/// </summary>
		public override InputContactChangeType GetChangeType()
		{
			MouseButtonEventArgs args = _args as MouseButtonEventArgs;
			if (args == null)
				return InputContactChangeType.None;
			switch (args.ChangedButton)
			{
				case MouseButton.Left: return InputContactChangeType.MouseLeftButton;
				case MouseButton.Right: return InputContactChangeType.MouseRightButton;
				case MouseButton.Middle: return InputContactChangeType.MouseMiddleButton;
				default: return InputContactChangeType.MouseOtherButton;
			}
		}

		#endregion // GetChangeType

		#region GetModifierKeys

		public override ModifierKeys GetModifierKeys()
		{
			// Modifier state is derived from the event args through the shared utility.
			return PresentationUtilities.GetCurrentModifierKeys(_args);
		}

		#endregion // GetModifierKeys

		#region GetRelativePoint

		public override Point GetRelativePoint()
		{
			// Position relative to the wrapped element, as the pane operations above divide it by
			// zoom.
			return _args.GetPosition(_element);
		}

		#endregion // GetRelativePoint

		#region HasCapture

		public override bool HasCapture()
		{
			return _element.IsMouseCaptured;
		}

		#endregion // HasCapture

		#region IsInputContactPressed

		/// <summary>
		/// Checks the button that changed in this event: true for its press and false for its
		/// release, and false for events without a button change.
		/// </summary>
		public override bool IsInputContactPressed()
		{
			MouseButtonEventArgs args = _args as MouseButtonEventArgs;
			if (args == null)
				return false;
			switch (args.ChangedButton)
			{
				case MouseButton.Left: return _args.LeftButton == MouseButtonState.Pressed;
				case MouseButton.Right: return _args.RightButton == MouseButtonState.Pressed;
				case MouseButton.Middle: return _args.MiddleButton == MouseButtonState.Pressed;
				case MouseButton.XButton1: return _args.XButton1 == MouseButtonState.Pressed;
				case MouseButton.XButton2: return _args.XButton2 == MouseButtonState.Pressed;
					
				default:
					return false;
			}
		}

		#endregion // IsInputContactPressed

		#region StartCapture

		public override bool StartCapture()
		{
			return _element.CaptureMouse();
		}

		#endregion // StartCapture

		#endregion // Overrides
	}
}
