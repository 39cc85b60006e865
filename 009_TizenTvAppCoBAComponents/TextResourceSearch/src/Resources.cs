namespace Tizen.Tv.App.CoBA.Text.Search
{
    /// <summary>
    /// The search package's text table; ResourceSearch looks its keys up in the menu language.
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("Tizen.Tv.App.CoBA.Text.Search.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
