/*
 * Describes the arguments of a tooltip content update for a user annotation: the annotation's
 * information and a content reference. Each is stored by a setter that then calls MarkDirty with
 * the property name.
 */
using System;
using System.ComponentModel;
using Synetors.Shared.Serialization;

namespace Synetors.Controls.Description
{
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
	[global::System.Runtime.CompilerServices.DontHideAttribute()]
	public class UserAnnotationToolTipContentUpdatingEventArgsDescription : Description
	{
		/// <summary>
		/// Same AnnotationInfo shape as UserAnnotationInformationEventArgsDescription, but a
		/// separate class with its own registration name.
		/// </summary>
		private UserAnnotationInformationDescription _annotationInfo;
		private string _contentRef;

		public virtual string Type
		{
			get { return "UserAnnotationToolTipContentUpdatingEventArgs"; }
		}

		public UserAnnotationToolTipContentUpdatingEventArgsDescription()
		{
		}

		[global::System.Runtime.CompilerServices.ClientNameAttribute("annotationInfo")]
		public UserAnnotationInformationDescription AnnotationInfo
		{
			get
			{
				return _annotationInfo;
			}
			set
			{
				_annotationInfo = value;
				this.MarkDirty("AnnotationInfo");
			}
		}

		/// <summary>
		/// Plain string here, but typed in the metadata as a DataRef rather than a String.
		/// </summary>
		[global::System.Runtime.CompilerServices.ClientNameAttribute("contentRef")]
		public string ContentRef
		{
			get
			{
				return _contentRef;
			}
			set
			{
				_contentRef = value;
				this.MarkDirty("ContentRef");
			}
		}

	}

	
}
