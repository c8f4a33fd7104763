/*
 * Supplies the user-facing message texts as static string properties, backed by one table whose
 * rows hold a parenthesised key, the English text and an alternate text. Each property passes its
 * own name and a fixed row index to GetString. That method returns the English column, or the
 * alternate column when English is false and that cell is non-empty. Row order and property
 * indexes must stay in step, because nothing in the code matches rows by key.
 */
namespace valvilin
{
    class mcmsg 
    {
        /// <summary>
        /// Static, so setting it switches the language for every caller at once. The alternate
        /// column is empty in every row, so false currently yields the same English texts.
        /// </summary>
        internal static bool English = true;

        /// <summary>
        /// Each row has three columns: key, English text, alternate text. Column 0 is never read by
        /// GetString; a row's position alone links it to a property. Inserting a row shifts every
        /// later index, so the properties below would return the wrong texts unless their indexes
        /// are renumbered.
        /// </summary>
        internal static string[,] strings = new string[,] {
            {"(Add_madCAM_group_to_Rhino_failed)", "Add madCAM group to Rhino failed", ""},
            {"(Add_madCAM_Layer_to_Rhino_failed)", "Add madCAM layer to Rhino failed", ""},
            {"(Add_toolpath_group_to_Rhino_failed)", "Add toolpath group to Rhino failed", ""},
            {"(Add_toolpath_layer_to_Rhino_failed)", "Add toolpath layer to Rhino failed", ""},
            {"(Add_toolpath_to_Rhino_failed)", "Add toolpath to Rhino failed!", ""},
            {"(Advanced_settings_are_not_editable)", "Advanced settings are not editable. This machine uses an external dll for the kinematics.", ""},
            {"(Allow_madCAM_to_check_for_update_on_the_Internet)", "Allow madCAM to check for update on the Internet?", ""},
            {"(already_exist)", " already exist! ", ""},
            {"(Check_Box_Enlarge)", "-Check if you need to enlarge the madCAM box to make room for reaching outside the model.", ""},
            {"(Check_Clipping_Planes)", "-Check if the Clipping Planes are out of reach.", ""},
            {"(Check_drive_surface_clipping_planes)", "-Check if the drive surface clipping planes are out of reach. (See drive surface clipping planes)", ""},
            {"(Check_drive_surface_options)", "-Check drive surface calculation height and depth. (See drive surface options)", ""},
            {"(Check_Previous_Toolpaths)", "-Check the visible toolpaths for rest model calculation.", ""},
            {"(Check_Reference_Tool)", "-Check size of reference tool.", ""},
            {"(Continue)", "Continue?", ""},
            {"(Do_you_really_want_to_delete)", "Do you really want to delete ", ""},
            {"(Do_you_want_to_replace_it)", "Do you want to replace it?", ""},
            {"(Error)", " Error!", ""},
            {"(No_drive_surface_brep_was_found_for_this_toolpath)", "No drive surface b-rep was found for this toolpath", ""},
            {"(No_drive_surface_was_found_for_this_toolpath)", "No drive surface was found for this toolpath.", ""},
            {"(No_drive_surface_was_saved_for_this_toolpath)", "No drive surface was saved for this toolpath", ""},
            {"(No_dual_contact_points_was_found)", "No dual contact points was found.", ""},
            {"(No_rest_material_was_found)", "No rest material was found.", ""},
            {"(questionsign)", "?", ""},
            {"(The_curve_or_edge_curve_that_belongs_to_this_tool_path_is_missing)", "The curve or edge curve that belongs to this tool path is missing!", ""},
            {"(The_drive_surface_is_invalid)", "The drive surface is invalid.", ""},
            {"(The_region_that_belongs_to_this_tool_path_is_missing)", "The region that belongs to this tool path is missing!", ""},
            {"(This_can_be_a_tool_path_from_a_previous_version_of)", "This can be a tool path from a previous version of ", ""},
            {"(This_command_is_under_construction)", "This command is under construction.", ""},
            {"(This_tool_path_appears_to_be_damaged)", "This tool path appears to be damaged.", ""},
            {"(This_tool_path_contains_no_parameters)", "This tool path contains no parameters.", ""},
            {"(This_tool_path_contains_no_valid_data_for_the_toolpath_method)", "This tool path contains no valid data for the toolpath method!", ""},
            {"(This_tool_path_contains_no_valid_search_path_to_the_cutter_tool)", "This tool path contains no valid search path to the cutter tool!", ""},
            {"(Unable_to_load_madCAM)", "Unable to load madCAM!", ""},
            {"(Unable_to_post_process_this_toolpath)", " Unable to post process this toolpath. ", ""},
            {"(Unable_to_read_madCAM_options)", "Unable to read madCAM options!", ""},
            {"(Unable_to_simulate_this_toolpath)", " Unable to simulate this toolpath. ", ""},
            {"(Unspecified_cutter_diameter)", "Unspecified cutter diameter", ""},
            {"(Unspecified_cutter_radius)", "Unspecified cutter radius!", ""},
            {"(Unspecified_drill_diameter)", "Unspecified drill diameter!", ""},
            {"(Unspecified_taper_angle)", "Unspecified taper angle!", ""},
            {"(Would_you_like_to_choose_a_new_one)", "Would you like to choose a new one?", ""},
            {"(The_stepover_is_too_large_compared_to_the_cutter_diameter)", "The stepover is too large compared to the cutter diameter", ""},
            {"(The_stepover_is_too_small_compared_to_the_cutter_diameter)", "The stepover is too small compared to the cutter diameter", ""},
            {"(Island_curves_has_to_be_closed_curves)", "Island curves has to be closed curves", ""},
            {"(Self_intersections_was_detected_on_one_or_more_curves)", "Self intersections was detected on one or more curves", ""},
            {"(Rhino_needs_to_be_restarted_for_the_theme_changes_to_fully_apply)", "Rhino needs to be restarted for the theme changes to fully apply to the madCAM plug-in.", ""  },
            {"(Would_you_like_to_restart_Rhino_now)", "Would you like to restart Rhino now?", "" },
            {"(Restart_Required)","Restart Required",""  },
        };

