/*
 * Abstract base exception that pairs a ScriptRegion with the usual message and inner exception,
 * each constructor passing its arguments straight to the matching Exception constructor.
 */
#region Using Directives

using Antlr4.Runtime;
using BRASATEC.Shared.CalvaVel.Core;

using System;
using System.Runtime.Serialization;

#endregion

namespace BRASATEC.Shared.CalvaVel.Abstractions
{
	public abstract class CalvaVelException : Exception
	{

		#region Constructors

		protected CalvaVelException(string message) : base(message)
		{
		}

		protected CalvaVelException()
		{
		}

		protected CalvaVelException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected CalvaVelException(string message, Exception innerException) : base(message, innerException)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// No constructor here assigns this, so it keeps its default value until a derived class
		/// sets it through the protected setter.
		/// </summary>
		public ScriptRegion Region
		{
			get;
			protected set;
		}

		#endregion

	}
}
