/*
 * Connects a domain chart to its toolbar in both directions. GetDesiredToolbarActions builds the
 * action list, appending a label/value field menu for data-bound charts when a property editor is
 * supported, and then seeds each action's checked state from the chart. OnToolCommandExecuting
 * routes executed commands to handlers that change the chart. OnTargetPropertyChanged sends chart
 * property changes back through CommandChanged, except while CommandInProgress is set during a
 * command. The deduplicated field lists stored by GetDesiredToolbarActions are read again when an
 * axis field is unchecked. Gridline toggles save axis strokes in _trackedAxis for later restore,
 * and CopyAsImage finishes asynchronously in OnImageCaptured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using Synetors.Controls.Toolbar;
using Synetors.Controls.Charts.DataAdapters.Implementation;
using Synetors.Controls.Charts.DataAdapters;
using Synetors;

namespace Synetors.Controls.Charts
{
	using System.Windows;
	using System.Windows.Media;
	using System.Collections.Generic;
	using Synetors.Collections;
	using Synetors.Controls;
	using Synetors.Controls.Charts;
	using Synetors.Controls.Toolbar;
	using System.Windows.Controls;
	using Synetors.Utilities;
	using System.Windows.Data;

    /// <summary>
    /// A toolbar provider to register the capability of custom toolbar provider on DomainChart
    /// Consumes the toolbar commands on DomainChart
    /// </summary>
    [TSImportModule(@"igniteui-core/type", "TypeRegistrar")]

	class DomainChartToolbarProvider : IDomainChartToolbarProvider
	{
		#region Member Variables    

		/// <summary>
		/// The CopyAsImage command waiting for the asynchronous capture. OnImageCaptured writes the
		/// image data into its first argument and sends it back as completed.
		/// </summary>
		private ToolCommand _pendingCaptureCommand;
		/// <summary>
		/// Chart on which the pending capture was started. OnImageCaptured reports completion of
		/// _pendingCaptureCommand to this chart.
		/// </summary>
		private IDomainChartLike _captureTarget;
		
		/// <summary>
		/// Distinct label-field names and labels, rebuilt on each GetDesiredToolbarActions pass.
		/// OnAxisFieldCommand reads them to list every known field when one is unchecked while
		/// nothing is explicitly included.
		/// </summary>
		private DataSeriesAdapterPropertyInfo _labelProperties = new DataSeriesAdapterPropertyInfo();
		/// <summary>
		/// Distinct value-field names and labels, filled in the same way as _labelProperties and
		/// read by OnAxisFieldCommand for the same purpose.
		/// </summary>
		private DataSeriesAdapterPropertyInfo _valueProperties = new DataSeriesAdapterPropertyInfo();

		#endregion 
        #region Properties		
        /// <summary>
        /// The axis stroke settings saved before the gridlines were toggled
        /// </summary>
	    private FastIterationDictionary<string, AxisStrokeSettings> _trackedAxis = new FastIterationDictionary<string,AxisStrokeSettings>();

        /// <summary>
        /// True only while OnToolCommandExecuting runs a handler. OnTargetPropertyChanged returns
        /// early while it is set, so property changes made by a handler are not echoed back to the
        /// toolbar as CommandChanged notifications.
        /// </summary>
        protected bool CommandInProgress { get; set; }
		
		#endregion

		#region Constructor
        #endregion 
        #region IDomainChartToolbarProvider members
        public object Container { get; set; }

        /// <summary>
        /// Event fired whenever an IgDomainChartToolbar raises the CommandChanged event.
        /// </summary>
        public Action<ToolCommandStateChanged> CommandChanged { get; set; }

        /// <summary>
        /// Returns either infos itself or a copy with the axis field menu appended. In both cases
        /// every action, including nested ones, passes through ConfigureActionState before
        /// returning. Also publishes the checkbox items into each accessor's context and replaces
        /// both field-info members.
        /// </summary>
        public virtual ToolActionInfo[] GetDesiredToolbarActions([MutableParameter] IDomainChartLike target, ToolActionInfo[] infos, HashSet<IToolbarContextAccessor> accessors)
        {
			ToolActionInfo[] replaceActions;
			// The field menu is added only when the chart is data-bound and the platform supports
			// the property editor component; otherwise the caller's actions pass through
			// unchanged.
			if(target.ItemsSource != null &&
				NativeUIComponent.SupportsComponent( NativeUIComponentBuiltInType.PropertyEditor ) )
			{
				ToolActionGroupHeaderInfo labelFieldsHeader = new ToolActionGroupHeaderInfo();
				labelFieldsHeader.Name = "AxisFieldLabelHeader";
				labelFieldsHeader.Title = "Label Fields";

				ToolActionCheckboxListInfo labelFields = new ToolActionCheckboxListInfo();
				labelFields.Name = "AxisFieldLabel";

				ToolActionGroupHeaderInfo valueFieldsHeader = new ToolActionGroupHeaderInfo();
				valueFieldsHeader.Name = "AxisFieldValueHeader";
				valueFieldsHeader.Title = "Value Fields";

				ToolActionCheckboxListInfo valueFields = new ToolActionCheckboxListInfo();
				valueFields.Name = "AxisFieldValue";

				// A null include set means no restriction, so every checkbox below starts
				// selected. A non-null set starts only its members selected.
				HashSet<string> includedProperties = ( target.IncludedProperties != null )
					? new HashSet<string>( target.IncludedProperties )
					: null;
				int count = 0;
				//--------------------------------------------------------------
				if ( includedProperties != null && 
					target.ExcludedProperties != null && 
					target.ExcludedProperties.Length > 0 )
				{
					// Exclusions are subtracted only from an existing include set; with no include
					// set they do not affect the initial selection. Example: included {A, B},
					// excluded {B} leaves only A checked.
					foreach ( string excludedProperty in new HashSet<string>(target.ExcludedProperties) )
					{
						if ( includedProperties.Contains( excludedProperty ) )
						{
							includedProperties.Remove( excludedProperty );
						}
					}
				}
				//--------------------------------------------------------------
				target.CurrentDataAdapter.LoadProperties(_labelProperties, _valueProperties);

				// get rid of duplicates
				Dictionary<string, string> lookup = new Dictionary<string, string>();
				// Collapses repeated names, keeping the label of the first occurrence. Example:
				// Names [Price, Price, Date] with Labels [P1, P2, D] gives Price→P1 and Date→D.
				for (int i = 0; i < _labelProperties.Names.Length; i++)
				{
					string key = _labelProperties.Names[i]; 
					if (!lookup.ContainsKey(key))
					{
						lookup.Add(_labelProperties.Names[i], _labelProperties.Labels[i]);
					}
				}
				
				// Replaces the adapter-filled instance with one sized to the distinct count. The
				// next call then hands this new instance to LoadProperties.
				_labelProperties = new DataSeriesAdapterPropertyInfo()
				{
					Names = new string[lookup.Count],
					Labels = new string[lookup.Count],
					PropertyTypes = new DataSeriesPropertyType[lookup.Count]
				};
				// The counter is reset because it is reused as the write index into the freshly
				// sized arrays.
				count = 0;
				foreach (KeyValuePair<string,string> r in lookup)
				{
					_labelProperties.Names[count] = r.Key;
					_labelProperties.Labels[count] = r.Value;
					count++;
				}

				// One checkbox item per distinct label name, built in the same order as
				// _labelProperties.Names.
				DomainChartCheckboxListItem[] labelCheckboxItems = new DomainChartCheckboxListItem[lookup.Count];

				// An item is selected when there is no include set or its name is in the trimmed
				// include set.
				for ( int i = 0; i < _labelProperties.Names.Length; i++ )
				{
					// set initial selected if it hasIncludedProperties is false or only
					// contains
					labelCheckboxItems[i] = new DomainChartCheckboxListItem()
					{
						key = _labelProperties.Names[i],
						label = _labelProperties.Labels[i],
						isSelected = ( includedProperties == null || includedProperties.Contains( _labelProperties.Names[i] ) )
					};
				}

				// make available in Context
				foreach ( IToolbarContextAccessor accessor in accessors )
				{
					// Every accessor receives the same array under "AxisFieldLabels". The label
					// checkbox list reads it through the context binding set up below.
					accessor.SetContextValue( "AxisFieldLabels", 
												ToolContextValueType.List, 
												labelCheckboxItems );
				}

				// bind to the context source
				labelFields.DataMemberPath = "label";
				labelFields.SelectedMemberPath = "isSelected";
				// Items are identified by their key field, which holds the property name rather
				// than the display label.
				labelFields.PrimaryKey = new string[] { "key" };
				labelFields.ContextBindings = new ToolContextBindingInfo[] 
				{
					new ToolContextBindingInfo()
					{ 
						// One-way binding: the context value feeds the list's ItemsSource, and the
						// list does not write back into the context.
						BindingMode = ToolContextBindingMode.OneWay,
						ContextKey = "AxisFieldLabels",
						PropertyName = "ItemsSource"
					}
				};
				// get rid of duplicates
				lookup = new Dictionary<string, string>();
				// Value names are deduplicated independently of label names, so a name present in
				// both lists appears in both menus.
				for (int i = 0; i < _valueProperties.Names.Length; i++)
				{
					string key = _valueProperties.Names[i]; 
					if (!lookup.ContainsKey(key))
					{
						lookup.Add(_valueProperties.Names[i], _valueProperties.Labels[i]);
					}
				}
				
				_valueProperties = new DataSeriesAdapterPropertyInfo()
				{
					Names = new string[lookup.Count],
					Labels = new string[lookup.Count],
					PropertyTypes = new DataSeriesPropertyType[lookup.Count]
				};

				count = 0;
				foreach (KeyValuePair<string,string> pair in lookup)
				{
					_valueProperties.Names[count] = pair.Key;
					_valueProperties.Labels[count] = pair.Value;
					count++;
				}
				
				DomainChartCheckboxListItem[] valueCheckboxItems = new DomainChartCheckboxListItem[lookup.Count];

				for ( int i = 0; i < _valueProperties.Names.Length; i++ )
				{
					// set initial selected if it hasIncludedProperties is false or only
					// contains
					valueCheckboxItems[i] = new DomainChartCheckboxListItem()
					{
						key = _valueProperties.Names[i],
						label = _valueProperties.Labels[i],
						isSelected = ( includedProperties == null || includedProperties.Contains( _valueProperties.Names[i] ) )
					};
				}

				// make available in Context
				foreach ( IToolbarContextAccessor accessor in accessors )
				{
					accessor.SetContextValue( "AxisFieldValues", 
												ToolContextValueType.List, 
												valueCheckboxItems );
				}

				// bind to the context source
				valueFields.DataMemberPath = "label";
				valueFields.SelectedMemberPath = "isSelected";
				valueFields.PrimaryKey = new string[] { "key" };
				valueFields.ContextBindings = new ToolContextBindingInfo[] 
				{ 
					new ToolContextBindingInfo()
					{ 
						BindingMode = ToolContextBindingMode.OneWay,
						ContextKey = "AxisFieldValues", 
						PropertyName = "ItemsSource"
					}
				};

				// The icon menu holds the two headers and two checkbox lists in display order:
				// label header, label list, value header, value list.
				ToolActionIconMenuInfo axisFieldMenu = new ToolActionIconMenuInfo();
				axisFieldMenu.Name = "AxisFieldMenu";
				axisFieldMenu.IconName = "analyze-valuelabels-showlast";
				axisFieldMenu.IconCollectionName = "ChartToolbarIcons";
				axisFieldMenu.IconWidth = 24.0;
				axisFieldMenu.IconHeight = 25.0;
				axisFieldMenu.Actions = new ToolActionInfo[] 
				{ 
					labelFieldsHeader, labelFields,
					valueFieldsHeader, valueFields
				};

				// Copies into a new array one slot larger, so the caller's array is not modified
				// and the field menu is placed last.
				replaceActions = new ToolActionInfo[infos.Length + 1];

				for ( int i = 0; i < infos.Length; i++ )
				{
					replaceActions[i] = infos[i];
				}


				replaceActions[infos.Length] = axisFieldMenu;
			}
			else
			{
				// Without the field menu, the caller's own array is returned, and its actions are
				// still configured in place below.
				replaceActions = infos;
			}

			for ( int i = 0; i < replaceActions.Length; i++ )
			{
				this.ConfigureActionState( target, replaceActions[i] );
			}

			return replaceActions;
        }

        /// <summary>
        /// Configures depth-first, so child actions are set before their parent. Known names get
        /// IsChecked from the chart, and those names are cast to checkbox infos. The override hook
        /// runs for every action, matched or not.
        /// </summary>
        private void ConfigureActionState([MutableParameter] IDomainChartLike target, ToolActionInfo info)
        {
            if (info.Actions != null && info.Actions.Length > 0 )
            {
                for ( int i = 0; i < info.Actions.Length; i++ )
                {
                    this.ConfigureActionState( target, info.Actions[i] );
                }
            }

            string actionName = info.Name;
            switch ( actionName )
            {
                case "ShowCrosshairs":
                    {
                        ((ToolActionCheckboxInfo)info).IsChecked = (target.CrosshairsDisplayMode != CrosshairsDisplayMode.None);                            
                        break;
                    }
                case "ShowGridlines":
                    {
						ToolActionCheckboxInfo gridlines = ((ToolActionCheckboxInfo)info);
						// Gridline state is derived only for XYChart targets; for other charts
						// IsChecked is left as it was.
						if ( target is XYChart == false )
							break;
						XYChart chart = ((XYChart)target);

                        // Checked only when both axes have a visible major stroke: non-null, not
                        // fully transparent, and thickness above zero. Example: X visible but Y
                        // thickness 0 gives unchecked, and a NaN thickness also fails because NaN
                        // > 0.0 is false.
                        gridlines.IsChecked = 
							chart.XAxisMajorStroke != null
							&& BrushUtil.IsFullyTransparent( chart.XAxisMajorStroke ) == false			
							&& chart.XAxisMajorStrokeThickness > 0.0
							&& chart.YAxisMajorStroke != null
							&& BrushUtil.IsFullyTransparent( chart.YAxisMajorStroke ) == false
							&& chart.YAxisMajorStrokeThickness > 0.0;
                        break;
                    }
                case "ShowValueLabels":
                    {
                        ((ToolActionCheckboxInfo)info).IsChecked = target.AutoCalloutsVisible;
                        break;
                    }
                case "ShowLastValueLabel":
                    {
                        ((ToolActionCheckboxInfo)info).IsChecked = target.FinalValueAnnotationsVisible;
                        break;
                    }
				case "MinValue":
					{
						// The value-line cases only ever set IsChecked to true when a matching
						// mode is found. With no match, or with no ValueLines collection, the
						// incoming state is kept.
						if (target.ValueLines == null)
                        {
                            break;
                        }

						ToolActionCheckboxInfo checkBox = ((ToolActionCheckboxInfo)info);
						for( int i = 0; i < target.ValueLines.Count; i++ )
						{
							// The inner break stops at the first GlobalMinimum entry. Duplicates
							// do not change the result.
							if ( target.ValueLines[i] == ValueLayerValueMode.GlobalMinimum )
							{
								checkBox.IsChecked = true;
								break;
							}
						}
                        break;
                    }
				case "MaxValue":
					{
						if (target.ValueLines == null)
                        {
                            break;
                        }

						ToolActionCheckboxInfo checkBox = ((ToolActionCheckboxInfo)info);
						for( int i = 0; i < target.ValueLines.Count; i++ )
						{
							if ( target.ValueLines[i] == ValueLayerValueMode.GlobalMaximum )
							{
								checkBox.IsChecked = true;
								break;
							}
						}
                        break;
				    }
				case "Average":
					{
						if (target.ValueLines == null)
                        {
                            break;
                        }

						ToolActionCheckboxInfo checkBox = ((ToolActionCheckboxInfo)info);
						for( int i = 0; i < target.ValueLines.Count; i++ )
						{
							if ( target.ValueLines[i] == ValueLayerValueMode.GlobalAverage )
							{
								checkBox.IsChecked = true;
								break;
							}
						}
				        break;
				    }
				case "SeriesAvg":
					{
						if (target.ValueLines == null)
                        {
                            break;
                        }

						ToolActionCheckboxInfo checkBox = ((ToolActionCheckboxInfo)info);
						for( int i = 0; i < target.ValueLines.Count; i++ )
						{
							// "SeriesAvg" corresponds to ValueLayerValueMode.Average, while
							// "Average" above corresponds to GlobalAverage.
							if ( target.ValueLines[i] == ValueLayerValueMode.Average )
							{
								checkBox.IsChecked = true;
								break;
							}
						}
				        break;
				    }
				// The field checkbox lists take their state from the context items built in
				// GetDesiredToolbarActions, so nothing is set here.
				case "AxisFieldLabel":
				case "AxisFieldValue":
					{
						break;
					}
                default:
                    {
                        break;
                    }
            }

			// Called after the built-in handling so a subclass can adjust or override the state
			// just set.
			this.ConfigureActionStateOverride( target, info );
        }

        /// <summary>
        /// Empty by default; receives every action visited by ConfigureActionState, including
        /// unmatched names.
        /// </summary>
        protected virtual void ConfigureActionStateOverride( IDomainChartLike target, ToolActionInfo info )
        {
        }

        /// <summary>
        /// Maps the command id to its handler. Unknown ids do nothing and return Normal. Only
        /// CopyAsImage returns CompletePending, because its result arrives later through
        /// OnImageCaptured.
        /// </summary>
        public virtual ToolCommandExecutionState OnToolCommandExecuting(IDomainChartLike target, ToolCommand command)
        {
            ToolCommandExecutionState executionState = ToolCommandExecutionState.Normal;

            // Set before any handler runs, so chart property changes raised during the handler are
            // ignored by OnTargetPropertyChanged.
            this.CommandInProgress = true;
            switch ( command.CommandId )
            {
                case "ZoomReset":
                    {
                        OnZoomResetCommand(target, command);
                        break;
                    }
                case "ZoomIn":
                    {
                        OnZoomInCommand(target, command);
                        break;
                    }
                case "ZoomOut":
                    {
                        OnZoomOutCommand(target, command);
                        break;
                    }
                case "ShowCrosshairs":
                    {
                        OnCrosshairsCommand(target, command);
                        break;
                    }
                case "ShowGridlines":
                    {
                        OnGridCommand(target, command);
                        break;
                    }
                case "MaxValue":
                    {
                        OnMaxValueCommand(target, command);
                        break;
                    }
                case "MinValue":
                    {
                        OnMinValueCommand(target, command);
                        break;
                    }
                case "Average":
                    {
                        OnAvgValueCommand(target, command);
                        break;
                    }
                case "Exponential":
                    {
                        OnExponentialCommand(target, command);
                        break;
                    }
                case "Linear":
                    {
                        OnLinearCommand(target, command);
                        break;
                    }
                case "Logarithmic":
                    {
                        OnLogarithmicCommand(target, command);
                        break;
                    }
                case "NoTrends":
                    {
                        OnNoTrendsCommand(target, command);
                        break;
                    }
                case "SeriesAvg":
                    {
                        OnSeriesAvgCommand(target, command);
                        break;
                    }
                case "ShowValueLabels":
                    {
                        OnShowValueLabels(target, command);
                        break;
                    }
                case "ShowLastValueLabel":
                    {
                        OnShowLastValueLabel(target, command);
                        break;
                    }
                case "CopyAsImage":
                    {
                        OnCopyAsImage(target, command);
                        // Tells the caller the command finishes later; OnImageCaptured then calls
                        // SendCommandCompleted on the stored target.
                        executionState = ToolCommandExecutionState.CompletePending;
                        break;
                    }

				case "AxisFieldLabel":
					{
						OnAxisFieldLabelCommand( target, command );
						break;
					}
				case "AxisFieldValue":
					{
						OnAxisFieldValueCommand( target, command );
						break;
					}
				case "CreateAnnotation":
					{
						this.OnCreateAnnotationCommand( target, command );
						break;
					}
				case "DeleteAnnotation":
					{
						this.OnDeleteAnnotationCommand( target, command );
						break;
					}
				case "ResetAnnotation":
					{
						this.OnResetAnnotationCommand( target, command );
						break;
					}
            }
            // Cleared after the handler returns, so later chart changes notify the toolbar again.
            this.CommandInProgress = false;
            return executionState;
        }

		private void OnResetAnnotationCommand( IDomainChartLike target, ToolCommand command )
		{
			if ( target != null )
			{
				target.ResetAnnotations();
			}
		}

		/// <summary>
		/// Only starts annotation creation on the chart; a null target is ignored. The delete and
		/// reset handlers below follow the same pattern.
		/// </summary>
		private void OnCreateAnnotationCommand( IDomainChartLike target, ToolCommand command )
		{
			if ( target != null )
			{
				target.StartCreatingAnnotation();
			}
		}

		private void OnDeleteAnnotationCommand( IDomainChartLike target, ToolCommand command )
		{
			if ( target != null )
			{
				target.StartDeletingAnnotation();
			}
		}

        /// <summary>
        /// Turns chart property changes into toolbar state updates. While a command is executing it
        /// returns before both the built-in cases and the override hook.
        /// </summary>
        public void OnTargetPropertyChanged(IDomainChartLike target, string propertyName, object oldValue, object newValue)
        {
            if ( this.CommandInProgress )
            {
                return;
            }


            switch ( propertyName )
            {                  
                case "CrosshairsDisplayMode":
                    {                        
                        // Any display mode other than None counts as crosshairs shown.
                        if ( target.CrosshairsDisplayMode == CrosshairsDisplayMode.None )
                        {
                            this.NotifyCommandChanged( "ShowCrosshairs", ToolCommandStateType.IsChecked, false );
                        }
                        else
                        {
                            this.NotifyCommandChanged( "ShowCrosshairs", ToolCommandStateType.IsChecked, true );
                        }
                        break;
                    }
                case "AutoCalloutsVisible":
                    {
                        this.NotifyCommandChanged("ShowValueLabels", ToolCommandStateType.IsChecked, target.AutoCalloutsVisible);
                        break;
                    }
                case "FinalValueAnnotationsVisible":
                    {
                        this.NotifyCommandChanged("ShowLastValueLabel", ToolCommandStateType.IsChecked, target.FinalValueAnnotationsVisible);
                        break;
                    }
                default:
                    break;
            }

            // Runs for every property name, including ones not matched above, giving subclasses a
            // place to sync further commands.
            OnTargetPropertyChangedOverride(target, propertyName, oldValue, newValue);
        }
        protected virtual void OnTargetPropertyChangedOverride(IDomainChartLike target, string propertyName, object oldValue, object newValue)
        { }
        #endregion
        /// <summary>
        /// Wraps the state change in a ToolCommandStateChanged and passes it to CommandChanged.
        /// Does nothing when no handler is assigned.
        /// </summary>
        protected void NotifyCommandChanged(string commandId, ToolCommandStateType stateType, object state)
        {
            if ( this.CommandChanged != null )
            {
                this.CommandChanged( new ToolCommandStateChanged() 
                { 
                    CommandId = commandId, 
                    StateType = stateType, 
                    State = state 
                } );
            }
        }
        /// <summary>
        /// Returns the IsChecked argument only when the command id matches desiredCommand. A
        /// different id or a missing IsChecked argument yields false, which handlers treat as "turn
        /// off". The value is unboxed directly, so it must be a boxed bool.
        /// </summary>
        protected bool IsCommandEnabled(ToolCommand command, string desiredCommand)
        {
            if (command.CommandId == desiredCommand)
            {
                foreach (ToolCommandArgument arg in command.ArgumentsList)
                {
                    if (arg.ArgumentName == "IsChecked")
                    {
                        return (bool)arg.Value;
                    }
                }
            }
            return false;
        }
        #region command methods

        /// <summary>
        /// Turning crosshairs on selects Auto mode and enables the crosshair annotation. Turning
        /// them off only sets the mode to None and leaves the annotation flag as it is.
        /// </summary>
        private void OnCrosshairsCommand([MutableParameter] IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "ShowCrosshairs"))
            {
                target.CrosshairsDisplayMode = CrosshairsDisplayMode.Auto;
                target.CrosshairsAnnotationEnabled = true;
            }
            else
            {
                target.CrosshairsDisplayMode = CrosshairsDisplayMode.None;
            }
        }

		/// <summary>
		/// Saves the stroke to restore for one axis under "xaxis" or "yaxis"; any axis name other
		/// than "xaxis" is handled as the y axis. A null or fully transparent brush is replaced by
		/// defaultStroke, and a NaN or zero thickness by ToPixelUnits(1.0). Example: X stroke null
		/// with thickness 0 saves the default brush and ToPixelUnits(1.0).
		/// </summary>
		private AxisStrokeSettings TrackAxisSettings( XYChart chart, string axis, Brush defaultStroke )
		{
			AxisStrokeSettings props = new AxisStrokeSettings();

			if ( axis == "xaxis" )
			{
				props.Color = (chart.XAxisMajorStroke == null || BrushUtil.IsFullyTransparent( chart.XAxisMajorStroke ))
								? defaultStroke
								: chart.XAxisMajorStroke;

				props.Thickness = Double.IsNaN( chart.XAxisMajorStrokeThickness ) || chart.XAxisMajorStrokeThickness == 0.0
					? DeviceUtils.ToPixelUnits( 1.0 )
					: chart.XAxisMajorStrokeThickness;

				_trackedAxis["xaxis"] = props;
			}
			else
			{
				props.Color = (chart.YAxisMajorStroke == null || BrushUtil.IsFullyTransparent( chart.YAxisMajorStroke ))
								? defaultStroke
								: chart.YAxisMajorStroke;


				props.Thickness = Double.IsNaN( chart.YAxisMajorStrokeThickness )  || chart.YAxisMajorStrokeThickness == 0.0
					? DeviceUtils.ToPixelUnits( 1.0 )
					: chart.YAxisMajorStrokeThickness;

				_trackedAxis["yaxis"] = props;
			}

			return props;
		}

        /// <summary>
        /// Hiding zeroes both axes' thickness after saving their strokes if not yet saved. Showing
        /// restores a saved axis when its brush still equals the saved one and its thickness is
        /// exactly 0. Otherwise it re-saves current or default settings and applies them. Example:
        /// stroke B, thickness 2 → off saves {B, 2} → on restores B and 2.
        /// </summary>
        protected virtual void OnGridCommand(IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "ShowGridlines"))
            {
                if (target is XYChart)
                {
                    XYChart chart = (XYChart)target;
					// Assume each axis needs fresh settings unless it matches the saved state; the
					// flag is reset before the y axis is checked.
					bool setDefaultStroke = true;

				if ( _trackedAxis.ContainsKey( "xaxis" ) )
				{
					if ( _trackedAxis["xaxis"].Color != chart.XAxisMajorStroke ||
						chart.XAxisMajorStrokeThickness != 0.0 )
					{
						// we track and overwrite preexisting value OR set to default
						setDefaultStroke = true;
					}
					else
					{
						// we had the last set and we are just toggling back
						chart.XAxisMajorStroke = (Brush)( _trackedAxis["xaxis"].Color );
						chart.XAxisMajorStrokeThickness = _trackedAxis["xaxis"].Thickness;
						setDefaultStroke = false; // dont set back to default
					}
				}

					// Reached when nothing was saved or the axis changed since hiding. Example:
					// brush swapped to C while hidden gives C with ToPixelUnits(1.0), because the
					// current thickness is 0.
					if ( setDefaultStroke )
					{
						AxisStrokeSettings settings = this.TrackAxisSettings( chart, "xaxis", AxisDefaults.Axis_MajorBrush );
						chart.XAxisMajorStroke = settings.Color;
						chart.XAxisMajorStrokeThickness = settings.Thickness;
					}

					setDefaultStroke = true;

				if ( _trackedAxis.ContainsKey( "yaxis" ) )
				{
					if ( _trackedAxis["yaxis"].Color != chart.YAxisMajorStroke ||
						chart.YAxisMajorStrokeThickness != 0.0 )
					{
						// we track and overwrite preexisting value OR set to default
						setDefaultStroke = true;
					}
					else
					{
						// we had the last set and we are just toggling back
						chart.YAxisMajorStroke = (Brush)(_trackedAxis["yaxis"].Color);
						chart.YAxisMajorStrokeThickness = _trackedAxis["yaxis"].Thickness;
						setDefaultStroke = false; // dont set back to default
					}
				}

                    if (setDefaultStroke)
                    {
						AxisStrokeSettings settings = this.TrackAxisSettings( chart, "yaxis", AxisDefaults.Axis_MajorBrush );
						chart.YAxisMajorStroke = settings.Color;
						chart.YAxisMajorStrokeThickness = settings.Thickness;
					}
                }
            }
            else
            {
                if (target is XYChart)
                {
                    XYChart chart = (XYChart)target;
                    if (!_trackedAxis.ContainsKey("xaxis"))
                    {
						this.TrackAxisSettings( chart, "xaxis", AxisDefaults.Axis_MajorBrush );
					}
                    // Only thickness is zeroed; the brush stays, so the restore check above can
                    // still match the saved brush.
                    chart.XAxisMajorStrokeThickness = 0.0;

                    if (!_trackedAxis.ContainsKey("yaxis"))
                    {
						this.TrackAxisSettings( chart, "yaxis", AxisDefaults.Axis_MajorBrush );
					}
                    chart.YAxisMajorStrokeThickness = 0.0;
                }
            }
        }

        /// <summary>
        /// Enabling replaces the whole trend list with a single exponential fit, which keeps the
        /// fit commands mutually exclusive; the collection is created first if missing. Disabling
        /// clears every trend line.
        /// </summary>
        private void OnExponentialCommand([MutableParameter] IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "Exponential"))
            {
                if ( target.TrendLineTypes == null)
                {
                    target.TrendLineTypes = new TrendLineTypeCollection();
                }
                target.TrendLineTypes.Clear();
                target.TrendLineTypes.Add(TrendLineType.ExponentialFit);
            }
            else
            {
                target.TrendLineTypes.Clear();
            }
        }

        private void OnLinearCommand([MutableParameter] IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "Linear"))
            {
                if ( target.TrendLineTypes == null)
                {
                    target.TrendLineTypes = new TrendLineTypeCollection();
                }
                target.TrendLineTypes.Clear();
                target.TrendLineTypes.Add(TrendLineType.LinearFit);
            }
            else
            {
                target.TrendLineTypes.Clear();
            }
        }

        private void OnLogarithmicCommand([MutableParameter] IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "Logarithmic"))
            {
                if ( target.TrendLineTypes == null)
                {
                    target.TrendLineTypes = new TrendLineTypeCollection();
                }
                target.TrendLineTypes.Clear();
                target.TrendLineTypes.Add(TrendLineType.LogarithmicFit);
            }
            else
            {
                target.TrendLineTypes.Clear();
            }
        }

        /// <summary>
        /// Acts only when checked and a trend collection exists; unchecking NoTrends changes
        /// nothing.
        /// </summary>
        private void OnNoTrendsCommand([MutableParameter] IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "NoTrends") && target.TrendLineTypes != null)
            {
                target.TrendLineTypes.Clear();
            }
        }

        /// <summary>
        /// Enabling creates the ValueLines and ValueLinesBrushes collections if missing, then
        /// appends GlobalMaximum without checking for an existing entry. Disabling removes every
        /// GlobalMaximum entry.
        /// </summary>
        private void OnMaxValueCommand([MutableParameter] IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "MaxValue"))
            {
                if (target.ValueLines == null)
                {
                    target.ValueLines = new ValueModeCollection();
                }

                if ( target.ValueLinesBrushes == null )
                {
                    target.ValueLinesBrushes = new BrushCollection();
                }

                target.ValueLines.Add(ValueLayerValueMode.GlobalMaximum);
            }
            else
            {
                // Stepping i back after RemoveAt re-examines the element that shifted into slot i.
                // Example: [Max, Max, Min] becomes [Min].
                for (int i = 0; i < target.ValueLines.Count; i++)
                {
                    if (target.ValueLines[i] == ValueLayerValueMode.GlobalMaximum)
                    {
                        target.ValueLines.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        private void OnMinValueCommand([MutableParameter] IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "MinValue"))
            {
                if (target.ValueLines == null)
                {
                    target.ValueLines = new ValueModeCollection();
                }

                if ( target.ValueLinesBrushes == null )
                {
                    target.ValueLinesBrushes = new BrushCollection();
                }

                target.ValueLines.Add(ValueLayerValueMode.GlobalMinimum);
            }
            else
            {
                for (int i = 0; i < target.ValueLines.Count; i++)
                {
                    if (target.ValueLines[i] == ValueLayerValueMode.GlobalMinimum)
                    {
                        target.ValueLines.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        private void OnAvgValueCommand([MutableParameter] IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "Average"))
            {
                if (target.ValueLines == null)
                {
                    target.ValueLines = new ValueModeCollection();
                }

                if ( target.ValueLinesBrushes == null )
                {
                    target.ValueLinesBrushes = new BrushCollection();
                }

                target.ValueLines.Add(ValueLayerValueMode.GlobalAverage);
            }
            else
            {
                for (int i = 0; i < target.ValueLines.Count; i++)
                {
                    if (target.ValueLines[i] == ValueLayerValueMode.GlobalAverage)
                    {
                        target.ValueLines.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        private void OnSeriesAvgCommand([MutableParameter] IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "SeriesAvg"))
            {
                if (target.ValueLines == null)
                {
                    target.ValueLines = new ValueModeCollection();
                }

                if ( target.ValueLinesBrushes == null )
                {
                    target.ValueLinesBrushes = new BrushCollection();
                }

                target.ValueLines.Add(ValueLayerValueMode.Average);
            }
            else
            {
                for (int i = 0; i < target.ValueLines.Count; i++)
                {
                    if (target.ValueLines[i] == ValueLayerValueMode.Average)
                    {
                        target.ValueLines.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Value labels follow the checked state directly.
        /// </summary>
        private void OnShowValueLabels([MutableParameter] IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "ShowValueLabels"))
            {
                target.AutoCalloutsVisible = true;
            }
            else
            {
                target.AutoCalloutsVisible = false;
            }
        }

        /// <summary>
        /// Enabling also turns on axis annotation collision avoidance; disabling leaves that flag
        /// unchanged.
        /// </summary>
        private void OnShowLastValueLabel([MutableParameter] IDomainChartLike target, ToolCommand command)
        {
            if (IsCommandEnabled(command, "ShowLastValueLabel"))
            {
                target.FinalValueAnnotationsVisible = true;
				target.ShouldAvoidAxisAnnotationCollisions = true;
            }
            else
            {
                target.FinalValueAnnotationsVisible = false;
            }
        }

        /// <summary>
        /// Only one capture is tracked at a time: a second CopyAsImage before the callback
        /// overwrites the stored command and target.
        /// </summary>
        private void OnCopyAsImage(IDomainChartLike target, ToolCommand command)
        {
            this._pendingCaptureCommand = command;
            this._captureTarget = target;
            target.CaptureTargetImageToClipboard(this.OnImageCaptured);
        }

		/// <summary>
		/// Passes its own command name so IsCommandEnabled matches this command's id.
		/// </summary>
		private void OnAxisFieldLabelCommand( IDomainChartLike target, 
												ToolCommand command )
		{
			this.OnAxisFieldCommand( target, command, "AxisFieldLabel" );
		}

		private void OnAxisFieldValueCommand( IDomainChartLike target, 
												ToolCommand command )
		{
			this.OnAxisFieldCommand( target, command, "AxisFieldValue" );
		}

		/// <summary>
		/// Expects exactly three arguments, with the toggled key as the first element of the
		/// object[] in the third argument's value. Checking adds the key to the include list and
		/// drops it from the exclude list. Unchecking removes it from the include list, first
		/// expanding an empty list to all known fields.
		/// </summary>
		private void OnAxisFieldCommand( [MutableParameter] IDomainChartLike target, 
										ToolCommand command,
										string commandName )
		{
			// Any other argument count leaves the chart unchanged.
			if ( command.ArgumentsList.Length != 3 )
			{
				return;
			}

			string selectedKey = (string)((object[])command.ArgumentsList[2].Value)[0];

			// Determine if the currently selected key is in the list.
			//--------------------------------------------------------------
			bool currentKeyInList = false;
			// Membership is computed before any changes below and is used by both branches.
			if ( target.IncludedProperties != null )
			{
				foreach ( string str in target.IncludedProperties )
				{
					if ( str == selectedKey )
					{
						currentKeyInList = true;
						break;
					}
				}
			}
			//--------------------------------------------------------------


			// Determine if the key is also in the exclusion list.
			//--------------------------------------------------------------
			bool currentKeyInExcludeList = false;

			if ( target.ExcludedProperties != null )
			{
				foreach ( string str in target.ExcludedProperties )
				{
					if ( str == selectedKey )
					{
						currentKeyInExcludeList = true;
						break;
					}
				}
			}
			//--------------------------------------------------------------
			if ( this.IsCommandEnabled( command, commandName ) )
			{
				if ( target.IncludedProperties == null )
				{
					// A null include list becomes empty so the append below can copy from it.
					target.IncludedProperties = new string[0];
				}

				// Appends at the end and assigns a new array, so the chart's setter sees a changed
				// value. Example: [A, B] plus C gives [A, B, C].
				if ( currentKeyInList == false )
				{
					// Add key
					//----------------------------------------------------------
					string[] newKeyArray = new string[target.IncludedProperties.Length + 1];
					for ( int i = 0; i < target.IncludedProperties.Length; i++ )
					{
						newKeyArray[i] = target.IncludedProperties[i];
					}
					newKeyArray[target.IncludedProperties.Length] = selectedKey;

					target.IncludedProperties = newKeyArray;
					//----------------------------------------------------------
				}

				// If the key is present in the exclusion list, then remove from the list.
				//--------------------------------------------------------------
				if ( currentKeyInExcludeList )
				{
					// A one-element exclude list becomes an empty array rather than null.
					if ( target.ExcludedProperties.Length == 1 )
					{
						target.ExcludedProperties = new string[0];
					}
					else
					{
						string[] removedKeyArray = new string[target.ExcludedProperties.Length - 1];

						// altIndex walks the source while i fills the target; on the key, i is
						// stepped back so that slot is filled from the next source element.
						// Example: [X, K, Y] without K gives [X, Y].
						int altIndex = -1;
						for ( int i = 0; i < removedKeyArray.Length; i++ )
						{
							altIndex++;

							if ( target.ExcludedProperties[altIndex] == selectedKey )
							{
								i--;
								continue;
							}

							removedKeyArray[i] = target.ExcludedProperties[altIndex];
						}

						target.ExcludedProperties = removedKeyArray;
					}
				}
				//--------------------------------------------------------------
			}
			else
			{
				// A null or empty include list is expanded here to every known label and value
				// name except the unchecked key.
				if ( target.IncludedProperties == null || 
					target.IncludedProperties.Length == 0 )
				{
					// With one known name in total, that name would be the one being removed, so
					// the include list is left unchanged.
					if ( _labelProperties.Names.Length + _valueProperties.Names.Length > 1 )
					{
						// Sized for exactly one removed name. Example: labels [Date], values
						// [Price, Volume], key Price gives [Date, Volume].
						string[] allPropertyKeys = new string[_labelProperties.Names.Length + _valueProperties.Names.Length - 1];
						int altIndex = 0;

						for ( int i = 0; i < _labelProperties.Names.Length; i++ )
						{
							if ( _labelProperties.Names[i] == selectedKey )
							{
								continue;
							}

							allPropertyKeys[altIndex] = _labelProperties.Names[i];
							altIndex++;
						}

						for ( int i = 0; i < _valueProperties.Names.Length; i++ )
						{
							if ( _valueProperties.Names[i] == selectedKey )
							{
								continue;
							}

							allPropertyKeys[altIndex] = _valueProperties.Names[i];
							altIndex++;
						}

						target.IncludedProperties = allPropertyKeys;
					}
				}

				// currentKeyInList was computed from the list as it was before the expansion
				// above, so a freshly expanded list is not filtered again.
				if ( currentKeyInList )
				{
					// Removing the only remaining key leaves an empty array rather than null.
					if ( target.IncludedProperties.Length == 1 )
					{
						target.IncludedProperties = new string[0];
					}
					else
					{
						// Uses the same skip technique as the exclude-list removal, dropping the
						// key while keeping the order of the rest.
						string[] filteredKeys = new string[target.IncludedProperties.Length - 1];

						int altIndex = -1;
						for ( int i = 0; i < filteredKeys.Length; i++ )
						{
							altIndex++;

							if ( target.IncludedProperties[altIndex] == selectedKey )
							{
								i--;
								continue;
							}

							filteredKeys[i] = target.IncludedProperties[altIndex];
						}

						target.IncludedProperties = filteredKeys;
					}
				}
			}
		}

        /// <summary>
        /// Capture callback: stores Base64Data in the pending command's first argument, creating a
        /// single "image" argument when the list is null or empty. An existing first argument is
        /// overwritten whatever its name. It then reports completion to the stored target when one
        /// is set.
        /// </summary>
        [Weak]
        private void OnImageCaptured(object sender, object iargs)
        {
            ImageCapturedEventArgs args = (ImageCapturedEventArgs)iargs;
            if (this._pendingCaptureCommand.ArgumentsList == null || _pendingCaptureCommand.ArgumentsList.Length < 1)
            {
                this._pendingCaptureCommand.ArgumentsList = new ToolCommandArgument[1];
                this._pendingCaptureCommand.ArgumentsList[0] = new ToolCommandArgument()
                {
                    ArgumentName = "image"
                };
            }
            this._pendingCaptureCommand.ArgumentsList[0].Value = args.Base64Data;
            if (this._captureTarget != null)
            {
                this._captureTarget.SendCommandCompleted(this._pendingCaptureCommand);
            }
        }

        private void OnZoomInCommand(IDomainChartLike target, ToolCommand command)
        {
            // Zoom in and zoom out both pass the same fixed 0.05 step to the chart.
            target.ZoomIn( 0.05 );
        }

        private void OnZoomOutCommand(IDomainChartLike target, ToolCommand command)
        {
            target.ZoomOut( 0.05 );
        }

        private void OnZoomResetCommand(IDomainChartLike target, ToolCommand command)
        {
            target.ResetZoom();
        }

        #endregion
    }
}