        /// <summary>
        /// refstr is returned only when index fails the bound check, so a caller then gets the bare
        /// property name, without the parentheses used in column 0.
        /// </summary>
        private static string GetString(string refstr, int index)
        {
            if (index < strings.Length)
            {
                // With English set, column 1 is returned without looking at column 2.
                if (English)
                    return strings[index, 1];
                else
                {
                    // An empty alternate cell falls back to English, so a partly filled alternate
                    // column still yields text for every row.
                    if (strings[index, 2] == "")
                        return strings[index, 1];

                    return strings[index, 2];
                }
            }

            return refstr;
        }

        internal static string Add_madCAM_group_to_Rhino_failed {
            get {
                // Example: index 0 gives "Add madCAM group to Rhino failed" whether English is
                // true or false, because its alternate cell is empty.
                return GetString("Add_madCAM_group_to_Rhino_failed", 0);
            }
        }

        internal static string Add_madCAM_Layer_to_Rhino_failed {
            get {
                return GetString("Add_madCAM_Layer_to_Rhino_failed", 1);
            }
        }

        internal static string Add_toolpath_group_to_Rhino_failed {
            get {
                return GetString("Add_toolpath_group_to_Rhino_failed", 2);
            }
        }

        internal static string Add_toolpath_layer_to_Rhino_failed {
            get {
                return GetString("Add_toolpath_layer_to_Rhino_failed", 3);
            }
        }

        internal static string Add_toolpath_to_Rhino_failed {
            get {
                return GetString("Add_toolpath_to_Rhino_failed", 4);
            }
        }

        internal static string Advanced_settings_are_not_editable {
            get {
                return GetString("Advanced_settings_are_not_editable", 5);
            }
        }

        internal static string Allow_madCAM_to_check_for_update_on_the_Internet {
            get {
                return GetString("Allow_madCAM_to_check_for_update_on_the_Internet", 6);
            }
        }

        internal static string already_exist {
            get {
                // The returned text keeps its leading and trailing spaces, so it can be
                // concatenated between other strings without adding separators.
                return GetString("already_exist", 7);
            }
        }

        internal static string Check_Box_Enlarge {
            get {
                return GetString("Check_Box_Enlarge", 8);
            }
        }

        internal static string Check_Clipping_Planes {
            get {
                return GetString("Check_Clipping_Planes", 9);
            }
        }

        internal static string Check_drive_surface_clipping_planes {
            get {
                return GetString("Check_drive_surface_clipping_planes", 10);
            }
        }

        internal static string Check_drive_surface_options {
            get {
                return GetString("Check_drive_surface_options", 11);
            }
        }

        internal static string Check_Previous_Toolpaths {
            get {
                return GetString("Check_Previous_Toolpaths", 12);
            }
        }

        internal static string Check_Reference_Tool {
            get {
                return GetString("Check_Reference_Tool", 13);
            }
        }

        internal static string Continue {
            get {
                // Example: row 14 gives "Continue?".
                return GetString("Continue", 14);
            }
        }

        internal static string Do_you_really_want_to_delete {
            get {
                return GetString("Do_you_really_want_to_delete", 15);
            }
        }

        internal static string Do_you_want_to_replace_it {
            get {
                return GetString("Do_you_want_to_replace_it", 16);
            }
        }

        internal static string Error {
            get {
                // The leading space is part of the text, so callers can append it directly to a
                // preceding word.
                return GetString("Error", 17);
            }
        }

        internal static string No_drive_surface_brep_was_found_for_this_toolpath {
            get {
                return GetString("No_drive_surface_brep_was_found_for_this_toolpath", 18);
            }
        }

        internal static string No_drive_surface_was_found_for_this_toolpath {
            get {
                return GetString("No_drive_surface_was_found_for_this_toolpath", 19);
            }
        }

        internal static string No_drive_surface_was_saved_for_this_toolpath {
            get {
                return GetString("No_drive_surface_was_saved_for_this_toolpath", 20);
            }
        }

        internal static string No_dual_contact_points_was_found {
            get {
                return GetString("No_dual_contact_points_was_found", 21);
            }
        }

