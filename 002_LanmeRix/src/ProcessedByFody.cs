/// <summary>
/// Holds the Fody and Realm weaver version strings as internal constants.
/// </summary>
internal class ProcessedByFody
{
    internal const string FodyVersion = "2.4.6.0";
    internal const string RealmWeaver = "3.0.0.0";
}
