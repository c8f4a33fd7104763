/*
 * Supplies the command-line prompt and option texts as static string properties, each mapped by a
 * fixed row index into one three-column table of key, English text and alternate text. Every
 * property calls GetString with its own name and index. That method picks the English column, or
 * the alternate one when English is false and the cell is non-empty. The table's row order is the
 * only link between a property and its text, so rows and indexes must move together.
 */
namespace valvilin
{
    class mcprompt
    {
        /// <summary>
        /// Static and shared by all callers; since every alternate cell is empty, false still
        /// produces the English texts.
        /// </summary>
        internal static bool English = true;

        /// <summary>
        /// Rows are matched to properties by position only; column 0 is never read. Adding a row
        /// anywhere but the end shifts every later index, and the properties below would then
        /// return the wrong texts.
        /// </summary>
        internal static string[,] strings = new string[,] {
            {"(Between_Curves)", "Between_Curves",""},
            {"(By_Name)", " by name","" },
            {"(Climb)", "´Climb","" },
            {"(ContourReMachining)", "Contour re-machining", ""},
            {"(Conventional)", "Conventional","" },
            {"(Curve_side_and_direction)", "Curve side and direction","" },
            {"(Five_axis_Head_Head)", "5-axis Head-Head","" },
            {"(Five_axis_Rotary_Head)", "5-axis Rotary-Head","" },
            {"(Five_axis_Table_Head)", "5-axis Table-Head","" },
            {"(Five_axis_Trunion)", "5-axis Trunion","" },
            {"(Four_axis)", "4-axis","" },
            {"(Lead_in)", "Lead in","" },
            {"(Lead_out)", "Lead out","" },
            {"(Linear)", "Linear","" },
            {"(No)", "No", ""},
            {"(On_Curve)", "On Curve","" },
            {"(Pick_depth)", "Pick depth","" },
            {"(Pick_height)", "Pick height","" },
            {"(Pick_level)", "Pick level","" },
            {"(Pick_Line)", "Pick Line","" },
            {"(Pick_Line_for_Max_Angle_limit)", "Pick Line for Max Angle limit","" },
            {"(Pick_Line_for_Min_Angle_limit)", "Pick Line for Min Angle limit","" },
            {"(Profiling_option)", "Profiling option","" },
            {"(Select_Circles_Edgecurves_or_Points)", "Select Circles, Edge Curves or Points","" },
            {"(Select_circles_or_edge_curves)", "Select circles or edge curves","" },
            {"(Select_closed_region_curves)", "Select closed region curves","" },
            {"(Select_curves)", "Select curves","" },
            {"(Select_direction)", "Select direction","" },
            {"(Select_drive_surface)", "Select drive surface","" },
            {"(Select_drive_surface_direction)", "Select drive surface direction","" },
            {"(Select_edge_curves)", "Select edge curves","" },
            {"(Select_model_for_toolpath_calculation)", "Select model for toolpath calculation","" },
            {"(Select_object_for_indexed_direction)", "Select object for indexed direction","" },
            {"(Select_rotary_axis)", "Select rotary axis","" },
            {"(Select_rotary_axis_and_spindle_axis)", "Select rotary axis and spindle axis","" },
            {"(Select_spindle_axis)", "Select spindle axis","" },
            {"(Select_stock_model)", "Select stock model","" },
            {"(Select_Surfaces)", "Select Surfaces","" },
            {"(Select_toolpath)", "Select toolpath","" },
            {"(Select_trimming_curves)", "Select trimming curves","" },
            {"(Select_two_curves)", "Select two curves","" },
            {"(Select_Vectors)", "Select Vectors","" },
            {"(Set_axis_mode)", "Set axis mode","" },
            {"(Three_axis)", "3-axis","" },
            {"(Trimming_option)", "Trimming option","" },
            {"(Yes)", "Yes","" }
        };

        /// <summary>
        /// Returns refstr, the bare property name without parentheses, only when index does not
        /// pass the bound check.
        /// </summary>
        private static string GetString(string refstr, int index)
        {
            // Column 1 is chosen directly under English; otherwise column 2 is chosen unless it is
            // empty.
            if (index < strings.Length)
            {
                if (English)
                    return strings[index, 1];
                else
                {
                    // An empty alternate cell falls back to English, so rows need not all have an
                    // alternate text.
                    if (strings[index, 2] == "")
                        return strings[index, 1];

                    return strings[index, 2];
                }
            }

            // This fallback lets a property still return a readable name when its index fails the
            // bound check.
            return refstr;
        }

        internal static string Between_Curves {
            get {
                // Returns the table text as written, underscore included: "Between_Curves".
                return GetString("Between_Curves", 0);
            }
        }

        internal static string By_Name {
            get {
                // Returns " by name" with a leading space and lower-case start, so it can be
                // appended directly after another text.
                return GetString("By_Name", 1);
            }
        }

        internal static string Climb {
            get {
                // Returns the table text exactly as stored, including its first character.
                return GetString("Climb", 2);
            }
        }

        internal static string ContourReMachining {
            get {
                return GetString("ContourReMachining", 3);
            }
        }

