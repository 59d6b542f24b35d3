using System.Windows;

namespace Synetors.Controls.Charts.Messaging
{
	internal class TemplateChangedMessage : RenderingMessage
	{
		private string _templateName;

		public string TemplateName
		{
			get { return _templateName; }
			set { _templateName = value; }
		}

		private DataTemplate _template;

		public DataTemplate Template
		{
			get { return _template; }
			set { _template = value; }
		}

		/// <summary>
		/// This throws if TemplateName or Template is null.
		/// </summary>
		public override string ToString()
		{
			return "TemplateChangedMessage[" + this.TemplateName.ToString() + ", " + this.Template.ToString() + "]";
		}
	}
}
