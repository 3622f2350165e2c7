// Stand-in for IWshRuntimeLibrary, the Windows Script Host COM interop (wshom.ocx) that
// FileWindowInfo.pressEnter uses to read .LNK shortcuts. No package serves it; only the
// members the program calls are declared. Windows-only: the shell object exists only there.
namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public interface IWshShortcut
    {
        /// <summary>
        /// Only getters here; the interop IWshShortcut also lets these three properties be set.
        /// </summary>
        string TargetPath { get; }
        string Arguments { get; }
        string WorkingDirectory { get; }
    }
}
