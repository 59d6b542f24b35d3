/*
 * Describes the grid component. It covers grouping settings, template and data references, and
 * four event reference names, all kept in fields and reported through MarkDirty. The metadata
 * class chains onto WebGridBaseDirectiveDescriptionMetadata in both FillMetadata and Register, so
 * the base directive is filled and registered before the grid. On a context's first sighting,
 * EnsureMetadata also registers nine toolbar types and seven dependent description types, among
 * them the grouping expression, expansion state, grouping strategy and event argument types.
 * FillMetadata writes the base entries, then the grid entries, then RegisterOtherMetadata's
 * extras, and later writes win.
 */
namespace Synetors.Controls.Description
{
    using global::System.Runtime.CompilerServices;

    [global::System.Runtime.CompilerServices.DontHideAttribute]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class WebGridDescription : Synetors.Controls.Description.WebGridBaseDirectiveDescription
    {
        /// <summary>
        /// Plain fields default to false, zero or null until they are set, so TotalItemCount starts
        /// at 0.
        /// </summary>
        private bool _groupsExpanded;
        private string _dropAreaTemplateRef;
        private string _detailTemplateRef;
        private string _id;
        /// <summary>
        /// The strings with a Ref suffix hold reference names, not the data or templates
        /// themselves, and the metadata marks them as DataRef or TemplateRef.
        /// </summary>
        private string _dataRef;
        private double _totalItemCount;
        /// <summary>
        /// Grouping expressions and expansion states are whole arrays. The setters mark them dirty
        /// only when a new array is assigned, not when an element inside the array changes.
        /// </summary>
        private global::Synetors.Controls.Description.WebGroupingExpressionDescription[] _groupingExpressions;
        private global::Synetors.Controls.Description.WebGroupByExpandStateDescription[] _groupingExpansionState;
        private bool _hideGroupedColumns;
        private global::Synetors.Controls.Description.WebGridGroupingStrategyDescription _groupStrategy;
        private string _dropAreaMessage;
        private string _groupByRowSelectorTemplateRef;
        private string _groupRowTemplateRef;
        private bool _showGroupArea;
        private string _dataPreLoad;
        private string _groupingExpressionsChange;
        private string _groupingExpansionStateChange;
        private string _groupingDone;
        /// <summary>
        /// Overrides the base directive's Type with WebGrid, the key that Register uses.
        /// </summary>
        public override string Type {
            get
            {
                return "WebGrid"; 
            }
        }
        [ClientName("groupsExpanded")]
        public bool GroupsExpanded
        {
            get 
            {
                return this._groupsExpanded;
            }
            set 
            {
                this._groupsExpanded = value;
                // Each setter stores the value and then passes the property's own name to
                // MarkDirty; for GroupsExpanded that name is also the metadata key.
                this.MarkDirty("GroupsExpanded");
            }
        }
        [ClientName("dropAreaTemplateRef")]
        public string DropAreaTemplateRef
        {
            get 
            {
                return this._dropAreaTemplateRef;
            }
            set 
            {
                this._dropAreaTemplateRef = value;
                this.MarkDirty("DropAreaTemplateRef");
            }
        }
        [ClientName("detailTemplateRef")]
        public string DetailTemplateRef
        {
            get 
            {
                return this._detailTemplateRef;
            }
            set 
            {
                this._detailTemplateRef = value;
                this.MarkDirty("DetailTemplateRef");
            }
        }
        /// <summary>
        /// Id is described as a plain String, unlike the reference-style strings around it.
        /// </summary>
        [ClientName("id")]
        public string Id
        {
            get 
            {
                return this._id;
            }
            set 
            {
                this._id = value;
                this.MarkDirty("Id");
            }
        }
        [ClientName("dataRef")]
        public string DataRef
        {
            get 
            {
                return this._dataRef;
            }
            set 
            {
                this._dataRef = value;
                this.MarkDirty("DataRef");
            }
        }
        /// <summary>
        /// Held as a double, matching the Number:double metadata entry, so the count is not limited
        /// to whole numbers.
        /// </summary>
        [ClientName("totalItemCount")]
        public double TotalItemCount
        {
            get 
            {
                return this._totalItemCount;
            }
            set 
            {
                this._totalItemCount = value;
                this.MarkDirty("TotalItemCount");
            }
        }
        /// <summary>
        /// The metadata marks this property as one that must be set in code on some platforms.
        /// </summary>
        [ClientName("groupingExpressions")]
        public global::Synetors.Controls.Description.WebGroupingExpressionDescription[] GroupingExpressions
        {
            get 
            {
                return this._groupingExpressions;
            }
            set 
            {
                this._groupingExpressions = value;
                this.MarkDirty("GroupingExpressions");
            }
        }
        [ClientName("groupingExpansionState")]
        public global::Synetors.Controls.Description.WebGroupByExpandStateDescription[] GroupingExpansionState
        {
            get 
            {
                return this._groupingExpansionState;
            }
            set 
            {
                this._groupingExpansionState = value;
                // As with GroupingExpressions, the setter sees a change only when the expansion
                // state array is replaced.
                this.MarkDirty("GroupingExpansionState");
            }
        }
        [ClientName("hideGroupedColumns")]
        public bool HideGroupedColumns
        {
            get 
            {
                return this._hideGroupedColumns;
            }
            set 
            {
                this._hideGroupedColumns = value;
                this.MarkDirty("HideGroupedColumns");
            }
        }
        [ClientName("groupStrategy")]
        public global::Synetors.Controls.Description.WebGridGroupingStrategyDescription GroupStrategy
        {
            get 
            {
                return this._groupStrategy;
            }
            set 
            {
                this._groupStrategy = value;
                this.MarkDirty("GroupStrategy");
            }
        }
        [ClientName("dropAreaMessage")]
        public string DropAreaMessage
        {
            get 
            {
                return this._dropAreaMessage;
            }
            set 
            {
                this._dropAreaMessage = value;
                this.MarkDirty("DropAreaMessage");
            }
        }
        [ClientName("groupByRowSelectorTemplateRef")]
        public string GroupByRowSelectorTemplateRef
        {
            get 
            {
                return this._groupByRowSelectorTemplateRef;
            }
            set 
            {
                this._groupByRowSelectorTemplateRef = value;
                this.MarkDirty("GroupByRowSelectorTemplateRef");
            }
        }
        [ClientName("groupRowTemplateRef")]
        public string GroupRowTemplateRef
        {
            get 
            {
                return this._groupRowTemplateRef;
            }
            set 
            {
                this._groupRowTemplateRef = value;
                this.MarkDirty("GroupRowTemplateRef");
            }
        }
        [ClientName("showGroupArea")]
        public bool ShowGroupArea
        {
            get 
            {
                return this._showGroupArea;
            }
            set 
            {
                this._showGroupArea = value;
                this.MarkDirty("ShowGroupArea");
            }
        }
        /// <summary>
        /// Each of the four NativeProperty members has a client name ending in Ref and is described
        /// as an EventRef entry naming an event, such as dataPreLoad.
        /// </summary>
        [NativeProperty]
        [ClientName("dataPreLoadRef")]
        public string DataPreLoadRef
        {
            get 
            {
                // The backing field is named without the Ref suffix, but the dirty name and the
                // metadata key both use DataPreLoadRef.
                return this._dataPreLoad;
            }
            set 
            {
                this._dataPreLoad = value;
                this.MarkDirty("DataPreLoadRef");
            }
        }
        [NativeProperty]
        [ClientName("groupingExpressionsChangeRef")]
        public string GroupingExpressionsChangeRef
        {
            get 
            {
                return this._groupingExpressionsChange;
            }
            set 
            {
                this._groupingExpressionsChange = value;
                this.MarkDirty("GroupingExpressionsChangeRef");
            }
        }
        [NativeProperty]
        [ClientName("groupingExpansionStateChangeRef")]
        public string GroupingExpansionStateChangeRef
        {
            get 
            {
                return this._groupingExpansionStateChange;
            }
            set 
            {
                this._groupingExpansionStateChange = value;
                this.MarkDirty("GroupingExpansionStateChangeRef");
            }
        }
        [NativeProperty]
        [ClientName("groupingDoneRef")]
        public string GroupingDoneRef
        {
            get 
            {
                return this._groupingDone;
            }
            set 
            {
                this._groupingDone = value;
                this.MarkDirty("GroupingDoneRef");
            }
        }
    }


    
        public class WebGridDescriptionMetadata
        {
            /// <summary>
            /// This dictionary is filled once and shared by all contexts, because Register hands
            /// the same instance to each one.
            /// </summary>
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
            /// <summary>
            /// Called last in FillMetadata, so its values override earlier ones. Three of its keys
            /// repeat values already set, and __deferAttachWC is added only here.
            /// </summary>
            private static void RegisterOtherMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
            {
                metadata["__deferAttachWC"] = "Boolean";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
                
            }
            
