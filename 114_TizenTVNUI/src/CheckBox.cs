namespace Tizen.TV.NUI
{
    /// <summary>
    /// A check box: a selection that checks and unchecks each time it is selected.
    /// </summary>
    public class CheckBox : Selection
    {
        public CheckBox() : base()
        {
        }

        public CheckBox(string style) : base(style, "CheckBox")
        {
        }

        public CheckBox(Attributes attr) : base(attr, "CheckBox")
        {
        }

        protected override void OnSelected()
        {
            CheckState = !CheckState;
        }

        /// <summary>
        /// Attributes.
        /// </summary>
        public new class Attributes : Selection.Attributes
        {
            public Attributes() : base()
            {
            }

            public Attributes(Attributes attrs) : base(attrs)
            {
            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }
    }
}
