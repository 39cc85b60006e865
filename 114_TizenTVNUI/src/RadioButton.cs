using System;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
	///  This is a RadioButtonGroup component.
    /// </summary>
    public class RadioButtonGroup : SelectionGroup
    {
        /// <summary>
		/// Initialize RadioButtonGroup.
        /// </summary>
        public RadioButtonGroup()
        {

        }

        /// <summary>
        /// To get RadioButton with specific index.
        /// </summary>
        /// <param name="index">index of RadioButton.</param>
        /// <returns>The RadioButton with specific index..</returns>
        public RadioButton GetItemByIndex(int index)
        {
            // An out-of-range index throws. A non-RadioButton item gives null.
            return itemGroup[index] as RadioButton;
        }

        /// <summary>
        /// To Get RadioButton's ID. 
        /// </summary>
        /// <param name="id">RadioButton's ID.</param> 
        /// <returns>The RadioButton with specific id.</returns>
        public RadioButton GetItemById(int id)
        {
            foreach (RadioButton radio in itemGroup)
            {
                if (radio.Id == id)
                {
                    return radio;
                }
            }
            return null;
        }

        /// <summary>
        /// Add RadioButton.
        /// </summary>
        /// <param name="radio">RadioButton.</param>
        public void Add(RadioButton radio)
        {
            AddSelection(radio);
            // The back-reference is set after registration, so the button's ItemGroup only points
            // at a group that holds it.
            radio.ItemGroup = this;
        }

        /// <summary>
        /// Remove RadioButton.
        /// </summary>
        /// <param name="radio">RadioButton.</param>
        public void Remove(RadioButton radio)
        {
            RemoveSelection(radio);
            // Clearing the back-reference detaches the button, so it no longer points at this
            // group.
            radio.ItemGroup = null;
        }

        protected override void SelectionHandler(Selection selection)
        {
            RadioButton radio = selection as RadioButton;

            // A selection from outside this group must not clear this group's buttons.
            if (itemGroup.Contains(radio) == false)
            {
                TNLog.D("It is not in RadioButtonGroup");
                return;
            }

            // Every other button is unchecked, so at most the chosen one stays checked.
            foreach (RadioButton item in itemGroup)
            {
                if (item != radio)
                {
                    item.CheckState = false;
                }
            }
        }
    }

    /// <summary>
    /// This is a RadioButton component.
    /// And this class is inherited from Selection.
    /// </summary>
    public class RadioButton : Selection
    {
        private static RadioButton CreateInstance()
        {
            return new RadioButton();
        }

        static RadioButton()
        {

        }

        /// <summary>
        /// Initialize RadioButton.
        /// </summary>
        public RadioButton() : base()
        {
        }


        /// <summary>
        /// Init with style in toolkit's theme file.
        /// </summary>
        /// <param name="style">This value is defined in toolk's theme file.</param>
        public RadioButton(string style) : base(style, "RadioButton")
        {
            
        }

        /// <summary>
        /// Init with attributes.
        /// </summary>
        /// <param name="attr">Attributions.</param>
        public RadioButton(Attributes attr = null) : base(attr, "RadioButton")
        {
            
        }

        /// <summary>
        /// RadioButtonGroup.
        /// </summary>
        public RadioButtonGroup ItemGroup
        {
            // This returns null when the button belongs to no group or to a group that is not a
            // RadioButtonGroup.
            get { return itemGroup as RadioButtonGroup; }
            internal set { itemGroup = value; }
        }

        protected override void OnSelected()
        {
            TNLog.D("ProcessSelect current check state = " + CheckState.ToString());
            // Selecting a checked radio button leaves it checked. A radio button cannot be cleared
            // by selecting it again.
            if (CheckState == false)
            {
                CheckState = true;
                PlayClickMotion();
            }
        }

        #region Attributes

        /// <summary>
        /// Attributes.
        /// </summary>
        public new class Attributes : Selection.Attributes
        {
            /// <summary>
            /// Init.
            /// </summary>
            public Attributes() : base()
            {

            }

            /// <summary>
            /// Init with existed attributes.
            /// </summary>
            /// <param name="attrs">existed existed attributes.</param>
            public Attributes(Attributes attrs) : base(attrs)
            {

            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }

            #endregion Attributes
        }
    }
}
