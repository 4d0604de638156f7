/*
 * Contract that returns a list of items chosen by a version string.
 */
using System.Collections.Generic;

namespace LanmeRix.Models.Lists
{
    public interface IListItems<T>
    {
        IList<T> GetItems(string version);
    }
}