        internal static string Conventional {
            get {
                return GetString("Conventional", 4);
            }
        }

        internal static string Curve_side_and_direction {
            get {
                return GetString("Curve_side_and_direction", 5);
            }
        }

        internal static string Five_axis_Head_Head {
            get {
                return GetString("Five_axis_Head_Head", 6);
            }
        }

        internal static string Five_axis_Rotary_Head {
            get {
                return GetString("Five_axis_Rotary_Head", 7);
            }
        }

        internal static string Five_axis_Table_Head {
            get {
                return GetString("Five_axis_Table_Head", 8);
            }
        }

        internal static string Five_axis_Trunion {
            get {
                return GetString("Five_axis_Trunion", 9);
            }
        }

        internal static string Four_axis {
            get {
                return GetString("Four_axis", 10);
            }
        }

        internal static string Lead_in {
            get {
                return GetString("Lead_in", 11);
            }
        }

        internal static string Lead_out {
            get {
                return GetString("Lead_out", 12);
            }
        }

        internal static string Linear {
            get {
                return GetString("Linear", 13);
            }
        }

        internal static string No {
            get {
                // Example: row 14 gives "No", and Yes at index 45 gives "Yes".
                return GetString("No", 14);
            }
        }

        internal static string On_Curve {
            get {
                return GetString("On_Curve", 15);
            }
        }

        internal static string Pick_depth {
            get {
                return GetString("Pick_depth", 16);
            }
        }

        internal static string Pick_height {
            get {
                return GetString("Pick_height", 17);
            }
        }

        internal static string Pick_level {
            get {
                return GetString("Pick_level", 18);
            }
        }

        internal static string Pick_Line {
            get {
                return GetString("Pick_Line", 19);
            }
        }

        internal static string Pick_Line_for_Max_Angle_limit {
            get {
                return GetString("Pick_Line_for_Max_Angle_limit", 20);
            }
        }

        internal static string Pick_Line_for_Min_Angle_limit {
            get {
                return GetString("Pick_Line_for_Min_Angle_limit", 21);
            }
        }

        internal static string Profiling_option {
            get {
                return GetString("Profiling_option", 22);
            }
        }

        internal static string Select_Circles_Edgecurves_or_Points {
            get {
                return GetString("Select_Circles_Edgecurves_or_Points", 23);
            }
        }

        internal static string Select_circles_or_edge_curves {
            get {
                return GetString("Select_circles_or_edge_curves", 24);
            }
        }

        internal static string Select_closed_region_curves {
            get {
                return GetString("Select_closed_region_curves", 25);
            }
        }

        internal static string Select_curves {
            get {
                return GetString("Select_curves", 26);
            }
        }

        internal static string Select_direction {
            get {
                return GetString("Select_direction", 27);
            }
        }

        internal static string Select_drive_surface {
            get {
                return GetString("Select_drive_surface", 28);
            }
        }

        internal static string Select_drive_surface_direction {
            get {
                return GetString("Select_drive_surface_direction", 29);
            }
        }

        internal static string Select_edge_curves {
            get {
                return GetString("Select_edge_curves", 30);
            }
        }

        internal static string Select_model_for_toolpath_calculation {
            get {
                return GetString("Select_model_for_toolpath_calculation", 31);
            }
        }

        internal static string Select_object_for_indexed_direction {
            get {
                return GetString("Select_object_for_indexed_direction", 32);
            }
        }

        internal static string Select_rotary_axis {
            get {
                return GetString("Select_rotary_axis", 33);
            }
        }

        internal static string Select_rotary_axis_and_spindle_axis {
            get {
                return GetString("Select_rotary_axis_and_spindle_axis", 34);
            }
        }

        internal static string Select_spindle_axis {
            get {
                return GetString("Select_spindle_axis", 35);
            }
        }

        internal static string Select_stock_model {
            get {
                return GetString("Select_stock_model", 36);
            }
        }

        internal static string Select_Surfaces {
            get {
                return GetString("Select_Surfaces", 37);
            }
        }

        internal static string Select_toolpath {
            get {
                return GetString("Select_toolpath", 38);
            }
        }

        internal static string Select_trimming_curves {
            get {
                return GetString("Select_trimming_curves", 39);
            }
        }

        internal static string Select_two_curves {
            get {
                return GetString("Select_two_curves", 40);
            }
        }

        internal static string Select_Vectors {
            get {
                return GetString("Select_Vectors", 41);
            }
        }

        internal static string Set_axis_mode {
            get {
                return GetString("Set_axis_mode", 42);
            }
        }

        internal static string Three_axis {
            get {
                return GetString("Three_axis", 43);
            }
        }

        internal static string Trimming_option {
            get {
                return GetString("Trimming_option", 44);
            }
        }

        internal static string Yes {
            get {
                // Index 45 is the final row; a new text appended to the table takes index 46 and
                // needs a property passing that number.
                return GetString("Yes", 45);
            }
        }

        /// <summary>
        /// Starts with an empty name and a null table; GetString uses the outer strings table and
        /// never reads these fields.
        /// </summary>
        internal class strmsg
        {
            public static string name = "";
            public static string[,] strings = null;
        }
    }
}
