/*
 * Description of a chat component: the message list, a draft message, options and seven
 * string-valued event references. The data properties hold description objects or an array of
 * them. The event properties hold strings, carry NativeProperty, and use a Ref-suffixed name for
 * both ClientName and MarkDirty, while their backing fields drop the suffix. Every setter stores
 * the value as given and then calls MarkDirty with the property name, which matches the key in
 * WebChatDescriptionMetadata.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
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
	
	public class WebChatDescription : Description
	{
		/// <summary>
		/// The array is kept by reference. Changing its elements in place does not go through the
		/// setter, so MarkDirty is not called for such changes.
		/// </summary>
		private WebChatMessageDescription[] _messages;
		private WebChatDraftMessageDescription _draftMessage;
		private WebChatOptionsDescription _options;
		/// <summary>
		/// Backing field for MessageCreatedRef. The names differ, but the setter passes the
		/// property name MessageCreatedRef to MarkDirty.
		/// </summary>
		private string _messageCreated;
		private string _messageReact;
		private string _attachmentClick;
		private string _typingChange;
		private string _inputFocus;
		private string _inputBlur;
		private string _inputChange;

		public virtual string Type
		{
			get
			{
				return "WebChat";
			}
		}

		public WebChatDescription()
		{
		}

		[ClientName("messages")]
		public WebChatMessageDescription[] Messages
		{
			get
			{
				return _messages;
			}
			set
			{
				_messages = value;
				MarkDirty("Messages");
			}
		}

		[ClientName("draftMessage")]
		public WebChatDraftMessageDescription DraftMessage
		{
			get
			{
				return _draftMessage;
			}
			set
			{
				_draftMessage = value;
				MarkDirty("DraftMessage");
			}
		}

		[ClientName("options")]
		public WebChatOptionsDescription Options
		{
			get
			{
				return _options;
			}
			set
			{
				_options = value;
				MarkDirty("Options");
			}
		}

		/// <summary>
		/// NativeProperty appears only on the seven Ref properties, which are also the only ones
		/// whose metadata value begins with EventRef.
		/// </summary>
		[NativeProperty]
		[ClientName("messageCreatedRef")]
		public string MessageCreatedRef
		{
			get
			{
				return _messageCreated;
			}
			set
			{
				_messageCreated = value;
				MarkDirty("MessageCreatedRef");
			}
		}

		[NativeProperty]
		[ClientName("messageReactRef")]
		public string MessageReactRef
		{
			get
			{
				return _messageReact;
			}
			set
			{
				_messageReact = value;
				MarkDirty("MessageReactRef");
			}
		}

		[NativeProperty]
		[ClientName("attachmentClickRef")]
		public string AttachmentClickRef
		{
			get
			{
				return _attachmentClick;
			}
			set
			{
				_attachmentClick = value;
				MarkDirty("AttachmentClickRef");
			}
		}

		[NativeProperty]
		[ClientName("typingChangeRef")]
		public string TypingChangeRef
		{
			get
			{
				return _typingChange;
			}
			set
			{
				_typingChange = value;
				MarkDirty("TypingChangeRef");
			}
		}

		[NativeProperty]
		[ClientName("inputFocusRef")]
		public string InputFocusRef
		{
			get
			{
				return _inputFocus;
			}
			set
			{
				_inputFocus = value;
				MarkDirty("InputFocusRef");
			}
		}

		[NativeProperty]
		[ClientName("inputBlurRef")]
		public string InputBlurRef
		{
			get
			{
				return _inputBlur;
			}
			set
			{
				_inputBlur = value;
				MarkDirty("InputBlurRef");
			}
		}

		[NativeProperty]
		[ClientName("inputChangeRef")]
		public string InputChangeRef
		{
			get
			{
				return _inputChange;
			}
			set
			{
				_inputChange = value;
				MarkDirty("InputChangeRef");
			}
		}
	}
}