        internal static string No_rest_material_was_found {
            get {
                return GetString("No_rest_material_was_found", 22);
            }
        }

        internal static string questionsign {
            get {
                // Row 23 holds a lone "?", returned as a separate string so it can be concatenated
                // after other texts.
                return GetString("questionsign", 23);
            }
        }

        internal static string The_curve_or_edge_curve_that_belongs_to_this_tool_path_is_missing {
            get {
                return GetString("The_curve_or_edge_curve_that_belongs_to_this_tool_path_is_missing", 24);
            }
        }

        internal static string The_drive_surface_is_invalid {
            get {
                return GetString("The_drive_surface_is_invalid", 25);
            }
        }

        internal static string The_region_that_belongs_to_this_tool_path_is_missing {
            get {
                return GetString("The_region_that_belongs_to_this_tool_path_is_missing", 26);
            }
        }

        internal static string This_can_be_a_tool_path_from_a_previous_version_of {
            get {
                // Ends with a trailing space, so a caller can append further text directly.
                return GetString("This_can_be_a_tool_path_from_a_previous_version_of", 27);
            }
        }

        internal static string This_command_is_under_construction {
            get {
                return GetString("This_command_is_under_construction", 28);
            }
        }

        internal static string This_tool_path_appears_to_be_damaged {
            get {
                return GetString("This_tool_path_appears_to_be_damaged", 29);
            }
        }

        internal static string This_tool_path_contains_no_parameters {
            get {
                return GetString("This_tool_path_contains_no_parameters", 30);
            }
        }

        internal static string This_tool_path_contains_no_valid_data_for_the_toolpath_method {
            get {
                return GetString("This_tool_path_contains_no_valid_data_for_the_toolpath_method", 31);
            }
        }

        internal static string This_tool_path_contains_no_valid_search_path_to_the_cutter_tool {
            get {
                return GetString("This_tool_path_contains_no_valid_search_path_to_the_cutter_tool", 32);
            }
        }

        internal static string Unable_to_load_madCAM {
            get {
                return GetString("Unable_to_load_madCAM", 33);
            }
        }

        internal static string Unable_to_post_process_this_toolpath {
            get {
                // Both ends carry spaces, like the other texts meant to sit between other pieces.
                return GetString("Unable_to_post_process_this_toolpath", 34);
            }
        }

        internal static string Unable_to_read_madCAM_options {
            get {
                return GetString("Unable_to_read_madCAM_options", 35);
            }
        }

        internal static string Unable_to_simulate_this_toolpath {
            get {
                return GetString("Unable_to_simulate_this_toolpath", 36);
            }
        }

        internal static string Unspecified_cutter_diameter {
            get {
                return GetString("Unspecified_cutter_diameter", 37);
            }
        }

        internal static string Unspecified_cutter_radius {
            get {
                return GetString("Unspecified_cutter_radius", 38);
            }
        }

        internal static string Unspecified_drill_diameter {
            get {
                return GetString("Unspecified_drill_diameter", 39);
            }
        }

        internal static string Unspecified_taper_angle {
            get {
                return GetString("Unspecified_taper_angle", 40);
            }
        }

        internal static string Would_you_like_to_choose_a_new_one {
            get {
                return GetString("Would_you_like_to_choose_a_new_one", 41);
            }
        }

        internal static string The_stepover_is_too_large_compared_to_the_cutter_diameter {
            get {
                // Index 42 follows the block of forty-two rows before it; its neighbours at 43, 44
                // and 45 keep the same one-to-one order.
                return GetString("The_stepover_is_too_large_compared_to_the_cutter_diameter", 42);
            }
        }

        internal static string The_stepover_is_too_small_compared_to_the_cutter_diameter {
            get {
                return GetString("The_stepover_is_too_small_compared_to_the_cutter_diameter", 43);
            }
        }

        internal static string Island_curves_has_to_be_closed_curves {
            get {
                return GetString("Island_curves_has_to_be_closed_curves", 44);
            }
        }

        internal static string Self_intersections_was_detected_on_one_or_more_curves {
            get {
                return GetString("Self_intersections_was_detected_on_one_or_more_curves", 45);
            }
        }
        internal static string Rhino_needs_to_be_restarted_for_the_theme_changes_to_fully_apply {
            get {
                // Rows 46 to 48 were added at the table's end, so none of the earlier indexes
                // moved.
                return GetString("Rhino_needs_to_be_restarted_for_the_theme_changes_to_fully_apply", 46);
            }
        }
        internal static string Would_you_like_to_restart_Rhino_now
        {
            get
            {
                return GetString("Would_you_like_to_restart_Rhino_now", 47);
            }
        }
        internal static string Restart_Required
        {
            get
            {
                // Index 48 is the last row, so any new text appended to the table takes index 49
                // and needs a property passing that number.
                return GetString("Restart_Required", 48);
            }
        }

        /// <summary>
        /// Holds a static name starting empty and a string table starting null; GetString reads the
        /// outer strings table, not these fields.
        /// </summary>
        internal class strmsg
        {
            public static string name = "";
            public static string[,] strings = null;
        }
    }
}
