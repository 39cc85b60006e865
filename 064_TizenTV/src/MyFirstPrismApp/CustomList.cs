/*
 * Gives a list of strings its own type name, adding nothing to List<string>.
 */
using System.Collections.Generic;

namespace MyFirstPrismApp
{
    public class CustomList : List<string>
    {
        public CustomList()
        {
        }
    }
}
