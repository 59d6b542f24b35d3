/*
 * Fills this theme's table that maps control keys to the XAML resource dictionaries that style
 * them. The single override adds entries to the inherited Mappings, one per key. Each entry pairs
 * the key with a location string built from this assembly's full name and a relative path under
 * Themes. Many keys share one file, so one dictionary covers a family of related controls such as
 * the editors, sliders, schedule views or charts. System.Reflection is imported only to get the
 * Assembly used to name where the dictionaries live.
 */
using System.Reflection;

namespace Synetors.Themes
{
	/// <summary>
	/// Represents the WPF Synetors theme
	/// </summary>
	public class IgTheme : BuiltInThemeBase
	{
		#region Overrides

		/// <summary>
		/// When overridden in a derived class, ensures the control mappings have been configured.
		/// </summary>
		protected override void ConfigureControlMappings()
		{
			// GetExecutingAssembly returns the assembly that holds this method, so every location
			// below points into the same assembly as IgTheme. FullName includes the name, version,
			// culture and public key token. Moving this class to another assembly would redirect
			// all the paths, so the XAML files must ship alongside it.
			string assembly = Assembly.GetExecutingAssembly().FullName;
			// The shared combo editor key gets its own dictionary, while the WPF-only combo key
			// further down is pointed at the editors file instead.
			this.Mappings.Add(ControlMappingKeys.XamComboEditor_Shared, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamComboEditor.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamMultiColumnComboEditor, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamMultiColumnCombo.xaml"));
			// The menu and the context menu use one dictionary, so a change to that file restyles
			// both.
			this.Mappings.Add(ControlMappingKeys.XamMenu, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamMenu.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamContextMenu, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamMenu.xaml"));
			// The numeric, masked, date-time, currency, text and check editors, plus the WPF-only
			// combo key, all resolve to this one editors dictionary.
			this.Mappings.Add(ControlMappingKeys.XamNumericEditor, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamEditors.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamMaskedEditor, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamEditors.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDateTimeEditor, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamEditors.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamCurrencyEditor, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamEditors.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamComboEditor_WpfOnly, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamEditors.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamTextEditor, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamEditors.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamCheckEditor, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamEditors.xaml"));
			// The data presenter and its grid, card and carousel views share one dictionary, so
			// they look alike under this theme.
			this.Mappings.Add(ControlMappingKeys.XamDataPresenter, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamDataPresenter.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDataGrid, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamDataPresenter.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDataCards, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamDataPresenter.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDataCarousel, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamDataPresenter.xaml"));
			// The bullet graph and the linear and radial gauges all share the gauges dictionary.
			this.Mappings.Add(ControlMappingKeys.XamBulletGraph, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamGauges.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamLinearGauge, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamGauges.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamRadialGauge, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamGauges.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamGrid, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamGrid.xaml"));
			// The standard framework controls get a separate dictionary rather than one tied to a
			// single control key.
			this.Mappings.Add(ControlMappingKeys.MsCoreControls, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.MSControls.Core.Implicit.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamRibbon, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.XamRibbon.xaml"));
			// The data chart dictionary is also reused further down by the doughnut, funnel and
			// pie chart keys.
			this.Mappings.Add(ControlMappingKeys.XamDataChart, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamDataChart.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamRadialMenu, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamRadialMenu.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamBarcode, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamBarcode.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamCalendar, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamCalendar.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamTileManager, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamTileManager.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamGantt, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamGantt.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamColorPicker, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamColorPicker.xaml"));
			// All four slider keys, numeric and date-time, single and range, point at the same
			// slider dictionary.
			this.Mappings.Add(ControlMappingKeys.XamNumericSlider, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSlider.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDateTimeSlider, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSlider.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamNumericRangeSlider, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSlider.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDateTimeRangeSlider, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSlider.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDialogWindow, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamDialogWindow.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamSpellChecker, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSpellChecker.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDataTree, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamDataTree.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamTagCloud, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamTagCloud.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamOutlookBar, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamOutlookBar.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDockManager, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamDockManager.xaml"));
			// The tab control is mapped to the general WPF dictionary, which the carousel list box
			// and carousel panel also use below.
			this.Mappings.Add(ControlMappingKeys.XamTabControl, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.WPF.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamPivotGrid, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamPivotGrid.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamPivotDataSlicer, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamPivotDataSlicer.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamFormulaEditor, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamFormulaEditor.xaml"));
			// The zoombar and the overview-plus-detail pane both map to a DataVisualization
			// dictionary rather than to a file of their own.
			this.Mappings.Add(ControlMappingKeys.XamZoombar, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.DataVisualization.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamOverviewPlusDetailPane, ThemeBase.BuildLocationString(assembly, @"Themes\IG.DataVisualization.xaml"));
			// The masked, numeric and currency input keys share the masked input dictionary.
			// Date-time input, on the next line but two, has a separate file.
			this.Mappings.Add(ControlMappingKeys.XamMaskedInput, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamMaskedInput.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamNumericInput, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamMaskedInput.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamCurrencyInput, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamMaskedInput.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDateTimeInput, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamDateTimeInput.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamRichTextEditor, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamRichTextEditor.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamMonthCalendar, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamEditors.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamSyntaxEditor, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSyntaxEditor.xaml"));
			// These three chart keys reuse the data chart dictionary, so restyling the data chart
			// affects them too.
			this.Mappings.Add(ControlMappingKeys.XamDoughnutChart, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamDataChart.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamFunnelChart, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamDataChart.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamPieChart, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamDataChart.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamSparkline, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSparkline.xaml"));
			// The carousel list box and carousel panel reuse the general WPF dictionary already
			// used by the tab control.
			this.Mappings.Add(ControlMappingKeys.XamCarouselListBox, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.WPF.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamCarouselPanel, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.WPF.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDiagram, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamDiagram.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamSpreadsheet, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSpreadsheet.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamPropertyGrid, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamPropertyGrid.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamTimeline, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamTimeline.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamTreemap, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamTreemap.xaml"));
			// The treemap node key uses the treemap's own dictionary, so both the treemap and its
			// nodes are styled from one file.
			this.Mappings.Add(ControlMappingKeys.TreemapNode, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamTreemap.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamGeographicMap, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamGeographicMap.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamMap, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamMap.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamNetworkNode, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamNetworkNode.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamOrgChart, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamOrgChart.xaml"));
			// The date navigator, day, month, Outlook calendar and schedule views all resolve to
			// the one schedule dictionary.
			this.Mappings.Add(ControlMappingKeys.XamDateNavigator, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSchedule.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamDayView, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSchedule.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamMonthView, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSchedule.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamOutlookCalendarView, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSchedule.xaml"));
			this.Mappings.Add(ControlMappingKeys.XamScheduleView, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.xamSchedule.xaml"));
			// The OLAP pie chart and the OLAP X axis share one dictionary, separate from the data
			// chart file used by the other charts.
			this.Mappings.Add(ControlMappingKeys.XamOlapPieChart, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.OlapCharts.xaml"));
			this.Mappings.Add(ControlMappingKeys.OlapXAxis, ThemeBase.BuildLocationString(assembly, @"Themes\Ig.OlapCharts.xaml"));
		}

		#endregion //Overrides
	}
}
