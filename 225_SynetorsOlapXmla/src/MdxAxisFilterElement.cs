/*
 * Collects filter collections for an axis and renders them as one MDX expression. AddFilterPart
 * sends the lone element of a one-element collection to SingleFilterElements and adds larger
 * collections whole to an inner collection element. Only that inner element produces
 * MdxExpression, so single elements are exposed separately and are not in it.
 */
using System.Collections.Generic;
using Synetors.Olap.Xmla;
using Synetors.Olap.Data;
using System.Collections.ObjectModel;

namespace Synetors.Olap.Xmla
{
    public class MdxAxisFilterElement : IAxisFilterElement
    {
        #region Members
        private MdxElementCollectionElement _filterCollection;
        private IList<IMdxElement> _singleFilterElements;

        #endregion
        #region Constructor
        public MdxAxisFilterElement()
        {
            _singleFilterElements = new List<IMdxElement>();
            SingleFilterElements = new ReadOnlyCollection<IMdxElement>(_singleFilterElements);
            _filterCollection = new MdxElementCollectionElement();
        }

        #endregion
        #region Properties

        #region IMdxExpression Members

        public virtual string MdxExpression
        {
            get 
            { 
                // With more than one collection held, the expression is wrapped in parentheses;
                // the brackets stay set on later reads.
                if(_filterCollection.CollectionElements.Count > 1)
                {
                    _filterCollection.WrapExpressionWithBrackets = new string[] { "(", ")" };
                }
                return _filterCollection.MdxExpression; 
            }
        }
        #endregion

        public ReadOnlyCollection<IMdxElement> SingleFilterElements { get; private set; }

        public ReadOnlyCollection<IMdxElement> FilterCollection 
        {
            get
            {
                return _filterCollection.CollectionElements;
            }
        }
        #endregion
        #region Methods

 
        #region IMdxExpression Members

        public void RebuildExpression()
        {
            _filterCollection.RebuildExpression();
        }

        #endregion

        /// <summary>
        /// Empty collections are ignored. With addToSingleCollection false, even a one-element
        /// collection is added whole to the inner collection.
        /// </summary>
        public void AddFilterPart(IMdxCollectionElement filterCollection, bool addToSingleCollection = true)
        {
            if(filterCollection.CollectionElements.Count > 0)
            {
                if (filterCollection.CollectionElements.Count == 1 & addToSingleCollection)
                {
                    _singleFilterElements.Add(filterCollection.CollectionElements[0]);
                    return;
                }
                _filterCollection.AddElement(filterCollection);
            }
        }
        #endregion

        public MdxElementType ElementType
        {
            get { return MdxElementType.Filter; }
        }
    }
}
