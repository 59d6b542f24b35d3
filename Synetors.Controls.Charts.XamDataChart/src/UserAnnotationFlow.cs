/*
 * Pairs a user annotation with its information under an ID; the constructor gives each instance a
 * new GUID string, which the settable ID may later replace.
 */
using System;

namespace Synetors.Controls.Charts
{
    internal class UserAnnotationFlow
    {
        #region Public Members

        public string ID { get; set; }
        public UserBaseAnnotation Annotation { get; set; }
        public UserAnnotationInformation Info { get; set; }

        #endregion Public Members

        #region Constructor

        public UserAnnotationFlow()
        {
            this.ID = Guid.NewGuid().ToString();
        }

        #endregion Constructor
    }
}
