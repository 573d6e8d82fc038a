/// <summary>
/// Holds the application version string as a compile-time constant.
/// </summary>
internal static class AssemblyInfoGlobal
{
    public const string VERSION = "16.5.1.0";
}
