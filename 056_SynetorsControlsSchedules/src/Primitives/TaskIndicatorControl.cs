using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Synetors.Collections;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Schedules.Primitives
{
	/// <summary>
	/// A control that represents an task.
	/// </summary>
	[DesignTimeVisible(false)]
	public class TaskIndicatorControl : Control, IPropertyChangeListener, ITypedPropertyChangeListener<object, string>
	{
		#region Member Variables

		private ObservableCollectionExtended<TaskIndicatorItem> _indicatorsInternal;
		private ReadOnlyObservableCollection<TaskIndicatorItem> _indicators;
		/// <summary>
		/// Indicators are rebuilt lazily during the next measure pass, so a burst of property
		/// changes costs one rebuild.
		/// </summary>
		private bool _indicatorsDirty;

		/// <summary>
		/// Weak, so listening to the project does not keep this control alive through the project.
		/// </summary>
		private WeakReference _project;
		private IProjectTask _task;

		#endregion //Member Variables

		#region Constructor

		static TaskIndicatorControl()
		{
			HasIndicatorsPropertyKey = DependencyPropertyUtilities.RegisterReadOnly("HasIndicators",
				typeof(bool), typeof(TaskIndicatorControl),
				KnownBoxes.FalseBox,
				null);

			HasIndicatorsProperty = TaskIndicatorControl.HasIndicatorsPropertyKey.DependencyProperty;

			TaskProperty = DependencyPropertyUtilities.Register("Task",
				typeof(IProjectTask), typeof(TaskIndicatorControl),
				DependencyPropertyUtilities.CreateMetadata(null, new PropertyChangedCallback(TaskIndicatorControl.OnTaskChanged))
			);

			// Looks up the default template by this exact type.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(TaskIndicatorControl), new FrameworkPropertyMetadata(typeof(TaskIndicatorControl)));
		}

		/// <summary>
		/// Initializes a new instance of <see cref="TaskIndicatorControl"/>.
		/// </summary>
		public TaskIndicatorControl()
			: base()
		{

		}

		#endregion //Constructor

		#region Base Class Overrides

		#region MeasureOverride

		/// <summary>
		/// Participates in the layout creation plan for this control.
		/// </summary>
		/// <param name="availableSize">The available size that has been allocated by the layout system.</param>
		/// <returns>Returns the required size actually needed by the control to display its content.</returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			// The rebuild runs here so it happens before the template measures the list and
			// HasIndicators.
			this.VerifyIndicators();

			return base.MeasureOverride(availableSize);
		}

		#endregion //MeasureOverride

		#endregion //Base Class Overrides


		#region Properties

		#region Public Properties

		#region HasIndicators

		private static readonly DependencyPropertyKey HasIndicatorsPropertyKey;

		/// <summary>
		/// Returns whether there are any indicator items in the <see cref="Indicators"/>.
		/// </summary>
		public static readonly DependencyProperty HasIndicatorsProperty;

		/// <summary>
		/// Gets whether there are any indicator items.
		/// </summary>
		/// <seealso cref="HasIndicatorsProperty"/>
		public bool HasIndicators
		{
			get { return (bool)this.GetValue(HasIndicatorsProperty); }
			private set { this.SetValue(HasIndicatorsPropertyKey, value); }
		}

		#endregion //HasIndicators	

		#region Indicators

		/// <summary>
		/// Gets a collection of items.
		/// </summary>
		/// <seealso cref="IndicatorsInternal"/>
		[ReadOnly(true)]
		public ReadOnlyObservableCollection<TaskIndicatorItem> Indicators
		{
			get
			{
				// The read-only wrapper is built once over the internal collection, so later
				// rebuilds show through it.
				if (null == _indicators)
					_indicators = new ReadOnlyObservableCollection<TaskIndicatorItem>(this.IndicatorsInternal);

				return _indicators;
			}
		}


		#endregion //Indicators	

		#region Task

		/// <summary>
		/// The identifier for the <see cref="Task"/> dependency property.
		/// </summary>
		/// <seealso cref="Task"/>
		public static readonly DependencyProperty TaskProperty;

		private static void OnTaskChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TaskIndicatorControl instance = (TaskIndicatorControl)d;
			instance.OnTaskChanged(e.OldValue as IProjectTask, e.NewValue as IProjectTask);
		}

		/// <summary>
		/// Returns or sets the task of the control.
		/// </summary>
		/// <seealso cref="TaskProperty"/>
		public IProjectTask Task
		{
			get
			{
				return (IProjectTask)this.GetValue(TaskIndicatorControl.TaskProperty);
			}
			set
			{
				this.SetValue(TaskIndicatorControl.TaskProperty, value);
			}
		}

		#endregion //Task

		#endregion //Public Properties

		#region Type-safe Properties for Property Engine

		#region IndicatorsInternal

		private ObservableCollectionExtended<TaskIndicatorItem> IndicatorsInternal
		{
			get
			{
				if (null == _indicatorsInternal)
					_indicatorsInternal = new ObservableCollectionExtended<TaskIndicatorItem>();

				return _indicatorsInternal;
			}
		}

		#endregion //IndicatorsInternal	

		#endregion //Type-safe Properties for Property Engine

		#endregion //Properties

		#region Methods

		#region Private Methods

		#region AddConstraintViolation

		private void AddConstraintViolation(Project project, ProjectTaskConstraintType constraintType, DateTime? start, DateTime? finish, DateTime constraintDate, string dateFormat)
		{
			ObservableCollectionExtended<TaskIndicatorItem> indicators = this.IndicatorsInternal;

			// With no project, the task is treated as scheduled from start.
			bool scheduledFromStart = null == project || project.IsScheduledFromStart;

			switch (constraintType)
			{
				// Unless the start is known and differs from the constraint date, the task shows
				// as constrained. A null start counts as satisfied.
				case ProjectTaskConstraintType.MustStartOn:
					{
						// http://technet.microsoft.com/en-us/library/ff351491.aspx#bkmk_taskconstraints

						// MustStartOn - If the date and time for the Start field are different from the task's constraint, Project displays the Start Date Warning indicator. If these dates are the same, Project displays the Constrained Task indicator.

						if (start.HasValue && start != constraintDate)
							indicators.Add(this.CreateIndicator(TaskIndicatorType.ConstraintViolation, "TaskConstraintViolation_MustStartOn", dateFormat, start.Value, constraintDate));
						else
							indicators.Add(this.CreateIndicator(TaskIndicatorType.InflexibleConstraint, constraintType, dateFormat, constraintDate));

						break;
					}
				case ProjectTaskConstraintType.MustFinishOn:
					{
						// http://technet.microsoft.com/en-us/library/ff351491.aspx#bkmk_taskconstraints

						// MustFinishOn - If the date and time for the Finish field are different from the task's constraint, Project displays the Finish Date Warning indicator. If these dates are the same, Project displays the Constrained Task indicator.
						if (finish.HasValue && finish != constraintDate)
							indicators.Add(this.CreateIndicator(TaskIndicatorType.ConstraintViolation, "TaskConstraintViolation_MustFinishOn", dateFormat, finish.Value, constraintDate));
						else
							indicators.Add(this.CreateIndicator(TaskIndicatorType.InflexibleConstraint, constraintType, dateFormat, constraintDate));

						break;
					}
				// Scheduled from finish, this no-earlier-than constraint is shown as inflexible
				// rather than flexible.
				case ProjectTaskConstraintType.FinishNoEarlierThan:
					{
						// http://technet.microsoft.com/en-us/library/ff351491.aspx#bkmk_taskconstraints

						// FinishNoEarlierThan - If the schedule calculates too early finish for the task, Project displays the Finish Date Warning indicator. If the calculated finish is the same as, or later than, your constraint date, Project displays the Flexible Constraint Task indicator.
						// if we are not scheduled from start then we will treat it like a no later than constraint
						if (finish.HasValue && finish < constraintDate)
							indicators.Add(this.CreateIndicator(TaskIndicatorType.ConstraintViolation, "TaskConstraintViolation_FinishNoEarlierThan", dateFormat, finish.Value, constraintDate));
						else if (!scheduledFromStart)
							indicators.Add(this.CreateIndicator(TaskIndicatorType.InflexibleConstraint, constraintType, dateFormat, constraintDate));
						else
							indicators.Add(this.CreateIndicator(TaskIndicatorType.FlexibleConstraint, constraintType, dateFormat, constraintDate));

						break;
					}
				case ProjectTaskConstraintType.StartNoEarlierThan:
					{
						// http://technet.microsoft.com/en-us/library/ff351491.aspx#bkmk_taskconstraints

						// StartNoEarlierThan - If the schedule calculates too early a start for the task, Project displays the Start Date Warning indicator. If the calculated start is the same as, or later than, your constraint date, Project displays the Flexible Constraint Task indicator.
						// if we are not scheduled from start then we will treat it like a no later than constraint
						if (start.HasValue && start < constraintDate)
							indicators.Add(this.CreateIndicator(TaskIndicatorType.ConstraintViolation, "TaskConstraintViolation_StartNoEarlierThan", dateFormat, start.Value, constraintDate));
						else if (!scheduledFromStart)
							indicators.Add(this.CreateIndicator(TaskIndicatorType.InflexibleConstraint, constraintType, dateFormat, constraintDate));
						else
							indicators.Add(this.CreateIndicator(TaskIndicatorType.FlexibleConstraint, constraintType, dateFormat, constraintDate));

						break;
					}
				// The inverse of the no-earlier-than cases: here the constraint is inflexible when
				// scheduling from start.
				case ProjectTaskConstraintType.FinishNoLaterThan:
					{
						// http://technet.microsoft.com/en-us/library/ff351491.aspx#bkmk_taskconstraints

						// "FinishNoLaterThan - If the schedule calculates too late a finish for the task, Project displays the Finish Date Warning indicator. If the calculated finish is the same as or earlier than your constraint date, Project displays the Flexible Constraint Task indicator.
						// if we are not scheduled from start then we will treat it like a no earlier than constraint
						if (finish.HasValue && finish > constraintDate)
							indicators.Add(this.CreateIndicator(TaskIndicatorType.ConstraintViolation, "TaskConstraintViolation_FinishNoLaterThan", dateFormat, finish.Value, constraintDate));
						else if (scheduledFromStart)
							indicators.Add(this.CreateIndicator(TaskIndicatorType.InflexibleConstraint, constraintType, dateFormat, constraintDate));
						else
							indicators.Add(this.CreateIndicator(TaskIndicatorType.FlexibleConstraint, constraintType, dateFormat, constraintDate));

						break;
					}
				case ProjectTaskConstraintType.StartNoLaterThan:
					{
						// http://technet.microsoft.com/en-us/library/ff351491.aspx#bkmk_taskconstraints

						// "StartNoLaterThan - If the schedule calculates too late a start for the task, Project displays the Start Date Warning indicator. If the calculated finish is the same as, or earlier than, your constraint date, Project displays the Flexible Constraint Task indicator.
						// if we are not scheduled from start then we will treat it like a no earlier than constraint
						if (start.HasValue && start > constraintDate)
							indicators.Add(this.CreateIndicator(TaskIndicatorType.ConstraintViolation, "TaskConstraintViolation_StartNoLaterThan", dateFormat, start.Value, constraintDate));
						else if (scheduledFromStart)
							indicators.Add(this.CreateIndicator(TaskIndicatorType.InflexibleConstraint, constraintType, dateFormat, constraintDate));
						else
							indicators.Add(this.CreateIndicator(TaskIndicatorType.FlexibleConstraint, constraintType, dateFormat, constraintDate));


						break;
					}
			}
		}

		#endregion // AddConstraintViolation

		#region CreateIndicator

		private TaskIndicatorItem CreateIndicator(TaskIndicatorType type, string resourceName, string dateFormat, DateTime date1)
		{
			// Dates are stored in UTC and shown in the project's local time zone; without a
			// project they are shown unconverted.
			if (null != _task.Project)
				date1 = ScheduleUtilities.ConvertFromUtc(_task.Project.TimeZoneInfoProviderResolved.LocalToken, date1);

			// The first argument fills a format item in the named resource string.
			return new TaskIndicatorItem(type, Project.GetString(resourceName, date1.ToString(dateFormat)));
		}

		private TaskIndicatorItem CreateIndicator(TaskIndicatorType type, string resourceName, string dateFormat, DateTime date1, DateTime date2)
		{
			if (null != _task.Project)
			{
				TimeZoneToken timeZoneToken = _task.Project.TimeZoneInfoProviderResolved.LocalToken;
				date1 = ScheduleUtilities.ConvertFromUtc(timeZoneToken, date1);
				date2 = ScheduleUtilities.ConvertFromUtc(timeZoneToken, date2);
			}

			return new TaskIndicatorItem(type, Project.GetString(resourceName, date1.ToString(dateFormat), date2.ToString(dateFormat)));
		}

		private TaskIndicatorItem CreateIndicator(TaskIndicatorType type, ProjectTaskConstraintType constraintType, string dateFormat, DateTime date1)
		{
			if (null != _task.Project)
				date1 = ScheduleUtilities.ConvertFromUtc(_task.Project.TimeZoneInfoProviderResolved.LocalToken, date1);

			return new TaskIndicatorItem(type, Project.GetString("TaskIndicatorDetails_Constraint", EnumHelper<ProjectTaskConstraintType>.ToDisplayString(constraintType), date1.ToString(dateFormat)));
		}

		#endregion // CreateIndicator

		#region DirtyIndicators

		/// <summary>
		/// Measure is invalidated so VerifyIndicators runs on the next layout pass.
		/// </summary>
		private void DirtyIndicators()
		{
			_indicatorsDirty = true;

			this.InvalidateMeasure();
		}

		#endregion // DirtyIndicators

		#region OnTaskChange
		private void OnTaskChanged(IProjectTask oldValue, IProjectTask newValue)
		{
			// Moves the change listener from the old task to the new one and stores the new task
			// in _task.
			PropertyChangeListenerList.ManageListenerHelperObj<IProjectTask>(ref _task, newValue, this, true);
			// The project may differ between tasks, so the project listener is checked before the
			// rebuild.
			this.VerifyProject();
			this.DirtyIndicators();
		}
		#endregion //OnTaskChange		

		#region VerifyIndicators
		private void VerifyIndicators()
		{
			if (_indicatorsDirty)
			{
				// The flag is cleared before the rebuild.
				_indicatorsDirty = false;
				this.VerifyIndicatorsImpl();
			}
		}

		private void VerifyIndicatorsImpl()
		{
			IProjectTask task = _task;
			Project project = task != null ? task.Project : null;

			// Without both a task and a project the list is emptied and no indicators are built.
			if (task == null || project == null)
			{
				if (_indicatorsInternal != null)
					_indicatorsInternal.Clear();
			}
			else
			{
				ObservableCollectionExtended<TaskIndicatorItem> indicators = this.IndicatorsInternal;

				// Batching means bound views get one notification for the whole rebuild.
				indicators.BeginUpdate();

				if (indicators != null)
					indicators.Clear();

				ManualDateTime manualFinish = task.ManualFinish;

				string dateFormat = project.SettingsResolved.DateStringFormat;

				// A completed task only gets the completion marker; constraint checks are skipped.
				// With no finish date, even that marker is left out.
				if (task.PercentComplete >= 100)
				{
					if (manualFinish.Value != null)
						indicators.Add(this.CreateIndicator(TaskIndicatorType.Completed, "TaskIndicatorDetails_Completed", dateFormat, manualFinish.Value.Value));
				}
				else
				{
					DateTime? constraintDate = task.ConstraintDate;

					// Manually scheduled tasks and tasks without a constraint date show no
					// constraint marker.
					if (constraintDate.HasValue && !task.IsManual)
					{
						switch (task.ConstraintType)
						{
							// These two constraint types carry no date condition, so they produce
							// no marker.
							case ProjectTaskConstraintType.AsSoonAsPossible:
							case ProjectTaskConstraintType.AsLateAsPossible:
								break;

							default:
								this.AddConstraintViolation(project, task.ConstraintType, task.ManualStart.Value, manualFinish.Value, constraintDate.Value, dateFormat);
								break;
						}
					}
				}

				// Notes and missed deadlines are checked whether or not the task is complete.
				if (!String.IsNullOrWhiteSpace(task.Notes))
					indicators.Add(new TaskIndicatorItem(TaskIndicatorType.Notes, Project.GetString("TaskIndicatorDetails_Notes", task.Notes)));

				DateTime? deadline = task.Deadline;

				// A deadline is missed only when it is strictly earlier than a known finish;
				// finishing exactly on it is not flagged.
				if (deadline.HasValue
						&& manualFinish.Type == ManualValueType.Value
						&& deadline.Value.CompareTo(manualFinish.Value.Value) < 0)
				{
					DateTime date = project != null
						? ScheduleUtilities.ConvertFromUtc(project.TimeZoneInfoProviderResolved.LocalToken, deadline.Value)
						: deadline.Value;

					indicators.Add(new TaskIndicatorItem(TaskIndicatorType.Deadline, Project.GetString("TaskIndicatorDetails_Deadline", date.ToString(dateFormat))));
				}

				indicators.EndUpdate();
			}

			// HasIndicators is read from the internal collection, which exists whenever
			// indicators were built.
			this.SetValue(HasIndicatorsPropertyKey,
				KnownBoxes.FromValue(_indicatorsInternal != null && _indicatorsInternal.Count > 0));
		}
		#endregion //VerifyIndicators

		#region VerifyProject
		private void VerifyProject()
		{
			Project existingProject = CoreUtilities.GetWeakReferenceTargetSafe(_project) as Project;
			Project newProject = _task != null ? _task.Project : null;

			// Reference comparison: listeners are only swapped when the project instance itself
			// changes.
			if (existingProject != newProject)
			{
				if (existingProject != null)
					ScheduleUtilities.RemoveListener(existingProject, this);

				// The reference is replaced even when it is cleared, so the next check compares
				// against the current project.
				_project = newProject == null ? null : new WeakReference(newProject);

				if (newProject != null)
					ScheduleUtilities.AddListener(newProject, this, true);

				this.DirtyIndicators();
			}
		}
		#endregion //VerifyProject	

		#endregion //Private Methods	

		#region Public Methods

		#region ITypedPropertyChangeListener<object,string> Members

		void ITypedPropertyChangeListener<object, string>.OnPropertyValueChanged(object dataItem, string property, object extraInfo)
		{

			// Only properties that feed indicators trigger a rebuild; other task changes are
			// ignored.
			if (dataItem == _task)
			{
				switch (property)
				{
						case "ConstraintDate":
						case "ConstraintType":
						case "ManualStart":
						case "ManualFinish":
						case "Deadline":
						case "PercentComplete":
						case "Notes":
							this.DirtyIndicators();
							break;
						// A task moved to another project needs its listener moved as well;
						// VerifyProject rebuilds only if the project actually changes.
						case "Project":
							this.VerifyProject();
							break;
				}
			}
			else if (dataItem is Project)
			{
				// This setting decides whether no-earlier and no-later constraints show as
				// flexible or inflexible.
				if (property == "IsScheduledFromStart")
					this.DirtyIndicators();
			}
		}
		#endregion
		#endregion //Public Methods	

		#endregion //Methods

	}
}
