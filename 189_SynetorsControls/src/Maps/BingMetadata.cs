/*
 * Data contracts for a JSON imagery metadata response, nested as response, then resource sets,
 * then resources that each carry an image URL and its list of subdomains. The DataMember names
 * bind each property to its lowercase JSON key.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Synetors.Controls.Maps
{
    // BingMetadata
    #region BingResponse
    [DataContract()]
    public class BingResponse
    {
        /// <summary>
        /// The constructors start each list empty for objects built in code; DataContract
        /// deserialization creates instances without running constructors, so an absent key leaves
        /// that list null.
        /// </summary>
        public BingResponse()
        {
            this.ResourceSets = new List<BingResourceSet>();
        }

        [DataMember(Name="resourceSets")]
        public List<BingResourceSet> ResourceSets
        {
            get;
            set;
        }
    }
    #endregion // BingResponse 

    #region BingResourceSet
    [DataContract()]
    public class BingResourceSet
    {
        public BingResourceSet()
        {
            this.Resources = new List<ImageryMetadata>();
        }

        [DataMember(Name = "resources")]
        public List<ImageryMetadata> Resources
        {
            get;
            set;
        }
    }
    #endregion // BingResourceSet 
    
    #region ImageryMetadata
    /// <summary>
    /// Only this contract sets a namespace; the two wrapper types use the default one.
    /// </summary>
    [DataContract(Namespace = "http://schemas.microsoft.com/search/local/ws/rest/v1")]
    public class ImageryMetadata
    {
        public ImageryMetadata()
        {
            this.ImageUrlSubdomains = new List<string>();
        }

        [DataMember(Name="imageUrl")]
        public string ImageUrl
        {
            get;
            set;
        }

        [DataMember(Name = "imageUrlSubdomains")]
        public List<string> ImageUrlSubdomains
        {
            get;
            set;
        }
    }


    #endregion // ImageryMetadata
}
