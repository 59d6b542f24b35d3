/*
 * Gathers the filter pieces of an axis and keeps single-element filter collections apart from
 * multi-element ones. AddFilterPart routes each incoming collection. Only the combined collection
 * feeds MdxExpression, while single elements are exposed through SingleFilterElements for the
 * caller to use separately.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Synetors.Olap.Xmla
{
    public class MdxAxisFilterElement : IAxisFilterElement
    {
        public MdxAxisFilterElement()
        {
            _singleFilterElements = new List<IMdxElement>();
            SingleFilterElements = new ReadOnlyCollection<IMdxElement>(_singleFilterElements);
            _filterCollection = new MdxElementCollectionElement();
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<IMdxElement> SingleFilterElements { get; private set; }

        public System.Collections.ObjectModel.ReadOnlyCollection<IMdxElement> FilterCollection
        {
            get
            {
                return _filterCollection.CollectionElements;
            }
        }

        public virtual string MdxExpression 
        { 
            get
            {
                // With more than one collection inside, the combined text is wrapped in round
                // brackets, and the setting stays on the collection afterwards.
                if (_filterCollection.CollectionElements.Count > 1)
                {
                    _filterCollection.WrapExpressionWithBrackets = new string[]{ "(", ")" };
                }

                return _filterCollection.MdxExpression;
            }
        
        }

        public void RebuildExpression()
        {
            _filterCollection.RebuildExpression();
        }

        private MdxElementCollectionElement _filterCollection;
        private IList<IMdxElement> _singleFilterElements;

        public void AddFilterPart(IMdxCollectionElement filterCollection, bool addToSingleCollection = true)
        {
            // Empty collections are ignored. A one-element collection goes to the single list
            // unless addToSingleCollection is false; in that case it joins the combined collection
            // like larger ones do.
            if (filterCollection.CollectionElements.Count > 0)
            {
                if (filterCollection.CollectionElements.Count == 1)
                {
                    if (addToSingleCollection)
                    {
                        _singleFilterElements.Add(filterCollection.CollectionElements[0]);
                        return;
                    }
                                      
                }
                    
                _filterCollection.AddElement(filterCollection);
            }
        }

        #region IMdxElement Members

        public MdxElementType ElementType
        {
            get { return MdxElementType.Filter; }
        }

        #endregion
    }
}
