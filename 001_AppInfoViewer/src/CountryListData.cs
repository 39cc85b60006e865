/*
 * Maps a country-list reply onto objects: a root 'rsp' holds a status, a 'countriesList' of code
 * and name pairs, and the same ErrorData shape used by the app replies.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace AppInfoViewer
{
    /// <summary>
    /// The attributes bind the JSON keys, so the lowercase property names do not matter.
    /// </summary>
    internal class Counrty {
        [JsonProperty("countryCode")]
        public string countrycode {get; set;}
        
        [JsonProperty("countryName")]
        public string countryname {get; set;}
    }
    
    internal class CountryResList {
        [JsonProperty("stat")]
        public string Status { get; set; }

        [JsonProperty("countriesList")]
        public List<Counrty> CountryList {get; set;}

        [JsonProperty("err")]
        public ErrorData ErrorData {get; set;}
    }

    internal class CountryListResponse
    {
        [JsonProperty("rsp")]
        public CountryResList Response {get; set;}
    }
}
