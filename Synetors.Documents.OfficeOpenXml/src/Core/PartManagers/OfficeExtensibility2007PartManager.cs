/*
 * Handles the custom-UI extensibility XML parts as opaque round-trip data. Load captures the part
 * bytes and its related parts through RoundTripDataPartManager.Load, then stores the result on the
 * document manager. Save reads that stored value back and writes it through
 * RoundTripDataPartManager.Save. The two concrete classes differ only in part name, relationship
 * type and which document-manager property they use, so Load must populate that property before
 * Save can write anything.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using System;
	using Synetors.Documents.Core;
	using Synetors.Documents.Core.Packaging;
	using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

	/// <summary>
	/// Both concrete subclasses report "application/xml" as their content type and are not
	/// numbered.
	/// </summary>
	internal abstract class OfficeExtensibilityPartManagerBase : XmlPartManagerBase
	{
		public const string ContentTypeValue = "application/xml";

		public sealed override string ContentType =>
			ContentTypeValue;

		public sealed override bool IsNumbered => false;

		/// <summary>
		/// Targets of this part's relationships are handled by a new RoundTripDataPartManager. It
		/// is built from the target part's content type, its resolved path and the relationship
		/// type, so those parts keep their own identity instead of being parsed.
		/// </summary>
		internal override PartManagerBase GetPreferredPartManager(IPackagePart part, IPackageRelationship relationship)
		{
			Uri partPath = PackageUtilities.GetTargetPartPath(relationship);

			return new RoundTripDataPartManager(part.ContentType, partPath.ToString(), relationship.RelationshipType, this.DocumentManager);
		}

		/// <summary>
		/// The result is both returned and assigned to ExtensibilityInfo, because Save reads the
		/// document manager's copy rather than its context argument.
		/// </summary>
		public override WorkItem<object> Load()
		{
			RoundTripControlData rtcData = RoundTripDataPartManager.Load(this.DocumentManager, this.PartStream, this.ContentType);

			this.ExtensibilityInfo = rtcData;

			return WorkItem.FromResult<object>(rtcData);
		}

		/// <summary>
		/// When nothing was loaded into the document manager's property, nothing is written and
		/// null is returned.
		/// </summary>
		public override WorkItem Save(object context)
		{
			RoundTripControlData rtcData = this.ExtensibilityInfo;

			if (rtcData == null)
				return null;

			// An empty namespace list skips the namespace-rewrite branch in
			// RoundTripDataPartManager.Save, so the stored XML bytes are written as they are.
			// Passing true makes each BinaryData relationship be recreated with its own
			// RoundTripDataPartManager.
			XmlNamespaceDefinitionBase[] namespaces = {};

			return RoundTripDataPartManager.Save(rtcData, this.DocumentManager, this.PartStream, true, namespaces);
		}

		/// <summary>
		/// Save is overridden completely, so the XmlPartManagerBase serialization path is not used
		/// here.
		/// </summary>
		protected override WorkItem SaveCore(object context) => throw new NotSupportedException();

		/// <summary>
		/// Each subclass binds this to a different property on the document manager, so loading one
		/// kind of extensibility part never overwrites the other.
		/// </summary>
		protected abstract RoundTripControlData ExtensibilityInfo { get; set; }
	}

	internal class Office2007ExtensibilityPartManager : OfficeExtensibilityPartManagerBase
	{
		public const string DefaultPartName = "/customUI/customUI.xml";

		private const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2006/relationships/ui/extensibility";

		public static readonly Office2007ExtensibilityPartManager Instance = new Office2007ExtensibilityPartManager();

		private Office2007ExtensibilityPartManager() { }

		/// <summary>
		/// Backed by Office2007Extensibility on the document manager.
		/// </summary>
		protected override RoundTripControlData ExtensibilityInfo
		{
			get { return this.DocumentManager.Office2007Extensibility; }
			set { this.DocumentManager.Office2007Extensibility = value; }
		}

		public sealed override string GetPartName(OfficeApplication application)
		{
			return DefaultPartName;
		}

		/// <summary>
		/// Every conformance value, strict included, returns the single transitional type.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				default:
				case ST_ConformanceClass.transitional:
					return RelationshipTypeValueTransitional;
			}
		}
	}

	internal class Office2010ExtensibilityPartManager : OfficeExtensibilityPartManagerBase
	{
		public const string DefaultPartName = "/customUI/customUI14.xml";

		private const string RelationshipTypeValueTransitional = "http://schemas.microsoft.com/office/2007/relationships/ui/extensibility";

		public static readonly Office2010ExtensibilityPartManager Instance = new Office2010ExtensibilityPartManager();

		private Office2010ExtensibilityPartManager() { }

		/// <summary>
		/// Backed by Office2010Extensibility on the document manager, kept apart from the 2007
		/// value.
		/// </summary>
		protected override RoundTripControlData ExtensibilityInfo
		{
			get { return this.DocumentManager.Office2010Extensibility; }
			set { this.DocumentManager.Office2010Extensibility = value; }
		}

		public sealed override string GetPartName(OfficeApplication application)
		{
			return DefaultPartName;
		}

		/// <summary>
		/// Every conformance value, strict included, returns the single transitional type.
		/// </summary>
		public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				default:
				case ST_ConformanceClass.transitional:
					return RelationshipTypeValueTransitional;
			}
		}
	}
}
