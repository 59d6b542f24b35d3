namespace Synetors.Controls.Charts.Messaging
{
	/// <summary>
	/// Each Setting flag says whether its matching dimension should be applied. When a flag is
	/// false, that value is ignored.
	/// </summary>
	internal class SetAreaSizeMessage : RenderingMessage
	{
		private bool _settingHeight;

		public bool SettingHeight
		{
			get { return _settingHeight; }
			set { _settingHeight = value; }
		}

		private double _height;

		public double Height
		{
			get { return _height; }
			set { _height = value; }
		}

		private bool _settingWidth;

		public bool SettingWidth
		{
			get { return _settingWidth; }
			set { _settingWidth = value; }
		}

		private double _width;

		public double Width
		{
			get { return _width; }
			set { _width = value; }
		}

		public override string ToString()
		{
			return "SetAreaSizeMessage[" + this.SettingHeight.ToString() + ", " + this.Height.ToString() + ", " + this.SettingWidth.ToString() + ", " + this.Width.ToString() + "]";
		}
	}
}
