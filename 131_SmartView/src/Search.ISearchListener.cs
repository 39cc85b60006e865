namespace SmartView
{
    public partial class Search
    {
        /// <summary>
        /// What a search provider tells the search: it started or stopped, and a service was found
        /// or lost (or a TV was found over BLE only).
        /// </summary>
        public interface ISearchListener
        {
            void OnStart();

            void OnStop();

            void OnFound(Service service);

            void OnLost(Service service);

            void OnFoundOnlyBLE(string nameOfTV);
        }
    }
}
