using System.Diagnostics;

namespace ContourLibrary.Extension
{
    /// <summary>
    /// Writes diagnostic lines to the debug output.
    /// </summary>
    internal static class DebugUtility
    {
        internal static void WriteLine(string message)
        {
            Debug.WriteLine(message);
        }
    }
}
