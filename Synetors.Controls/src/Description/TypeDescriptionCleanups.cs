namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Reflection;

    /// <summary>
    /// class TypeDescriptionCleanups
    /// </summary>
   internal class TypeDescriptionCleanups
   {
        /// <summary>
        /// The renderer reference is marked weak so that this cleanup table does not keep the
        /// renderer alive.
        /// </summary>
        [System.Runtime.CompilerServices.WeakAttribute()]
        private ComponentRenderer _renderer;
        /// <summary>
        /// Keys are type names with the prefixes removed, for example "Series" for a type named
        /// "UltraSeries"; Cleanup looks them up by that short name.
        /// </summary>
        Dictionary<string, Action<Panel, Object>> _cleanups = new Dictionary<string, Action<Panel, Object>>();
        /// <summary>
        /// Initializes a new instance of the TypeDescriptionCleanups class.
        /// </summary>
        /// <param name="renderer">@ComponentRenderer.</param>
        public TypeDescriptionCleanups(ComponentRenderer renderer)
        {
            this._renderer = renderer;
            // The method is found by reflection and invoked with no arguments, so a type that
            // lacks a public RemoveAxes is skipped quietly.
            this._cleanups["Series"] = (Panel c, Object s) =>
                {
                    //Series needs to remove itself from the axes
                    MethodInfo rmMI = s.GetType().GetMethod("RemoveAxes");
                    if(rmMI != null)
                    {
                        rmMI.Invoke(s, null);
                    }
                };

            this._cleanups["Axis"] = (Panel c, Object a) =>
                {
                    //Axis needs to remove the crossing reference
                    string name = GetTypeName(a);
                    if(name != null)
                    {
                        TypeDescriptionMetadata crossRef = this._renderer.Context.GetMetadata(name, "CrossingAxisRef");
                        // A negative id means the container holds no component id for this axis,
                        // and the crossing reference is then left as it is.
                        long compId = this._renderer.GetComponentId(c, a, this._renderer.GetContainerState(c));
                        if(crossRef != null && compId >= 0)
                        {
                            DescriptionTreeNode node = this._renderer.GetOldNode(c, compId);
                            if(node != null && node.Has("CrossingAxisRef"))
                            {
                                object o = node.Get("CrossingAxisRef").Value;
                                string propertyName = crossRef.GetPlatformName(this._renderer.Platform);

                                // The value from the old node is passed as the previous value and
                                // null as the new one, which clears the CrossingAxis link on the
                                // axis being removed.
                                this._renderer.SetPropertyOnTarget(c, this._renderer.GetContainerState(c), "CrossingAxis", crossRef, null, o, a);
                            }
                        }
                    }
                };
            this._cleanups["DomainChart"] = (Panel c, Object s) =>
                {
                    //Domain charts refers to the domain data that shouldn't be output
                    MethodInfo detMI = s.GetType().GetMethod("OnDetach");
                    if(detMI != null)
                    {
                        detMI.Invoke(s, null);
                    }
                };
            // HideToolTip runs before Destroy so that the tooltip is released while the chart is
            // still whole.
            this._cleanups["DataChart"] = (Panel c, Object s) =>
                {
                    //Clean this up or other types with a ToolTip will have a circular reference
                    MethodInfo remMI = s.GetType().GetMethod("HideToolTip");
                    if(remMI != null)
                    {
                        remMI.Invoke(s, null);
                    }
                    MethodInfo destroyMI = s.GetType().GetMethod("Destroy");
                    if(destroyMI != null)
                    {
                        destroyMI.Invoke(s, null);
                    }
                };
            this._cleanups["GeographicMap"] = (Panel c, Object s) =>
                {
                    //Clean this up or other types with a ToolTip will have a circular reference
                    MethodInfo remMI = s.GetType().GetMethod("HideToolTip");
                    if(remMI != null)
                    {
                        remMI.Invoke(s, null);
                    }
                };
        }
        /// <summary>
        /// Does cleanup 
        /// </summary>
        /// <param name="container">The container @System.Windows.Controls.Panel.</param>
        /// <param name="platform">The platform @JSONInclude.</param>
        /// <param name="obj">The object  @JSONExclude.</param>
        public void Cleanup(Panel container, TypeDescriptionPlatform platform, Object obj)
        {
            // A null object has nothing to clean up; returning here also keeps GetType from being
            // called on null.
            if(obj == null)
            {
                return;
            }
            //Walk up chain to find base type
            string name = "";
			// Each level of the base-type chain is checked, so one object can run several
			// cleanups; a series type deriving from Series runs the Series entry.
			var type = obj.GetType();
            while(type != null)
            {
                //Get just the name
                name = type.Name;
                //Get rid of "Ultra"
                name = name.Replace("Ultra", "").Replace("Xam", "").Replace("Igg", "").Replace("Igs", "");
                if(this._cleanups.ContainsKey(name))
                {
                    this._cleanups[name](container, obj);
                }
                type = type.BaseType;
                // The walk stops before Object or a type named Base is checked, so no cleanup can
                // be keyed on those names.
                if(type != null && (type.Name == "Object" || type.Name == "Base"))
                {
                    break;
                }
            }
        }
        private string GetTypeName(Object obj)
        {
            // Only three prefixes are stripped here, while Cleanup also strips "Igs", so these
            // names can differ for the same type.
            return obj.GetType().Name.Replace("Ultra", "").Replace("Xam", "").Replace("Igg", "");
        }
    }
}
