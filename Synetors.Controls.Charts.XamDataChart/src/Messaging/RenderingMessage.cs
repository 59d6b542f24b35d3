namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// AreaID picks the area being rendered. RefreshRequired asks for a redraw.
	/// </summary>
	internal class RenderingMessage : Message
	{
		private string _areaId;

		public string AreaID
		{
			get { return _areaId; }
			set { _areaId = value; }
		}

		private bool _refreshRequired;

		public bool RefreshRequired
		{
			get { return _refreshRequired; }
			set { _refreshRequired = value; }
		}
	}
}
