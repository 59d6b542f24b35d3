/*
 * Describes a single filtering operation: two flags, a hidden switch, an icon name and a logic
 * reference. Each setter stores its value and calls MarkDirty with the property name. That name is
 * also the key WebFilteringOperationDescriptionMetadata uses for the property's type descriptor.
 * Static fields pair a marshal-by-value flag with the alias FilteringOperation.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;

    using System.Diagnostics.CodeAnalysis;

    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class WebFilteringOperationDescription : Description
    {
		#region Instance Fields
        
        private bool _isUnary;

        private bool _isNestedQuery;
        
        private string _iconName;

        /// <summary>
        /// Backing fields keep their type defaults (false or null) until their property is set;
        /// MarkDirty is reached only through the setters.
        /// </summary>
        private bool _hidden;

        private string _logicRef;



		#endregion Instance Fields



        #region Constructors


        public WebFilteringOperationDescription()
        {

        }

		#endregion Constructors

		public virtual string Type
        {
            get { return "WebFilteringOperation"; }
        }







 


        #region IsUnary






        /// <summary>
        /// The setter marks the property dirty on every assignment, including when the value does
        /// not change.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"isUnary")]
        public bool IsUnary
        {
            get 
            {
                return this._isUnary;
            }
            set 
            { 
                this._isUnary = value;
                this.MarkDirty("IsUnary");
            }
        }


        #endregion IsUnary

 


        #region IsNestedQuery






        /// <summary>
        /// Same pattern as IsUnary: the value is stored as given and marked dirty under
        /// IsNestedQuery.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"isNestedQuery")]
        public bool IsNestedQuery
        {
            get 
            {
                return this._isNestedQuery;
            }
            set 
            { 
                this._isNestedQuery = value;
                this.MarkDirty("IsNestedQuery");
            }
        }


        #endregion IsNestedQuery

 


        #region IconName






        /// <summary>
        /// Null until assigned. The setter accepts any string, including null or empty, without
        /// checks.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"iconName")]
        public string IconName
        {
            get 
            {
                return this._iconName;
            }
            set 
            { 
                this._iconName = value;
                this.MarkDirty("IconName");
            }
        }


        #endregion IconName

 

 


        #region Hidden






        [System.Runtime.CompilerServices.ClientName(@"hidden")]
        public bool Hidden
        {
            get 
            {
                return this._hidden;
            }
            set 
            { 
                this._hidden = value;
                this.MarkDirty("Hidden");
            }
        }


        #endregion Hidden

 

 


        #region LogicRef






        /// <summary>
        /// Stored as a plain string. The metadata types this property as a method reference, so
        /// this string is the value carried for it.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName(@"logicRef")]
        public string LogicRef
        {
            get 
            {
                return this._logicRef;
            }
            set 
            { 
                this._logicRef = value;
                this.MarkDirty("LogicRef");
            }
        }


        #endregion LogicRef



 
		#region Class Fields


		/// <summary>
		/// The alias FilteringOperation equals the name in the metadata's __qualifiedNameTS entry,
		/// and the metadata also carries a __marshalByValue Boolean entry.
		/// </summary>
		[global::System.Runtime.CompilerServices.DontObfuscate]private static bool __marshalByValue = true;
		[global::System.Runtime.CompilerServices.DontObfuscate]private static string __marshalByValueAlias = "FilteringOperation";

		#endregion Class Fields




    }
}
