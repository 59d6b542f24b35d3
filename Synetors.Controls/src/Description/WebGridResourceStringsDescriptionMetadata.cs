/*
 * Builds and registers the type description for the grid's resource-strings object. A static
 * dictionary maps each key to a type descriptor string, and Register hands that dictionary and a
 * factory for WebGridResourceStringsDescription to a TypeDescriptionContext under the name
 * WebGridResourceStrings. Register is the entry point: it calls EnsureMetadata, which fills the
 * dictionary through FillMetadata on first use and records it as seen in the given context. One
 * dictionary instance is shared by every context, so it is built once per process.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
  /// <summary>
  /// Holds only static state and static methods, so an instance carries nothing and callers go
  /// through Register.
  /// </summary>
  public class WebGridResourceStringsDescriptionMetadata
  {
    /// <summary>
    /// Shared table from key to type descriptor. It is null until the first EnsureMetadata call,
    /// and after that the same instance is passed to every context's Register.
    /// </summary>
    private static Dictionary<string, string> _metadata;
    /// <summary>
    /// Two separate guards work here. The null check builds the table once for the process.
    /// HasMetadata and MarkSeen track, for each context, whether this table has already been
    /// recorded, so marking happens at most once per context as long as HasMetadata reports what
    /// MarkSeen stored.
    /// </summary>
    private static void EnsureMetadata(TypeDescriptionContext context)
    {
      if (_metadata == null)
      {
        // The dictionary is assigned before it is filled. FillMetadata writes through the indexer,
        // so a repeated key overwrites the earlier value instead of throwing.
        _metadata = new Dictionary<string, string>();
        FillMetadata(_metadata);
      }
      // The context has already seen this table, so marking is skipped. Register still registers
      // the constructor and the metadata afterwards, because this return only leaves
      // EnsureMetadata.
      if (context.HasMetadata(_metadata))
      {
        return;
      }
      // Nothing else is registered after marking, because every property entry below is a plain
      // String and refers to no other described type.
      context.MarkSeen(_metadata);
    }
    /// <summary>
    /// Writes the type-level entries first, then one entry per resource key. A value is a kind
    /// name, optionally followed by a colon and an argument: the __packageNameWC entry, for
    /// example, is kind String with argument grids. Because the method is internal and takes its
    /// target dictionary as a parameter, it can also fill a dictionary other than _metadata.
    /// </summary>
    internal static void FillMetadata(Dictionary<string, string> metadata)
    {
      // Keys that begin with two underscores describe the type itself (qualified name, package,
      // import paths and flags) rather than a property.
      metadata["__qualifiedNameTS"] = "String:GridResourceStrings";
      metadata["__packageNameWC"] = "String:grids";
      metadata["__skipModuleRegisterWebComponents"] = "Boolean";
      // The override import path and the types import path differ only by the trailing /combined
      // segment.
      metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
      metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
      // __isPlainObject sits here beside __skipSuffix. There is no __tagNameWC entry, so no
      // element tag name is recorded for this type.
      metadata["__isPlainObject"] = "Boolean";
      metadata["__skipSuffix"] = "Boolean";
      // From here on, every key is a resource-string name and every value is the bare kind String
      // with no argument. The keys are grouped by grid feature: group-by area, empty-grid
      // messages, filter row and operators, summaries, Excel-style filter, advanced filter, hiding
      // and pinning, row editing, toolbar, snackbar, action strip, pivot and validation.
      metadata["Igx_grid_groupByArea_message"] = "String";
      metadata["Igx_grid_groupByArea_select_message"] = "String";
      metadata["Igx_grid_groupByArea_deselect_message"] = "String";
      metadata["Igx_grid_emptyFilteredGrid_message"] = "String";
      metadata["Igx_grid_emptyGrid_message"] = "String";
      metadata["Igx_grid_filter"] = "String";
      metadata["Igx_grid_filter_row_close"] = "String";
      metadata["Igx_grid_filter_row_reset"] = "String";
      metadata["Igx_grid_filter_row_placeholder"] = "String";
      metadata["Igx_grid_filter_row_boolean_placeholder"] = "String";
      metadata["Igx_grid_filter_row_date_placeholder"] = "String";
      metadata["Igx_grid_filter_row_time_placeholder"] = "String";
      metadata["Igx_grid_filter_operator_and"] = "String";
      metadata["Igx_grid_complex_filter"] = "String";
      metadata["Igx_grid_filter_operator_or"] = "String";
      // Operator labels for text, date and number conditions sit in one flat run. Their order has
      // no effect on lookup, since a Dictionary is keyed by name.
      metadata["Igx_grid_filter_contains"] = "String";
      metadata["Igx_grid_filter_doesNotContain"] = "String";
      metadata["Igx_grid_filter_startsWith"] = "String";
      metadata["Igx_grid_filter_endsWith"] = "String";
      metadata["Igx_grid_filter_equals"] = "String";
      metadata["Igx_grid_filter_doesNotEqual"] = "String";
      metadata["Igx_grid_filter_empty"] = "String";
      metadata["Igx_grid_filter_notEmpty"] = "String";
      metadata["Igx_grid_filter_null"] = "String";
      metadata["Igx_grid_filter_notNull"] = "String";
      metadata["Igx_grid_filter_before"] = "String";
      metadata["Igx_grid_filter_after"] = "String";
      metadata["Igx_grid_filter_at"] = "String";
      metadata["Igx_grid_filter_not_at"] = "String";
      metadata["Igx_grid_filter_at_before"] = "String";
      metadata["Igx_grid_filter_at_after"] = "String";
      metadata["Igx_grid_filter_today"] = "String";
      metadata["Igx_grid_filter_yesterday"] = "String";
      metadata["Igx_grid_filter_thisMonth"] = "String";
      metadata["Igx_grid_filter_lastMonth"] = "String";
      metadata["Igx_grid_filter_nextMonth"] = "String";
      metadata["Igx_grid_filter_thisYear"] = "String";
      metadata["Igx_grid_filter_lastYear"] = "String";
      metadata["Igx_grid_filter_nextYear"] = "String";
      metadata["Igx_grid_filter_greaterThan"] = "String";
      metadata["Igx_grid_filter_lessThan"] = "String";
      metadata["Igx_grid_filter_greaterThanOrEqualTo"] = "String";
      metadata["Igx_grid_filter_lessThanOrEqualTo"] = "String";
      metadata["Igx_grid_filter_true"] = "String";
      metadata["Igx_grid_filter_false"] = "String";
      metadata["Igx_grid_filter_all"] = "String";
      metadata["Igx_grid_filter_in"] = "String";
      metadata["Igx_grid_filter_notIn"] = "String";
      metadata["Igx_grid_filter_condition_placeholder"] = "String";
      // These are summary labels. The pivot aggregate keys further down use their own names, such
      // as avg rather than average, so each set is added on its own.
      metadata["Igx_grid_summary_count"] = "String";
      metadata["Igx_grid_summary_min"] = "String";
      metadata["Igx_grid_summary_max"] = "String";
      metadata["Igx_grid_summary_sum"] = "String";
      metadata["Igx_grid_summary_average"] = "String";
      metadata["Igx_grid_summary_earliest"] = "String";
      metadata["Igx_grid_summary_latest"] = "String";
      // Excel-style filter labels. Several of them have a _short companion key, which is added as
      // a separate entry.
      metadata["Igx_grid_excel_filter_moving_left"] = "String";
      metadata["Igx_grid_excel_filter_moving_left_short"] = "String";
      metadata["Igx_grid_excel_filter_moving_right"] = "String";
      metadata["Igx_grid_excel_filter_moving_right_short"] = "String";
      metadata["Igx_grid_excel_filter_moving_header"] = "String";
      metadata["Igx_grid_excel_filter_sorting_asc"] = "String";
      metadata["Igx_grid_excel_filter_sorting_asc_short"] = "String";
      metadata["Igx_grid_excel_filter_sorting_desc"] = "String";
      metadata["Igx_grid_excel_filter_sorting_desc_short"] = "String";
      metadata["Igx_grid_excel_filter_sorting_header"] = "String";
      metadata["Igx_grid_excel_filter_clear"] = "String";
      metadata["Igx_grid_excel_custom_dialog_add"] = "String";
      metadata["Igx_grid_excel_custom_dialog_clear"] = "String";
      metadata["Igx_grid_excel_custom_dialog_header"] = "String";
      metadata["Igx_grid_excel_cancel"] = "String";
      metadata["Igx_grid_excel_apply"] = "String";
      metadata["Igx_grid_excel_search_placeholder"] = "String";
      metadata["Igx_grid_excel_select_all"] = "String";
      metadata["Igx_grid_excel_select_all_search_results"] = "String";
      metadata["Igx_grid_excel_add_to_filter"] = "String";
      metadata["Igx_grid_excel_blanks"] = "String";
      metadata["Igx_grid_excel_hide"] = "String";
      metadata["Igx_grid_excel_show"] = "String";
      metadata["Igx_grid_excel_pin"] = "String";
      metadata["Igx_grid_excel_unpin"] = "String";
      metadata["Igx_grid_excel_select"] = "String";
      metadata["Igx_grid_excel_deselect"] = "String";
      metadata["Igx_grid_excel_text_filter"] = "String";
      metadata["Igx_grid_excel_number_filter"] = "String";
      metadata["Igx_grid_excel_date_filter"] = "String";
      metadata["Igx_grid_excel_boolean_filter"] = "String";
      metadata["Igx_grid_excel_currency_filter"] = "String";
      metadata["Igx_grid_excel_custom_filter"] = "String";
      metadata["Igx_grid_excel_no_matches"] = "String";
      metadata["Igx_grid_excel_matches_count"] = "String";
      metadata["Igx_grid_advanced_filter_title"] = "String";
      metadata["Igx_grid_advanced_filter_from_label"] = "String";
      metadata["Igx_grid_advanced_filter_and_group"] = "String";
      metadata["Igx_grid_advanced_filter_or_group"] = "String";
      metadata["Igx_grid_advanced_filter_end_group"] = "String";
      metadata["Igx_grid_advanced_filter_create_and_group"] = "String";
      metadata["Igx_grid_advanced_filter_create_or_group"] = "String";
      metadata["Igx_grid_advanced_filter_and_label"] = "String";
      metadata["Igx_grid_advanced_filter_or_label"] = "String";
      metadata["Igx_grid_advanced_filter_add_condition"] = "String";
      metadata["Igx_grid_advanced_filter_add_condition_root"] = "String";
      metadata["Igx_grid_advanced_filter_add_group"] = "String";
      metadata["Igx_grid_advanced_filter_add_group_root"] = "String";
      metadata["Igx_grid_advanced_filter_ungroup"] = "String";
      metadata["Igx_grid_advanced_filter_delete"] = "String";
      metadata["Igx_grid_advanced_filter_delete_filters"] = "String";
      metadata["Igx_grid_advanced_filter_initial_text"] = "String";
      metadata["Igx_grid_advanced_filter_column_placeholder"] = "String";
      metadata["Igx_grid_advanced_filter_value_placeholder"] = "String";
      metadata["Igx_grid_advanced_filter_query_value_placeholder"] = "String";
      metadata["Igx_grid_advanced_filter_switch_group"] = "String";
      metadata["Igx_grid_advanced_filter_dialog_title"] = "String";
      metadata["Igx_grid_advanced_filter_dialog_message"] = "String";
      metadata["Igx_grid_advanced_filter_dialog_checkbox_text"] = "String";
      metadata["Igx_grid_advanced_filter_drop_ghost_text"] = "String";
      metadata["Igx_grid_advanced_filter_select_entity"] = "String";
      metadata["Igx_grid_advanced_filter_select_return_field_single"] = "String";
      metadata["Igx_grid_pinned_row_indicator"] = "String";
      metadata["Igx_grid_hiding_check_all_label"] = "String";
      metadata["Igx_grid_hiding_uncheck_all_label"] = "String";
      metadata["Igx_grid_pinning_check_all_label"] = "String";
      metadata["Igx_grid_pinning_uncheck_all_label"] = "String";
      metadata["Igx_grid_row_edit_btn_done"] = "String";
      metadata["Igx_grid_row_edit_btn_cancel"] = "String";
      metadata["Igx_grid_row_edit_text"] = "String";
      metadata["Igx_grid_toolbar_actions_filter_prompt"] = "String";
      metadata["Igx_grid_toolbar_pinning_button_tooltip"] = "String";
      metadata["Igx_grid_toolbar_hiding_button_tooltip"] = "String";
      metadata["Igx_grid_toolbar_pinning_title"] = "String";
      metadata["Igx_grid_toolbar_hiding_title"] = "String";
      metadata["Igx_grid_toolbar_advanced_filtering_button_tooltip"] = "String";
      metadata["Igx_grid_toolbar_advanced_filtering_button_label"] = "String";
      metadata["Igx_grid_toolbar_exporter_button_tooltip"] = "String";
      metadata["Igx_grid_toolbar_exporter_button_label"] = "String";
      metadata["Igx_grid_toolbar_exporter_excel_entry_text"] = "String";
      metadata["Igx_grid_toolbar_exporter_csv_entry_text"] = "String";
      metadata["Igx_grid_snackbar_addrow_label"] = "String";
      metadata["Igx_grid_snackbar_addrow_actiontext"] = "String";
      metadata["Igx_grid_actions_edit_label"] = "String";
      metadata["Igx_grid_actions_add_label"] = "String";
      metadata["Igx_grid_add_row_label"] = "String";
      metadata["Igx_grid_actions_add_child_label"] = "String";
      metadata["Igx_grid_actions_delete_label"] = "String";
      metadata["Igx_grid_actions_pin_label"] = "String";
      metadata["Igx_grid_actions_unpin_label"] = "String";
      metadata["Igx_grid_actions_jumpUp_label"] = "String";
      metadata["Igx_grid_actions_jumpDown_label"] = "String";
      // Pivot labels cover aggregate names, empty drop areas, drop chips and the selector panel.
      metadata["Igx_grid_pivot_date_dimension_total"] = "String";
      metadata["Igx_grid_pivot_aggregate_count"] = "String";
      metadata["Igx_grid_pivot_aggregate_min"] = "String";
      metadata["Igx_grid_pivot_aggregate_max"] = "String";
      metadata["Igx_grid_pivot_aggregate_sum"] = "String";
      metadata["Igx_grid_pivot_aggregate_avg"] = "String";
      metadata["Igx_grid_pivot_aggregate_date_latest"] = "String";
      metadata["Igx_grid_pivot_aggregate_date_earliest"] = "String";
      metadata["Igx_grid_pivot_aggregate_time_latest"] = "String";
      metadata["Igx_grid_pivot_aggregate_time_earliest"] = "String";
      metadata["Igx_grid_pivot_empty_row_drop_area"] = "String";
      metadata["Igx_grid_pivot_empty_column_drop_area"] = "String";
      metadata["Igx_grid_pivot_empty_filter_drop_area"] = "String";
      metadata["Igx_grid_pivot_empty_value_drop_area"] = "String";
      metadata["Igx_grid_pivot_row_drop_chip"] = "String";
      metadata["Igx_grid_pivot_column_drop_chip"] = "String";
      metadata["Igx_grid_pivot_filter_drop_chip"] = "String";
      metadata["Igx_grid_pivot_value_drop_chip"] = "String";
      metadata["Igx_grid_pivot_empty_message"] = "String";
      metadata["Igx_grid_pivot_selector_filters"] = "String";
      metadata["Igx_grid_pivot_selector_rows"] = "String";
      metadata["Igx_grid_pivot_selector_columns"] = "String";
      metadata["Igx_grid_pivot_selector_values"] = "String";
      metadata["Igx_grid_pivot_selector_panel_empty"] = "String";
      metadata["Igx_grid_required_validation_error"] = "String";
      metadata["Igx_grid_min_validation_error"] = "String";
      metadata["Igx_grid_max_validation_error"] = "String";
      metadata["Igx_grid_min_length_validation_error"] = "String";
      metadata["Igx_grid_max_length_validation_error"] = "String";
      metadata["Igx_grid_email_validation_error"] = "String";
      metadata["Igx_grid_pattern_validation_error"] = "String";
    }
    /// <summary>
    /// The order of calls matters. EnsureMetadata must run first, because until then _metadata is
    /// null and context.Register would receive null. The constructor and the metadata are
    /// registered on every call, even when the context has already seen the table.
    /// </summary>
    public static void Register(TypeDescriptionContext context)
    {
      EnsureMetadata(context);
      // Registers a factory rather than an instance, so each time the factory is invoked it
      // creates a new WebGridResourceStringsDescription.
      context.RegisterDescriptionConstructor("WebGridResourceStrings", () =>
      {
        return new WebGridResourceStringsDescription();
      });
      // Uses the same name as the constructor registration above, which pairs the factory with
      // this table.
      context.Register("WebGridResourceStrings", _metadata);
    }
    public WebGridResourceStringsDescriptionMetadata()
    {
    }
    /// <summary>
    /// This static constructor is empty and initializes nothing, so _metadata stays null until
    /// EnsureMetadata runs.
    /// </summary>
    static WebGridResourceStringsDescriptionMetadata()
    {
    }
  }
}
