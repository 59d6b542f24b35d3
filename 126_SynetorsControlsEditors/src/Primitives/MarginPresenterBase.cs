using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// This class is intended to be used by the <see cref="Synetors.Controls.Editors.XamSyntaxEditor"/> control, providing the display mechanism for the specified margin.
	/// </summary>
	public abstract class MarginPresenterBase : Control
	{
		#region Member Variables

		private DocumentViewBase				_documentView;
		private MarginBase						_marginDefinition;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		internal MarginPresenterBase(DocumentViewBase documentView, MarginBase marginDefinition)
		{
			// The constructor is internal, so only types in this assembly can derive from this
			// class or create these presenters.
			CoreUtilities.ValidateNotNull(documentView, "documentView");
			CoreUtilities.ValidateNotNull(Margin, "Margin");

			// Both fields are assigned only here, so DocumentView returns the same view for the
			// presenter's whole life. Derived presenters rely on that to detach from the view they
			// attached to.
			_documentView			= documentView;
			_marginDefinition		= marginDefinition;
		}

		#endregion // Constructor

		#region Public Properties

		/// <summary>
		/// Returns the <see cref="DocumentViewBase"/> instance that the margin belongs to.
		/// </summary>
		public DocumentViewBase DocumentView
		{
			get { return _documentView; }
		}

		#endregion // Public Properties

		#region Internal Properties

		/// <summary>
		/// Returns the <see cref="MarginBase"/> definition that this presenter is rendering.
		/// </summary>
		internal MarginBase MarginDefinition
		{
			get { return _marginDefinition; }
		}

		#endregion // Internal Properties

		#region Internal Methods

		/// <summary>
		/// Called when the margin presenter is unloaded.
		/// </summary>
		protected internal virtual void OnUnloaded()
		{
		}

		#endregion // Internal Methods
	}
}
