/*
 * A list of menu rows with a heading fixed at construction, so the rows can be shown as one titled
 * group.
 */
using System.Collections.Generic;

namespace LanmeRix.Models.Lists
{
    public class NavigationGroup : List<MenuRow>
    {
        public string Title { get; }

        public NavigationGroup(string title)
        {
            Title = title;
        }
    }
}
