/*
 * Pairs a callout annotation with its label collision info and temporary target coordinates, and
 * gives wrappers equality and hashing based on the callout's CachedKey.
 */
using System.Windows;
using Synetors;

namespace Synetors.Controls.Charts
{
	internal class CalloutAnnotationWrapper
	{
		CalloutAnnotation _callout;
		public CalloutAnnotation Callout
		{
			get { return _callout; }
			// Links the callout back to this wrapper.
			set { _callout = value; _callout.Wrapper = this; }
		}
	
		public LabelCollisionInfo Label { get; set; }

		internal double TempTargetX { get; set; }
		internal double TempTargetY { get; set; }

		public override bool Equals(object other)
		{
			CalloutAnnotationWrapper otherItem = other as CalloutAnnotationWrapper;

			if(otherItem == null)
			{
				return base.Equals(other);
			}

			if(otherItem.Callout == null && this.Callout == null)
			{
				return base.Equals(other);
			}

			if(otherItem.Callout == null || this.Callout == null)
			{
				return false;
			}

			// If either key is set, the keys decide, so a keyed callout never equals an unkeyed
			// one. When both keys are unset, the check falls through to reference equality.
			if (this.Callout.CachedKey != null || otherItem.Callout.CachedKey != null)
				return object.Equals(this.Callout.CachedKey, otherItem.Callout.CachedKey);

			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			// Matches Equals: keyed callouts hash by key and all others by identity.
			if (this.Callout == null || this.Callout.CachedKey == null)
				return base.GetHashCode();

			return this.Callout.CachedKey.GetHashCode();
		}

	}
}
