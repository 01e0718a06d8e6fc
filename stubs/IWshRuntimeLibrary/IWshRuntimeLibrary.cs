// Plain stand-in for the Windows Script Host object model (COM library IWshRuntimeLibrary,
// wshom.ocx), which exists only on Windows. It holds only the members MultiMediaInstaller calls:
// a shortcut keeps the values set on it, and Save writes no shell link, as there is no Windows
// shell here.
namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcutClass();
        }
    }

    public interface IWshShortcut
    {
        string Arguments { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class WshShortcutClass : IWshShortcut
    {
        public string Arguments { get; set; }
        public string Description { get; set; }
        public string IconLocation { get; set; }
        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }

        public void Save()
        {
        }
    }
}
