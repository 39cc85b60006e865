/*
 * Applies NUI layout settings to a View through reflection, looking up members of the Tizen.NUI
 * assembly by name at run time instead of calling them directly. GetDummyLayout builds a
 * LinearLayout and sets its orientation and alignment from cached enum values. SetLayout installs
 * that object as the view's Layout, and RequestLayout later asks the installed layout object to
 * lay out again. The remaining methods read or write the size specification and layouting flags on
 * the view. Every public method returns quietly on a null view, and logs rather than throws when a
 * member is missing or reflection fails, so callers see failures only in the log and in the
 * getters' -1 results.
 */
using System;
using System.Reflection;
using System.Globalization;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Every member is static, and the cached enum values below are shared by all callers. A value
    /// resolved during one call is reused by later calls for any view.
    /// </summary>
    internal static class LayoutUtil
    {
        /**
         * Layout type enumeration.
         */
        public enum LayoutType
        {
            /// <summary>
            /// The switch has no case for this value, so the new layout keeps the orientation and
            /// alignment that the LinearLayout constructor gives it.
            /// </summary>
            DEFAULT,
            ALIGN_TOP_N_ORIENTATION_VERTICAL,
            ALIGN_TOP_N_ORIENTATOIN_HORIZONATL,
            ALIGN_CENTERHORIZONTAL_ORIENTATION_VERTICAL,
            ALIGN_CENTERHORIZONTAL_ORIENTATION_HORIZONTAL,
            /// <summary>
            /// Sets alignment only; orientation keeps the value the constructor gave it.
            /// </summary>
            ALIGN_TOP
        }

        /// <summary>
        /// Animation is only used to find the Tizen.NUI assembly; LinearLayout and its nested enums
        /// are then reached by name inside that assembly.
        /// </summary>
        private static readonly Assembly assembly = Assembly.GetAssembly(typeof(Tizen.NUI.Animation));
        /// <summary>
        /// These hold boxed enum values read from LinearLayout's nested Orientation and Alignment
        /// types. Each starts null, is filled by the first GetDummyLayout call that resolves it,
        /// and is then reused.
        /// </summary>
        private static object horizontal = null;
        private static object vertical = null;
        private static object top = null;
        private static object centerhorizontal = null;

        /// <summary>
        /// Returns a new LinearLayout configured for the requested type, or null if any step
        /// throws. A fresh instance is created on each call, so no two views share a layout object.
        /// </summary>
        private static object GetDummyLayout(LayoutType type)
        {
            object dummyLayoutObj = null;
            try
            {
                // CreateInstance returns null when the type name is not found. The next GetType
                // call on it then throws, and the catch returns null.
                dummyLayoutObj = assembly.CreateInstance("Tizen.NUI.LinearLayout");

                if(horizontal == null)
                {
                    // If the nested type is missing, the ?. leaves the cache null so the lookup is
                    // tried again on the next call. If the type exists but the named field does
                    // not, GetValue is called on null, throws, and the whole call returns null.
                    // Enum fields are static, so the instance passed to GetValue is ignored.
                    horizontal = dummyLayoutObj.GetType().GetNestedType("Orientation", BindingFlags.Public | BindingFlags.NonPublic)?.GetField("Horizontal").GetValue(dummyLayoutObj);
                }
                if (vertical == null)
                {
                    vertical = dummyLayoutObj.GetType().GetNestedType("Orientation", BindingFlags.Public | BindingFlags.NonPublic)?.GetField("Vertical").GetValue(dummyLayoutObj);
                }
                if (top == null)
                {
                    top = dummyLayoutObj.GetType().GetNestedType("Alignment", BindingFlags.Public | BindingFlags.NonPublic)?.GetField("Top").GetValue(dummyLayoutObj);
                }
                if (centerhorizontal == null)
                {
                    centerhorizontal = dummyLayoutObj.GetType().GetNestedType("Alignment", BindingFlags.Public | BindingFlags.NonPublic)?.GetField("CenterHorizontal").GetValue(dummyLayoutObj);
                }

                // Both properties must be found before anything is set. Otherwise the else branch
                // logs them, and control falls through to return the created but unconfigured
                // instance rather than null.
                PropertyInfo pOrientation = dummyLayoutObj.GetType().GetProperty("LinearOrientation", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty);
                PropertyInfo pAlignment = dummyLayoutObj.GetType().GetProperty("LinearAlignment", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty);

                if(pOrientation != null && pAlignment != null)
                {
                    switch(type)
                    {
                        // Example: ALIGN_TOP_N_ORIENTATION_VERTICAL sets LinearAlignment to the
                        // cached Top value and LinearOrientation to the cached Vertical value on
                        // the new instance.
                        case LayoutType.ALIGN_TOP_N_ORIENTATION_VERTICAL:
                            pAlignment.SetValue(dummyLayoutObj, top);
                            pOrientation.SetValue(dummyLayoutObj, vertical);
                            break;
                        case LayoutType.ALIGN_TOP_N_ORIENTATOIN_HORIZONATL:
                            pAlignment.SetValue(dummyLayoutObj, top);
                            pOrientation.SetValue(dummyLayoutObj, horizontal);
                            break;
                        case LayoutType.ALIGN_CENTERHORIZONTAL_ORIENTATION_VERTICAL:
                            pAlignment.SetValue(dummyLayoutObj, centerhorizontal);
                            pOrientation.SetValue(dummyLayoutObj, vertical);
                            break;
                        case LayoutType.ALIGN_CENTERHORIZONTAL_ORIENTATION_HORIZONTAL:
                            pAlignment.SetValue(dummyLayoutObj, centerhorizontal);
                            pOrientation.SetValue(dummyLayoutObj, horizontal);
                            break;
                        case LayoutType.ALIGN_TOP:
                            pAlignment.SetValue(dummyLayoutObj, top);
                            break;
                    }
                    return dummyLayoutObj;
                }
                else
                {
                    TNLog.E("orientation : " + pOrientation + ", alignment : " + pAlignment);
                }
            }
            catch (Exception e)
            {
                // Any failure lands here, including a SetValue whose value does not match the
                // property type, and the method returns null.
                TNLog.E(e.Message);
                dummyLayoutObj = null;
            }
            return dummyLayoutObj;
        }

        /// <summary>
        /// Replaces the view's Layout property with a newly built layout for the given type.
        /// </summary>
        public static void SetLayout(View view, LayoutType type)
        {
            if(view == null)
                return;

            try
            {
                // Both public and non-public instance properties are searched, so the setter is
                // reached whatever its accessibility.
                PropertyInfo pInfo = view.GetType().GetProperty("Layout", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

                if(pInfo != null)
                {
                    object dummyLayoutObj = GetDummyLayout(type);

                    // Whatever GetDummyLayout returns is assigned, including null when building
                    // the layout failed.
                    pInfo.SetValue(view, GetDummyLayout(type));
                    return;
                }
                else
                {
                    TNLog.E("SetLayout po is null");
                }
            }
            catch (Exception ex)
            {
                TNLog.E(ex.Message);
            }
        }

        /// <summary>
        /// Triggers a new layout pass by calling RequestLayout on the object currently held in the
        /// view's Layout property. The method is found by name on that object's runtime type.
        /// </summary>
        public static void RequestLayout(View view)
        {
            if (view == null)
                return;

            try
            {
                PropertyInfo po = view.GetType().GetProperty("Layout", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
                if(po != null)
                {
                    // If the view has no layout, the ?. yields a null method and the else branch
                    // logs instead of invoking.
                    MethodInfo mi = po.GetValue(view)?.GetType().GetMethod("RequestLayout", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                    if(mi != null)
                    {
                        TNLog.E(mi.ToString());
                        // Invoke passes no arguments, so a RequestLayout that takes parameters
                        // would throw here and the catch would log it.
                        mi.Invoke(po.GetValue(view), null);
                    }
                    else
                    {
                        TNLog.E("RequestLayout mi is null");
                    }
                }
                else
                {
                    TNLog.E("RequestLayout po is null");
                }
            }
            catch (Exception ex)
            {
                TNLog.E(ex.Message);
            }
        }

        public static void SetLayoutingRequired(View view, bool required)
        {
            if (view == null)
                return;

            try
            {
                // Unlike SetLayout, only non-public instance properties are searched here. A
                // public LayoutingRequired property would not be found, and the else branch would
                // log.
                PropertyInfo po = view.GetType().GetProperty("LayoutingRequired", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty);
                if (po != null)
                {
                    po.SetValue(view, required);
                }
                else
                {
                    TNLog.E("SetLayoutingRequired po is null");
                }
            }
            catch (Exception ex)
            {
                TNLog.E(ex.Message);
            }
        }

        /// <summary>
        /// Writes a fixed height into a non-public view property. The value is passed as a boxed
        /// int, so the property must accept int; otherwise SetValue throws and the error is logged.
        /// </summary>
        public static void SetLayoutHeightSpecificationFixed(View view, int value)
        {
            if (view == null)
                return;

            try
            {
                PropertyInfo po = view.GetType().GetProperty("LayoutHeightSpecificationFixed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty);
                if (po != null)
                {
                    po.SetValue(view, value);
                }
                else
                {
                    TNLog.E("SetLayoutHeightSpecificationFixed po is null");
                }
            }
            catch (Exception ex)
            {
                TNLog.E(ex.Message);
            }
        }

        /// <summary>
        /// Returns the view's fixed height. It returns -1 when the view is null, the property is
        /// missing, the value is null, or reflection throws.
        /// </summary>
        public static int GetLayoutHeightSpecificationFixed(View view)
        {
            if (view == null)
                return -1;

            try
            {
                PropertyInfo po = view.GetType().GetProperty("LayoutHeightSpecificationFixed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);
                if (po != null)
                {
                    if (po.GetValue(view) != null)
                    {
                        int val = 0;
                        // The value is converted through its text rather than cast, so any type
                        // whose ToString gives an integer works. For example, a stored 300 becomes
                        // "300" and then 300. If parsing fails, TryParse sets val to 0, and 0 is
                        // returned rather than -1.
                        _ = int.TryParse(po.GetValue(view).ToString(), NumberStyles.Integer, CultureInfo.CurrentCulture, out val);

                        return val;
                    }
                    else
                        return -1;
                }
                else
                {
                    TNLog.E("GetLayoutHeightSpecificationFixed po is null");
                }
            }
            catch (Exception ex)
            {
                TNLog.E(ex.Message);
            }
            return -1;
        }

        /// <summary>
        /// Width counterpart of SetLayoutHeightSpecificationFixed, with the same int requirement
        /// and the same logging on failure.
        /// </summary>
        public static void SetLayoutWidthSpecificationFixed(View view, int value)
        {
            if (view == null)
                return;

            try
            {
                PropertyInfo po = view.GetType().GetProperty("LayoutWidthSpecificationFixed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty);
                if (po != null)
                {
                    po.SetValue(view, value);
                }
                else
                {
                    TNLog.E("SetLayoutWidthSpecificationFixed po is null");
                }
            }
            catch (Exception ex)
            {
                TNLog.E(ex.Message);
            }
        }

        /// <summary>
        /// Width counterpart of GetLayoutHeightSpecificationFixed: -1 on every failure path, and 0
        /// when the value's text is not an integer.
        /// </summary>
        public static int GetLayoutWidthSpecificationFixed(View view)
        {
            if (view == null)
                return -1;

            try
            {
                PropertyInfo po = view.GetType().GetProperty("LayoutWidthSpecificationFixed", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);
                if (po != null)
                {
                    if (po.GetValue(view) != null)
                    {
                        int val = 0;
                        _ = int.TryParse(po.GetValue(view).ToString(), NumberStyles.Integer, CultureInfo.CurrentCulture, out val);

                        return val;
                    }
                    else
                        return -1;
                }
                else
                {
                    TNLog.E("GetLayoutWidthSpecificationFixed po is null");
                }
            }
            catch (Exception ex)
            {
                TNLog.E(ex.Message);
            }
            return -1;
        }

        /// <summary>
        /// Sets height to wrap content by writing -2 to LayoutHeightSpecification. The match-parent
        /// variant writes -1 to the same property, so these two numbers are what separate the two
        /// modes.
        /// </summary>
        public static void SetLayoutHeightSpecificationAsWrapConent(View view)
        {
            if (view == null)
                return;

            try
            {
                PropertyInfo po = view.GetType().GetProperty("LayoutHeightSpecification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty);
                if (po != null)
                {
                    po.SetValue(view, -2);
                }
                else
                {
                    TNLog.E("SetLayoutHeightSpecificationAsWrapConent po is null");
                }
            }
            catch (Exception ex)
            {
                TNLog.E(ex.Message);
            }
        }

        /// <summary>
        /// Writes -1 to LayoutHeightSpecification for match parent. Only non-public properties are
        /// searched, as in the wrap-content setter.
        /// </summary>
        public static void SetLayoutHeightSpecificationAsMatchParent(View view)
        {
            if (view == null)
                return;

            try
            {
                PropertyInfo po = view.GetType().GetProperty("LayoutHeightSpecification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty);
                if (po != null)
                {
                    po.SetValue(view, -1);
                }
                else
                {
                    TNLog.E("SetLayoutHeightSpecificationAsMatchParent po is null");
                }
            }
            catch (Exception ex)
            {
                TNLog.E(ex.Message);
            }
        }

        /// <summary>
        /// Uses the same -2 value as the height wrap-content setter, applied to
        /// LayoutWidthSpecification. Success is also written to the log.
        /// </summary>
        public static void SetLayoutWidthSpecificationAsWrapContent(View view)
        {
            if (view == null)
                return;

            try
            {
                PropertyInfo po = view.GetType().GetProperty("LayoutWidthSpecification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty);
                if (po != null)
                {
                    po.SetValue(view, -2);
                    TNLog.E("SetLayoutWidthSpecification : WrapContent");
                }
                else
                {
                    TNLog.E("SetLayoutWidthSpecificationAsWrapContent po is null");
                }
            }
            catch (Exception ex)
            {
                TNLog.E(ex.Message);
            }
        }

        /// <summary>
        /// Writes -1 to LayoutWidthSpecification, matching the height match-parent setter. Success
        /// is logged as well.
        /// </summary>
        public static void SetLayoutWidthSpecificationAsMatchParent(View view)
        {
            if (view == null)
                return;

            try
            {
                PropertyInfo po = view.GetType().GetProperty("LayoutWidthSpecification", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty);
                if (po != null)
                {
                    po.SetValue(view, -1);
                    TNLog.E("SetLayoutWidthSpecification : MatchParent");
                }
                else
                {
                    TNLog.E("SetLayoutWidthSpecificationAsMatchParent po is null");
                }
            }
            catch (Exception ex)
            {
                TNLog.E(ex.Message);
            }
        }
    }
}
