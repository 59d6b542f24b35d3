/*
 * Wraps one UserAnnotationInformationDescription as the AnnotationInfo of an event argument
 * description. Setting it stores the reference and calls MarkDirty("AnnotationInfo").
 */
using System;
using System.ComponentModel;
using Synetors.Shared.Serialization;

namespace Synetors.Controls.Description
{
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
	[global::System.Runtime.CompilerServices.DontHideAttribute()]
	public class UserAnnotationInformationEventArgsDescription : Description
	{
		private UserAnnotationInformationDescription _annotationInfo;

		public virtual string Type
		{
			get { return "UserAnnotationInformationEventArgs"; }
		}

		public UserAnnotationInformationEventArgsDescription()
		{
		}

		/// <summary>
		/// Only replacing the whole object reaches this MarkDirty; setting Label on the held
		/// description marks that inner object instead.
		/// </summary>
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

	}

	
}
