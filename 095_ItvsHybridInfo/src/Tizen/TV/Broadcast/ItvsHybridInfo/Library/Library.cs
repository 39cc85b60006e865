/*
 * Supplies the compile-time path of the native hybrid info library for DllImport.
 */
namespace Tizen.TV.Broadcast.ItvsHybridInfo.Library
{
internal class Library
{
    const string postfix = ".so.0.1.0";
    public const string ItvsHybridInfoLibFile = @"/usr/lib/libitvs-hybrid-info" + postfix;

    public Library()
    {
    }
}
}
