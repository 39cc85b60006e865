/*
 * Declares two delegate types that compare two DotNetApp values and return an int.
 */
namespace AppInfoViewer
{
	public delegate int CompareAscendingDelegate(DotNetApp dotNetApp1, DotNetApp dotNetApp2);
	public delegate int CompareDescendingDelegate(DotNetApp dotNetApp1, DotNetApp dotNetApp2);
}
