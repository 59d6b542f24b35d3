using System;

namespace Synetors.Controls.Grids.Grouping
{
	#region Class QueryUserPermissionEventArgs

	/// <summary>
	/// Arguments providing information about the <see cref="XamPivotGrid.QueryUserPermission"/>.
	/// </summary>
	public class QueryUserPermissionEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the QueryUserPermissionEventArgs class.
		/// </summary>
		/// <param name="permissionRequestDetails">Additional permission request details.</param>
		/// <param name="acceptAction">accept action.</param>
		/// <param name="message">message which would be displayed in a dialog.</param>
		public QueryUserPermissionEventArgs(UserPermissionRequest[] permissionRequestDetails, Action<Boolean, UserPermissionRequest[]> acceptAction, String message)
		{
			// acceptAction is stored as passed. A handler calls it with its decision and the
			// request details so the operation can go on or stop.
			this.PermissionRequestDetails = permissionRequestDetails;
			this.AcceptAction = acceptAction;
			this.Message = message;
		}

		#region Public Properties

		/// <summary>
		/// Gets or sets a bool indicating whether the event is handled.
		/// </summary>
		public Boolean Handled { get; set; }

		/// <summary>
		/// Gets the additional request information.
		/// </summary>
		public UserPermissionRequest[] PermissionRequestDetails { get; private set; }

		/// <summary>
		/// Gets the action that, if accepted, will continue an operation.
		/// </summary>
		public Action<Boolean, UserPermissionRequest[]> AcceptAction { get; private set; }

		/// <summary>
		/// Gets the message that will be displayed to user.
		/// </summary>
		public String Message { get; private set; }

		#endregion //Public Properties
	}

	#endregion //Class QueryUserPermissionEventArgs

	#region Class UserPermissionRequest

	/// <summary>
	/// Detail of a user permission request.
	/// </summary>
	public class UserPermissionRequest
	{
		#region Constructor Methods

		/// <summary>
		/// Initializes a new instance of the UserPermissionRequest class.
		/// </summary>
		public UserPermissionRequest(String actionId, Object requestDetails)
		{
			// The identifier and details are stored unchecked, so either may be null.
			this.ActionId = actionId;
			this.ActionDetails = requestDetails;
		}

		#endregion //Constructor Methods

		#region Public Properties

		/// <summary>
		/// Gets the action details.
		/// </summary>
		public Object ActionDetails { get; private set; }

		/// <summary>
		/// Gets the action identifier.
		/// </summary>
		public String ActionId { get; private set; }

		#endregion //Public Properties
	}

	#endregion //Class UserPermissionRequest
}//namespace Synetors.Controls.Grids.Grouping
