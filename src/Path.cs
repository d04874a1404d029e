/// <summary>
/// Save file names, appended to Application.persistentDataPath. Kept in the global namespace, so
/// that Path.control resolves here rather than to System.IO.Path.
/// </summary>
public static class Path
{
    public static string control = "/control.json";
    public static string information = "/information.json";
}
