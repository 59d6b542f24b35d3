/*
 * Root of all part managers. Each describes one kind of package part through its content type,
 * part name per application, relationship type per conformance, and whether it is numbered. It
 * also loads and saves that part. The document manager and part stream are set only by
 * CloneForSerialization. Other members are hooks that subclasses may override, and by default they
 * do nothing or return null or false.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using System.Collections.Generic;
	using System.IO;
	using Synetors.Documents.Core;
	using Synetors.Documents.Core.Packaging;

	internal abstract class PartManagerBase
	{
		private OfficeDocumentManager _documentManager;
		private Stream _partStream;

		/// <summary>
		/// MemberwiseClone makes a shallow copy, so subclass fields such as _isForThemeManager
		/// carry over and the prototype's own stream and manager are left unchanged.
		/// InitializeForSerialization runs last, after both fields are set, so an override can rely
		/// on them.
		/// </summary>
		public PartManagerBase CloneForSerialization(OfficeDocumentManager documentManager, Stream partStream)
		{
			PartManagerBase clone = (PartManagerBase)this.MemberwiseClone();

			clone._partStream = partStream;
			clone._documentManager = documentManager;

			clone.InitializeForSerialization();

			return clone;
		}

		public abstract WorkItem<object> Load();
		public abstract WorkItem Save(object context);

		public Stream PartStream
		{
			get { return _partStream; }
			protected set { _partStream = value; }
		}

		public OfficeDocumentManager DocumentManager => _documentManager;

		/// <summary>
		/// The default of null means this part type sets no load-order priorities for its targets.
		/// </summary>
		public virtual Dictionary<PartManagerBase, int> CreateTargetLoadPriorityDictionary()
		{
			return null;
		}

		public abstract string GetPartName(OfficeApplication application);
		public abstract string GetRelationshipType(ST_ConformanceClass conformance);

		public abstract string ContentType { get; }
		public abstract bool IsNumbered { get; }

		public virtual bool NumberedPartsConsiderExtensionWhenDeterminingUniqueness => true;

		/// <summary>
		/// The default of null means no replacement. OfficeExtensibilityPartManagerBase overrides
		/// this to hand related parts to a RoundTripDataPartManager.
		/// </summary>
		internal virtual PartManagerBase GetPreferredPartManager(IPackagePart part, IPackageRelationship relationship)
		{
			return null;
		}

		protected virtual void InitializeForSerialization()
		{
			// NOTE: This implementation intentionally does nothing.
		}

		public virtual void OnPartAndRelationshipsLoaded()
		{
			// NOTE: This implementation intentionally does nothing.
		}

		/// <summary>
		/// The default of false means this part type never asks to be loaded ahead of a target.
		/// </summary>
		public virtual bool ShouldBeLoadedBeforeTarget(PartManagerBase targetPartManagerPrototype)
		{
			return false;
		}
	}
}
