/*
 * Carries the settings for one property animation: the views, property name, target value, an
 * optional time window and an optional curve. Copies get their own view list. FillParam fills only
 * the fields still unset from another instance, so a partial parameter can inherit defaults.
 */
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    internal class AnimationParameter
    {
        /// <summary>
        /// A call with no arguments binds here rather than to the optional-parameter constructor,
        /// so it starts with an empty, non-null view list.
        /// </summary>
        public AnimationParameter()
        {
            Animatees = new List<View>();
        }

        /// <summary>
        /// Copies the views into a new list, so editing or clearing the copy's views leaves the
        /// source untouched; with null input every field stays null.
        /// </summary>
        public AnimationParameter(AnimationParameter param = null)
        {
            if (param == null)
            {
                return;
            }

            Animatees = param.Animatees != null ? new List<View>(param.Animatees) : null;
            Property = param.Property;
            DestinationValue = param.DestinationValue;
            StartTime = param.StartTime;
            EndTime = param.EndTime;
            CurveType = param.CurveType;
        }

        public AnimationParameter Clone()
        {
            return new AnimationParameter(this);
        }

        /// <summary>
        /// Clears only this instance's own list; since copies hold separate lists, disposing a
        /// clone does not empty the original.
        /// </summary>
        public void Dispose()
        {
            Animatees?.Clear();
            DestinationValue = null;
        }

        /// <summary>
        /// Each field is taken from param only while it is still null here, so values already set
        /// win.
        /// </summary>
        public void FillParam(AnimationParameter param)
        {
            if (param == null)
            {
                return;
            }
            if (Animatees == null)
            {
                Animatees = new List<View>(param.Animatees);
            }

            if (Property == null)
            {
                Property = param.Property;
            }

            if (DestinationValue == null)
            {
                DestinationValue = param.DestinationValue;
            }

            if (StartTime == null)
            {
                StartTime = param.StartTime;
            }

            if (EndTime == null)
            {
                EndTime = param.EndTime;
            }

            if (CurveType == null)
            {
                CurveType = param.CurveType;
            }
        }

        public List<Tizen.NUI.BaseComponents.View> Animatees = null;
        public string Property = null;
        public object DestinationValue = null;
        public int? StartTime;
        public int? EndTime;
        public AnimationCurve? CurveType;
    }
}
