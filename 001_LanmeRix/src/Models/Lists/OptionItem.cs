/*
 * A key and value pair for a selectable option.
 */
namespace LanmeRix.Models.Lists
{
    public class OptionItem
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
