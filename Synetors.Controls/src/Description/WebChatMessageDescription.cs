/*
 * Description of one chat message, used as the element type of WebChatDescription.Messages. Id,
 * Text, Sender and Timestamp are plain strings with no format checks, while Attachments and
 * Reactions are arrays kept by reference. Each setter stores the value and calls MarkDirty with
 * the property name. The static fields at the end give a true __marshalByValue flag and the alias
 * ChatMessage.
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
	
	public class WebChatMessageDescription : Description
	{
		private string _id;
		private string _text;
		private string _sender;
		private string _timestamp;
		private WebChatMessageAttachmentDescription[] _attachments;
		private string[] _reactions;

		public virtual string Type
		{
			get
			{
				return "WebChatMessage";
			}
		}

		public WebChatMessageDescription()
		{
		}

		[ClientName("id")]
		public string Id
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
				MarkDirty("Id");
			}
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

		[ClientName("sender")]
		public string Sender
		{
			get
			{
				return _sender;
			}
			set
			{
				_sender = value;
				MarkDirty("Sender");
			}
		}

		[ClientName("timestamp")]
		public string Timestamp
		{
			get
			{
				return _timestamp;
			}
			set
			{
				_timestamp = value;
				MarkDirty("Timestamp");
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
				_attachments = value;
				MarkDirty("Attachments");
			}
		}

		[ClientName("reactions")]
		public string[] Reactions
		{
			get
			{
				return _reactions;
			}
			set
			{
				// Replacing the whole array marks Reactions dirty, but adding or changing an
				// element in the existing array does not.
				_reactions = value;
				MarkDirty("Reactions");
			}
		}

		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "ChatMessage";
	}
}
