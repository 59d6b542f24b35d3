/*
 * Carries parts and relationships the library does not model so they survive a load-save cycle.
 * The static Load reads the active part's bytes and records every relationship whose target loaded
 * as BinaryData or ImageData, plus each external one. The static Save recreates those
 * relationships and then writes the stored XML. Instances stand in for a single opaque part,
 * keeping its content type, path and relationship type, and copying its bytes in and out as
 * BinaryData.
 */
namespace Synetors.Documents.OfficeOpenXml.Core.PartManagers
{
	using System;
	using System.IO;
	using System.IO.Packaging;
	using System.Text;
	using Synetors.Documents.Core.Packaging;
	using Synetors.Documents.Core;
	using Synetors.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

	internal class RoundTripDataPartManager : PartManagerBase
	{
		/// <summary>
		/// These four are fixed by the constructor and not by CloneForSerialization's prototype
		/// pattern. _documentManager is a separate field from the base DocumentManager, which only
		/// CloneForSerialization sets.
		/// </summary>
		private readonly string _contentType;
		private readonly string _partName;
		private readonly string _relationType;
		private OfficeDocumentManager _documentManager;

		internal RoundTripDataPartManager(string contentType, string partName, string relationType, OfficeDocumentManager documentManager)
		{
			_contentType = contentType;
			_partName = partName;
			_relationType = relationType;
			_documentManager = documentManager;
		}

		/// <summary>
		/// The whole stream is copied into a BinaryData, with no parsing.
		/// </summary>
		public override WorkItem<object> Load() => WorkItem.FromResult((object)new BinaryData(Utilities.StreamToArray(this.PartStream)));

		/// <summary>
		/// Writes only when the context is BinaryData. Any other context, null included, leaves the
		/// stream untouched.
		/// </summary>
		public override WorkItem Save(object context)
		{
			BinaryData binaryData = context as BinaryData;

			if (binaryData == null)
				return null;

			this.PartStream.Write(binaryData.Buffer, 0, binaryData.Buffer.Length);

			return null;
		}

		public override string GetPartName(OfficeApplication application)
		{
			return _partName;
		}

		/// <summary>
		/// The stored relationship type is mapped for the requested conformance through this
		/// class's own _documentManager, so it works on an instance made by the constructor.
		/// </summary>
		public override string GetRelationshipType(ST_ConformanceClass conformance)
		{
			return _documentManager.GetTargetRelationshipType(conformance, _relationType);
		}

		public override string ContentType => _contentType;

		public override bool IsNumbered => false;

		public static RoundTripControlData Load(OfficeDocumentManager manager, Stream contentTypeStream, string contentType) =>
			Load(manager, Utilities.StreamToArray(contentTypeStream), contentType);

		/// <summary>
		/// The stored bytes, active part URI and current conformance become the control data. Then
		/// each relationship of the active part is checked against the data already loaded for its
		/// target.
		/// </summary>
		public static RoundTripControlData Load(OfficeDocumentManager manager, byte[] streamBytes, string contentType)
		{
			RoundTripControlData result = new RoundTripControlData(contentType, manager.ActivePart.Uri.ToString(), manager.Conformance, streamBytes);

			foreach (IPackageRelationship relationship in manager.ActivePart.GetRelationships())
			{
				object data = manager.GetPartData(relationship);

				BinaryData binData = data as BinaryData;
				ImageData imageData = data as ImageData;

				// An internal relationship whose target loaded as something other than BinaryData
				// or ImageData is dropped. Every external relationship is kept even though both of
				// its data fields stay null.
				if (binData != null || imageData != null || relationship.TargetMode != TargetMode.Internal)
				{
					var targetUri = PackageUtilities.GetTargetPartPath(relationship);
					var targetPart = manager.GetPart(targetUri);

					// ContentType uses ?. because GetPart may return no part, as for an external
					// target.
					result.Relationships.Add(new RoundTripPartData
					{
						ContentType = targetPart?.ContentType,
						RelationshipId = relationship.Id,
						TargetUri = relationship.TargetUri,
						ImageData = imageData,
						Data = binData,
						RelationshipType = relationship.RelationshipType,
						PartPath = targetUri.ToString()
					});
				}
			}

			return result;
		}

		/// <summary>
		/// Each recorded relationship is recreated first. Only after Async.ForEach finishes are the
		/// control part's XML bytes written, so the relationship IDs stored in them already exist.
		/// </summary>
		public static WorkItem Save(RoundTripControlData data, OfficeDocumentManager manager, Stream contentTypeStream, bool useRoundTripPartManager = false, params XmlNamespaceDefinitionBase[] namespaces)
		{
			return Async.ForEach(data.Relationships, partData =>
				{
					// ImageData takes priority. An entry with neither image nor binary data can
					// only have come from the external case in Load, so it is recreated as an
					// external relationship.
					if (partData.ImageData != null)
						return manager.CreateImagePart(partData.ImageData, partData.RelationshipId);
					else if (partData.Data == null)
					{
						manager.CreateExternalRelationship(partData.TargetUri, partData.RelationshipType, partData.RelationshipId);
						return null;
					}

					if (useRoundTripPartManager)
					{
						// Maps the stored type to the target conformance. If the manager returns
						// null, the original type string is kept.
						var relationType = manager.GetTargetRelationshipType(manager.Conformance, partData.RelationshipType) ?? partData.RelationshipType;

						var partManager = new RoundTripDataPartManager(partData.ContentType, partData.PartPath, relationType, manager);

						return manager.CreatePart(partManager, partData.Data, partData.RelationshipId);
					}
					else
					{
						// The .Then with an empty body turns CreatePart's typed result into a
						// plain WorkItem, matching the other branches.
						return manager.CreatePart(partData.ContentType, partData.PartPath, partData.Data, partData.RelationshipId).Then(t => { });
					}

				})
				.Then(() =>
				{
					byte[] xmlBytes = data.XmlData;

					// Text is rewritten only when namespaces were supplied and the saved
					// document's conformance differs from the one the bytes were captured under.
					// Otherwise the bytes are copied as they are.
					if (namespaces != null && namespaces.Length > 0)
					{
						// if the strict namespace is different for the files that we are copying and
						// the one we save, we need to replace the namespaces
						if (manager.Conformance != data.Conformance)
						{
							using (MemoryStream ms = new MemoryStream(xmlBytes))
							{
								using (StreamReader sr = new StreamReader(ms))
								{
									// StreamReader decodes using a byte-order mark if there is one
									// and UTF-8 otherwise. The text is re-encoded with
									// Encoding.UTF8.GetBytes, which adds no byte-order mark.
									string strXml = sr.ReadToEnd();
									for (int i = 0; i < namespaces.Length; i++)
									{
										// Plain string replacement, one namespace at a time. For
										// example, a part captured as strict and saved as
										// transitional has each definition's strict URI swapped
										// for its transitional one wherever it occurs.
										strXml = strXml.Replace(namespaces[i].GetNamespaceUri(data.Conformance), namespaces[i].GetNamespaceUri(manager.Conformance));
									}
									xmlBytes = Encoding.UTF8.GetBytes(strXml);
								}
							}
						}
					}
					// Writes the possibly rewritten bytes at the stream's current position.
					contentTypeStream.Write(xmlBytes, 0, xmlBytes.Length);
				});
		}
	}
}
