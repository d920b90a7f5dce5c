/*
 * Stand-in for the Windows Script Host COM server (IWshRuntimeLibrary), which these machines lack.
 * CreateShortcut returns a shortcut whose Save writes the properties the callers set to the .lnk
 * path as a small text file (name=value lines); it is not a Windows shell link.
 */
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string FullName { get; }
        string TargetPath { get; set; }
        string Arguments { get; set; }
        string Description { get; set; }
        string Hotkey { get; set; }
        string IconLocation { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut { FullName = pathLink };
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        public string FullName { get; set; }
        public string TargetPath { get; set; }
        public string Arguments { get; set; }
        public string Description { get; set; }
        public string Hotkey { get; set; }
        public string IconLocation { get; set; }
        public string WorkingDirectory { get; set; }
        public int WindowStyle { get; set; } = 1;

        public void Save()
        {
            File.WriteAllLines(FullName, new[]
            {
                "TargetPath=" + TargetPath, "Arguments=" + Arguments, "Description=" + Description,
                "Hotkey=" + Hotkey, "IconLocation=" + IconLocation, "WorkingDirectory=" + WorkingDirectory,
                "WindowStyle=" + WindowStyle
            });
        }
    }
}
