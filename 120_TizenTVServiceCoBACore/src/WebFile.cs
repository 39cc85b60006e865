/*
 * Pairs a URL with an optional magic key string.
 */
namespace Tizen.TV.Service.CoBA.Core
{
    internal sealed class WebFile
    {
        public string url;
        public string magickey;

        public WebFile(string _url, string _magickey = "")
        {
            url = _url; magickey = _magickey;
        }
    }
}
