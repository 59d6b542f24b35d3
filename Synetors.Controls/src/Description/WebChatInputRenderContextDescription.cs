/*
 * Carries a single string, Value, for a chat input render context. The setter stores it, null
 * included, and reports Value to MarkDirty.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Synetors;
using System.Runtime.CompilerServices;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;
using Synetors.Scripting;
namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[DontHide]
	
	public class WebChatInputRenderContextDescription : Description
	{
		private string _value;

		public virtual string Type
		{
			get
			{
				return "WebChatInputRenderContext";
			}
		}

		public WebChatInputRenderContextDescription()
		{
		}

		[ClientName("value")]
		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
				MarkDirty("Value");
			}
		}
	}
}
