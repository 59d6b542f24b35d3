/*
 * Holds a chat draft as text plus an array of attachment descriptions, and each setter reports its
 * property name to MarkDirty. The static fields at the end hold a true flag and the alias
 * ChatDraftMessage, matching the __marshalByValue and __qualifiedNameTS entries in its metadata.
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
	
	public class WebChatDraftMessageDescription : Description
	{
		private string _text;
		private WebChatMessageAttachmentDescription[] _attachments;

		public virtual string Type
		{
			get
			{
				return "WebChatDraftMessage";
			}
		}

		public WebChatDraftMessageDescription()
		{
		}

		[ClientName("text")]
		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;
				MarkDirty("Text");
			}
		}

		[ClientName("attachments")]
		public WebChatMessageAttachmentDescription[] Attachments
		{
			get
			{
				return _attachments;
			}
			set
			{
				// Assigning a new array replaces the reference and marks Attachments dirty.
				// Editing the existing array does not reach MarkDirty.
				_attachments = value;
				MarkDirty("Attachments");
			}
		}

		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ChatDraftMessage";
	}
}
