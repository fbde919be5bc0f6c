using System.IO;

namespace Skyhook.Tests
{
    /// <summary>
    /// A new empty folder under the system temp folder for one test's files.
    /// </summary>
    static class TestFolder
    {
        public static string Create()
        {
            string folder = Path.Combine(Path.GetTempPath(), "skyhook-tests", Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
