/*
 * Simple pair of an integer key and a text value, with no shared error fields.
 */
namespace LanmeRix.Models.NetworkResponses
{
    public class TypeMessage
    {
        public int Key { get; set; }
        public string Value { get; set; }
    }
}
