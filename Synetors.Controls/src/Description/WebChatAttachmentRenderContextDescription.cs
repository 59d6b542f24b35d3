/*
 * Holds the attachment for a chat attachment render context as a single
 * WebChatMessageAttachmentDescription. The setter stores it, null included, and reports Attachment
 * to MarkDirty.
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
	
	public class WebChatAttachmentRenderContextDescription : Description
	{
		private WebChatMessageAttachmentDescription _attachment;

		public virtual string Type
		{
			get
			{
				return "WebChatAttachmentRenderContext";
			}
		}

		public WebChatAttachmentRenderContextDescription()
		{
		}

		[ClientName("attachment")]
		public WebChatMessageAttachmentDescription Attachment
		{
			get
			{
				return _attachment;
			}
			set
			{
				_attachment = value;
				MarkDirty("Attachment");
			}
		}
	}
}
