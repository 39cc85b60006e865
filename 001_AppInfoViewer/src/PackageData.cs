/*
 * Holds a package id and its version string.
 */
namespace AppInfoViewer
{
    internal class PackageData
    {
        public string Id { get; set; }
        public string Version { get; set; }
    }
}
