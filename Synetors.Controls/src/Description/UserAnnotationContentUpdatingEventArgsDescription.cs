/*
 * Describes an event argument type with no properties of its own; only Type, returning
 * "UserAnnotationContentUpdatingEventArgs", distinguishes it from the Description base.
 */
using System;
using System.ComponentModel;
using Synetors.Shared.Serialization;

namespace Synetors.Controls.Description
{
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
	[global::System.Runtime.CompilerServices.DontHideAttribute()]
	public class UserAnnotationContentUpdatingEventArgsDescription : Description
	{

		public virtual string Type
		{
			get { return "UserAnnotationContentUpdatingEventArgs"; }
		}

		public UserAnnotationContentUpdatingEventArgsDescription()
		{
		}

	}

	
}
