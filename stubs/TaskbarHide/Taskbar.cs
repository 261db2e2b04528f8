// Stand-in for the TaskbarHide library (hides the Windows taskbar), which can't be had here.
// There is no Windows taskbar on this machine: Show and Hide change nothing.
namespace TaskbarHide
{
    public static class Taskbar
    {
        public static void Show()
        {
        }

        public static void Hide()
        {
        }
    }
}
