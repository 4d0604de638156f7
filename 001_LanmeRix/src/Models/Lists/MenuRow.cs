/*
 * A menu entry whose Id accepts a value of any enum type, plus a title and an icon.
 */
using System;

using Xamarin.Forms;

namespace LanmeRix.Models.Lists
{
    public class MenuRow
    {
        public Enum Id { get; set; }
        public string Title { get; set; }
        public ImageSource Icon { get; set; }
    }
}