            /// <summary>
            /// Registers the toolbar description types so that they are in the context whenever the
            /// grid is; this runs once per context, from the first-sighting path of EnsureMetadata.
            /// </summary>
            private static void RegisterOtherTypes(TypeDescriptionContext context) 
            {
                Synetors.Controls.Description.WebGridToolbarDescriptionMetadata.Register(context);
                Synetors.Controls.Description.WebGridToolbarActionsDescriptionMetadata.Register(context);
                Synetors.Controls.Description.WebGridToolbarTitleDescriptionMetadata.Register(context);
                Synetors.Controls.Description.WebGridToolbarExporterDescriptionMetadata.Register(context);
                Synetors.Controls.Description.WebGridToolbarHidingDescriptionMetadata.Register(context);
                Synetors.Controls.Description.WebGridToolbarPinningDescriptionMetadata.Register(context);
                Synetors.Controls.Description.WebGridToolbarAdvancedFilteringDescriptionMetadata.Register(context);
                Synetors.Controls.Description.WebGridToolbarBaseActionDescriptionMetadata.Register(context);
                Synetors.Controls.Description.WebGridToolbarContentDescriptionMetadata.Register(context);
            }
    
            private static void EnsureMetadata(TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    // Runs once per process, and later contexts reuse this same dictionary, which
                    // already holds the base entries and the extra entries.
                    FillMetadata(_metadata);
                }
    
