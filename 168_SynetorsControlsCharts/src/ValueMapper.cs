/*
 * Holds the settings for mapping a data value onto a property of a treemap node's visual, and does
 * the reflection work that reads and writes those values. Subclasses implement MapValue and
 * ResetValue. Values are read by GetDoubleValue, which goes through GetObjectValue. SetTargetValue
 * finds the element and property to write, writes the value and records the previous value in
 * node.NodeInfo.MappingInfos so that it can be restored later. Once the Treemap setter has
 * attached a mapper, any change to one of its five dependency properties calls
 * Treemap.UpdateMappings with the mappers that GetOldMappers collects.
 */
using System.Windows;
using System.Reflection;
using System.ComponentModel;
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Provides functionality to map the node values to an appropriate representation.
    /// </summary>
    [ DesignTimeVisible( false ) ]
    public abstract class ValueMapper : FrameworkElement
    {
        /// <summary>
        /// The default of null makes FindTargetElement choose the node itself as the target.
        /// </summary>
        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.Register( "TargetName", typeof( string ), typeof( ValueMapper ),
            new PropertyMetadata( null, OnTargetNameChanged ) );

        public static readonly DependencyProperty TargetPropertyProperty =
            DependencyProperty.Register( "TargetProperty", typeof( string ), typeof( ValueMapper ),
            new PropertyMetadata( null, OnTargetPropertyChanged ) );

        public static readonly DependencyProperty ValueTypeNameProperty =
            DependencyProperty.Register( "ValueTypeName", typeof( string ), typeof( ValueMapper ),
            new PropertyMetadata( null, OnValueTypeNameChanged ) );

        /// <summary>
        /// The default is empty, so until a path is set GetObjectValue returns null and
        /// GetDoubleValue returns NaN.
        /// </summary>
        public static readonly DependencyProperty ValuePathProperty =
            DependencyProperty.Register( "ValuePath", typeof( string ), typeof( ValueMapper ),
            new PropertyMetadata( string.Empty, OnValuePathChanged ) );

        /// <summary>
        /// With the default LeafNodesOnly, ShouldValueMapNode accepts only nodes that have no
        /// children.
        /// </summary>
        public static readonly DependencyProperty MappingModeProperty =
            DependencyProperty.Register( "MappingMode", typeof( MappingMode ), typeof( ValueMapper ),
            new PropertyMetadata( MappingMode.LeafNodesOnly, OnMappingModeChanged ) );

        /// <summary>
        /// This is assigned only through the internal Treemap setter. While it is null, every
        /// property-change handler does nothing.
        /// </summary>
        XamTreemap _treemap;

        /// <summary>
        /// Maps the value of the provided node onto its target.
        /// </summary>
        public abstract void MapValue( TreemapNode node );

        /// <summary>
        /// Resets the mapped value of the provided node.
        /// </summary>
        public abstract void ResetValue( TreemapNode node );

        protected ValueMapper()
        {
        }

        public XamTreemap Treemap
        {
            get { return _treemap; }
            internal set { _treemap = value; }
        }

        #region Inherited and custom code


        #region TargetName
        /// <summary>
        /// Gets or sets the name of the target element that receives the mapped value.
        /// </summary>
        public string TargetName
        {
            get
            {
                return (string)GetValue( TargetNameProperty );
            }
            set
            {
                SetValue( TargetNameProperty, value );
            }
        }

        private static void OnTargetNameChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( (ValueMapper)d ).OnTargetNameChanged( (string)e.OldValue, (string)e.NewValue );
        }

        /// <summary>
        /// This passes the current TargetProperty, so other mappers that write the same property
        /// are handed to UpdateMappings together with this one.
        /// </summary>
        private void OnTargetNameChanged( string oldValue, string newValue )
        {
            if ( Treemap != null )
            {
                Treemap.UpdateMappings( GetOldMappers( TargetProperty ) );
            }
        }

        #endregion //TargetName

        #region TargetProperty

        /// <summary>
        /// Gets or sets the name of the property that receives the mapped value.
        /// </summary>
        public string TargetProperty
        {
            get
            {
                return (string)GetValue( TargetPropertyProperty );
            }
            set
            {
                SetValue( TargetPropertyProperty, value );
            }
        }

        private static void OnTargetPropertyChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( (ValueMapper)d ).OnTargetPropertyChanged( (string)e.OldValue, (string)e.NewValue );
        }

        /// <summary>
        /// Unlike the other handlers, this one passes oldValue, so the mappers gathered are the
        /// ones that write the property being left, not the new one.
        /// </summary>
        private void OnTargetPropertyChanged( string oldValue, string newValue )
        {
            if ( Treemap != null )
            {
                Treemap.UpdateMappings( GetOldMappers( oldValue ) );
            }
        }
        #endregion //TargetProperty

        #region ValueTypeName

        /// <summary>
        /// Gets or sets the data type of the source value when it should be used.
        /// </summary>
        public string ValueTypeName
        {
            get
            {
                return (string)GetValue( ValueTypeNameProperty );
            }
            set
            {
                SetValue( ValueTypeNameProperty, value );
            }
        }

        private static void OnValueTypeNameChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( (ValueMapper)d ).OnValueTypeNameChanged( (string)e.OldValue, (string)e.NewValue );
        }

        private void OnValueTypeNameChanged( string oldValue, string newValue )
        {
            if ( Treemap != null )
            {
                Treemap.UpdateMappings( GetOldMappers( TargetProperty ) );
            }
        }

        #endregion //ValueTypeName

        #region ValuePath

        /// <summary>
        /// Gets or sets the path to the property of a data item that should be used for value mapping.
        /// </summary>
        public string ValuePath
        {
            get
            {
                return (string)GetValue( ValuePathProperty );
            }
            set
            {
                SetValue( ValuePathProperty, value );
            }
        }

        private static void OnValuePathChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( (ValueMapper)d ).OnValuePathChanged( (string)e.OldValue, (string)e.NewValue );
        }

        private void OnValuePathChanged( string oldValue, string newValue )
        {
            if ( Treemap != null )
            {
                Treemap.UpdateMappings( GetOldMappers( TargetProperty ) );
            }
        }
        #endregion //ValuePath

        #region MappingMode

        /// <summary>
        /// Gets or sets the data items to which the mapping should be applied.
        /// </summary>
        public MappingMode MappingMode
        {
            get
            {
                return (MappingMode)GetValue( MappingModeProperty );
            }
            set
            {
                SetValue( MappingModeProperty, value );
            }
        }

        private static void OnMappingModeChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            ( (ValueMapper)d ).OnMappingModeChanged( (MappingMode)e.OldValue, (MappingMode)e.NewValue );
        }

        private void OnMappingModeChanged( MappingMode oldValue, MappingMode newValue )
        {
            if ( Treemap != null )
            {
                Treemap.UpdateMappings( GetOldMappers( TargetProperty ) );
            }
        }

        #endregion //MappingMode

        internal virtual bool IsGroupMapping
        {
            get { return false; }
        }

        #endregion //Inherited and custom code

        #region Methods


        /// <summary>
        /// The result is null in three cases: ValuePath is empty, ValueTypeName is set and differs
        /// from the runtime type's short Name, or the type has no public property with that name.
        /// ValuePath is used as one property name, so a dotted path finds nothing. When ValuePath
        /// is set, dataContext must not be null, because GetType is called on it.
        /// </summary>
        internal object GetObjectValue( object dataContext )
        {
            // try to get the value form the provided type or group Value
            object value = null;
            if ( !string.IsNullOrEmpty( ValuePath ) )
            {
                Type dataContextType = dataContext.GetType();
                if ( !string.IsNullOrEmpty( ValueTypeName ) && dataContextType.Name != ValueTypeName )
                {
                    return null;
                }
                
                PropertyInfo itemPropValue = dataContextType.GetProperty( ValuePath );
                if ( itemPropValue != null )
                {
                    value = itemPropValue.GetValue( dataContext, null );
                }
            }
            return value;

        }
        internal double GetDoubleValue( object dataContext )
        {
            if ( dataContext != null )
            {
                object value = GetObjectValue( dataContext );

                if ( value is double )
                {
                    return (double)value;
                }

                if ( value is int )
                {
                    return (int)value;
                }

                if ( value is IConvertible )
                {
                    try
                    {
                        // An IConvertible that cannot become a double, such as the string "abc",
                        // lands in the catch below. It is logged and rethrown as an
                        // ArgumentException that names ValuePath and the data type.
                        return Convert.ToDouble( value );
                    }
                    catch
                    {
                        string message = string.Format( SR.GetString( "NonNumericValue" ), ValuePath, dataContext.GetType().Name );
                        System.Diagnostics.Debug.WriteLine( message );
                        throw new ArgumentException( message );
                    }
                                        
                }
            }
            return double.NaN;
        }

        /// <summary>
        /// The steps run in order: find the element, look up TargetProperty on its runtime type,
        /// check the value, let the subclass build the typed value, read the current value and then
        /// write. Reading before writing is what allows the old value to be restored later.
        /// </summary>
        internal void SetTargetValue( TreemapNode node, object value )
        {
            // find the element that will be receiveing the value
            FrameworkElement targetElement = FindTargetElement( node );

            if ( targetElement != null && !string.IsNullOrEmpty( TargetProperty ) )
            {
                
                PropertyInfo propInfo = FindTargetProperty( targetElement );

                // make sure the new prop value can be assigned to the target
                if ( !IsAssignable( propInfo, value ) ) {
                    // When the property is missing or the value is rejected, no MappingInfo is
                    // added, so there is nothing to restore for this node.
                    return;
                }

                // give the extensions a chance to construct the value properly
                object typedValue = ConstructTypedValue( propInfo, value );
                // save the current value so we can restore it later
                object oldValue = propInfo.GetValue( targetElement, null );

                // A null typedValue leaves the property untouched, but a MappingInfo is still
                // recorded with the current value as OldValue. RecordChildrenValues depends on
                // this to take snapshots.
                if ( typedValue != null )
                {
                    propInfo.SetValue( targetElement, typedValue, null );
                }

                // save the mapping info so we can use it to restore the old value
                node.NodeInfo.MappingInfos.Add( new MappingInfo
                {
                    TargetElement = targetElement,
                    PropInfo = propInfo,
                    OldValue = oldValue,
                    Value = typedValue,
                    Mapper = this
                } );
            }
        }

        /// <summary>
        /// For example, in LeafNodesOnly mode a node with two children returns false, while a
        /// childless node returns true.
        /// </summary>
        internal bool ShouldValueMapNode( TreemapNodeInfo node )
        {
            // always map a leaf node
            // map a group node only if the mode is set to "AllNodes"
            if ( MappingMode == Controls.Charts.MappingMode.AllNodes || node.Children.Count == 0 )
            {
                return true;
            }
            return false;
        }

        #region Virtual Methods
        internal virtual void ResetMappingValues()
        {
        }

        internal virtual void PrepareMapping( TreemapNodeInfo nodeInfo )
        {
        }

        internal virtual object ConstructTypedValue( PropertyInfo propInfo, object value )
        {
            return value;
        }

        /// <summary>
        /// Passing null makes IsAssignable accept, and with the base ConstructTypedValue nothing is
        /// written. Each child's current target value is therefore only recorded in its
        /// MappingInfos.
        /// </summary>
        internal void RecordChildrenValues( TreemapNodeInfo nodeInfo )
        {
            foreach( TreemapNodeInfo childInfo in nodeInfo.Children ) {
                if( childInfo.Node != null ) {
                    SetTargetValue (childInfo.Node, null);
                }
            }
        }
        #endregion //Virtual Methods


        /// <summary>
        /// Each child gets a one-element list that names this mapper as the one whose mappings
        /// ResetMappings should handle.
        /// </summary>
        internal void RestoreChildrenValues( TreemapNodeInfo nodeInfo )
        {
            // restore mapped children
            foreach ( TreemapNodeInfo childInfo in nodeInfo.Children ) {
                // containers always have nodes
                if ( childInfo.Node != null ) {
                    List<ValueMapper> currentMappers = new List<ValueMapper>();
                    currentMappers.Add( this );
                    childInfo.ResetMappings( false, currentMappers );
                }
            }
        }

        internal virtual bool IsCustomMapper()
        {
            return true;
        }     

        #region Private Methods
        /// <summary>
        /// A TargetName that cannot be found yields null rather than falling back to the node, so
        /// SetTargetValue then does nothing. The node's own Name is never compared, because the
        /// search starts at its visual children.
        /// </summary>
        private FrameworkElement FindTargetElement( TreemapNode node )
        {
            FrameworkElement targetElement = node;
            // find a child, giving the node first priority
            if ( !string.IsNullOrEmpty( TargetName ) )
            {
                FrameworkElement ownedTarget = FindNameRecursively( node, TargetName );
                if( ownedTarget != null)
                {
                    targetElement = ownedTarget;
                }
               else
                {
                    targetElement =  null;
                }
            }
            return targetElement;
        }

        private PropertyInfo FindTargetProperty( FrameworkElement targetElement )
        {
            Type elementType = targetElement.GetType();
            PropertyInfo prop = elementType.GetProperty( TargetProperty );            
            return prop;            
        }

        /// <summary>
        /// The search is depth-first in child order, and the first match wins. It does not descend
        /// into a NodesPanel, so elements that belong to nested child nodes are never matched.
        /// </summary>
        private FrameworkElement FindNameRecursively( FrameworkElement obj, string name )
        {
            int count = System.Windows.Media.VisualTreeHelper.GetChildrenCount( obj );
            for ( int i = 0; i < count; i++ )
            {
                FrameworkElement child = System.Windows.Media.VisualTreeHelper.GetChild( obj, i ) as FrameworkElement;
                if ( child != null && !( child is NodesPanel ) )
                {
                    if ( child.Name == name )
                    {
                        return child;
                    }

                    // find the element in the node's visual tree
                    FrameworkElement tempChild = FindNameRecursively( child, name );
                    if ( tempChild != null )
                    {
                        return tempChild;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Property types are compared by short Name. A Double property accepts an int 5 but
        /// rejects the string "5". CornerRadius and Thickness properties also accept plain numbers.
        /// Properties of any other type accept every value without a check.
        /// </summary>
        private bool IsAssignable( PropertyInfo propInfo, object value )
        {
            if ( propInfo == null )
            {
                return false;
            }

            if ( value == null )
                return true;

            if ( (propInfo.PropertyType.Name == "CornerRadius" ) && 
                (!(value is CornerRadius) &&  !(value is double) && !(value is int) && !(value is float)))
                return false;
                    
            if ( (propInfo.PropertyType.Name == "Double") && 
                (!(value is double) && !(value is int) && !(value is float)))
                return false;


            if ( (propInfo.PropertyType.Name == "Thickness") && 
                (!(value is Thickness) && !(value is double) && !(value is int) && !(value is float)))
                return false;


            return true;
        }

        /// <summary>
        /// The list always starts with this mapper. Any other mapper in Treemap.ValueMappers with
        /// the same non-empty target property is added after it. An empty targetProperty gives only
        /// this mapper. Treemap must be non-null, and every caller checks for that first.
        /// </summary>
        private List<ValueMapper> GetOldMappers( string targetProperty )
        {
            List<ValueMapper> oldMappers = new List<ValueMapper>();
            // if the target property has changed, give the old targets a chance to restore themselves
            oldMappers.Add( this );
            if ( !string.IsNullOrEmpty( targetProperty ) )
            {
                foreach ( var m in Treemap.ValueMappers )
                {
                    if ( m != this && m.TargetProperty == targetProperty )
                    {
                        oldMappers.Add( m );
                    }
                }
            }
            return oldMappers;
        }
        #endregion //Private Methods

        #endregion //Methods


    }
}
