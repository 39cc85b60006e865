/*
 * Carries one KPI record made of event, category, value and service names. The constructor takes
 * them in the order event, category, value, service, which differs from the order the properties
 * are declared in, and every property stays writable afterwards.
 */
namespace Tizen.TV.Service.Wizard.Core.Dto
{
    internal class KpiData
    {
        public KpiData(string event_name,
            string category_name,
            string value_string,
            string service_name)
        {
            this.event_name = event_name;
            this.category_name = category_name;
            this.value_string = value_string;
            this.service_name = service_name;
        }

        public string category_name { get; set; }
        public string event_name { get; set; }
        public string value_string { get; set; }
        public string service_name { get; set; }
    }
}