                // A repeat sighting skips both RegisterOtherTypes and the type dependencies.
                if (context.HasMetadata(_metadata)) 
                {
                    return;
                }
    
                // The mark comes before all sixteen nested Register calls below.
                context.MarkSeen(_metadata);
                RegisterOtherTypes(context);
                //Type Dependencies
                    WebGroupingExpressionDescriptionMetadata.Register(context);
                    WebGroupByExpandStateDescriptionMetadata.Register(context);
                    WebGridGroupingStrategyDescriptionMetadata.Register(context);
                    // The remaining four calls register event argument description types, from
                    // WebForOfStateEventArgs through WebGroupingDoneEventArgs.
                    WebForOfStateEventArgsDescriptionMetadata.Register(context);
                    WebGroupingExpressionEventArgsDescriptionMetadata.Register(context);
                    WebGroupByExpandStateEventArgsDescriptionMetadata.Register(context);
                    WebGroupingDoneEventArgsDescriptionMetadata.Register(context);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                //Base Type Type Name
                Synetors.Controls.Description.WebGridBaseDirectiveDescriptionMetadata.FillMetadata(metadata);
    
                metadata["__qualifiedNameTS"] = "String:Grid";
                // __tagNameWC is set here for the grid, as it is for the actions directive, but
                // the event argument types have no such entry.
                metadata["__tagNameWC"] = "String:igc-grid"; 
                metadata["__packageNameWC"] = "String:grids";
                metadata["__skipModuleRegisterWebComponents"] = "Boolean"; 
                metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined"; 
                metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids"; 
                // Any __skipSuffix copied in from the base directive entries is dropped, so the
                // grid, unlike the for-of types, is described without that flag.
                if (metadata.ContainsKey("__skipSuffix")) 
                {
                    metadata.Remove("__skipSuffix");
                }
    
                metadata["GroupsExpanded"] = "Boolean";
                // TemplateRef values list a w: name and a p: name in parentheses before the type;
                // here both are DropAreaTemplate.
                metadata["DropAreaTemplateRef"] = "(w:DropAreaTemplate,p:DropAreaTemplate)TemplateRef::object";
                metadata["DetailTemplateRef"] = "(w:DetailTemplate,p:DetailTemplate)TemplateRef::object";
                metadata["Id"] = "String";
                // The DataRef entry follows the same bracketed form, with both names set to Data.
                metadata["DataRef"] = "(w:Data,p:Data)DataRef::object";
                metadata["TotalItemCount"] = "Number:double";
                // Array entries give the element description type followed by a second name,
                // GroupingExpression, which is the class name without Web and Description.
                metadata["GroupingExpressions"] = "Array:WebGroupingExpressionDescription:GroupingExpression";
                    // A key with an @ suffix attaches a note to a property; this note lists
                    // WebComponents, Blazor and React, separated by semicolons.
                    metadata["GroupingExpressions@mustSetInCode"] = "WebComponents;Blazor;React";
                // No @mustSetInCode note is written for the expansion state array, only for
                // GroupingExpressions.
                metadata["GroupingExpansionState"] = "Array:WebGroupByExpandStateDescription:GroupByExpandState";
                metadata["HideGroupedColumns"] = "Boolean";
                // The grouping strategy is a single exported type, which EnsureMetadata registers
                // as a dependency.
                metadata["GroupStrategy"] = "ExportedType:WebGridGroupingStrategy";
                metadata["DropAreaMessage"] = "String";
                metadata["GroupByRowSelectorTemplateRef"] = "(w:GroupByRowSelectorTemplate,p:GroupByRowSelectorTemplate)TemplateRef::object";
                metadata["GroupRowTemplateRef"] = "(w:GroupRowTemplate,p:GroupRowTemplate)TemplateRef::object";
                metadata["ShowGroupArea"] = "Boolean";
                    // Each EventRef entry names the client event and its kind, and its key is the
                    // NativeProperty name with the Ref suffix.
                    metadata["DataPreLoadRef"] = "EventRef::dataPreLoad:customEvent";
                    metadata["GroupingExpressionsChangeRef"] = "EventRef::groupingExpressionsChange:customEvent";
                    metadata["GroupingExpansionStateChangeRef"] = "EventRef::groupingExpansionStateChange:customEvent";
                    metadata["GroupingDoneRef"] = "EventRef::groupingDone:customEvent";
                
                // Runs after all the grid keys so that these extra values have the final say.
                RegisterOtherMetadata(metadata);
                    
            }

            public static void Register(TypeDescriptionContext context)
            {
                // Base first: the context receives WebGridBaseDirective before WebGrid.
                Synetors.Controls.Description.WebGridBaseDirectiveDescriptionMetadata.Register(context);
                EnsureMetadata(context);
           
                // These two calls run every time, even when EnsureMetadata returned early.
                context.RegisterDescriptionConstructor("WebGrid", ()=> new Synetors.Controls.Description.WebGridDescription());
                context.Register("WebGrid", _metadata);
            }
        }
}
