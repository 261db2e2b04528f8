// Stand-in for UPDATE.exe, the product's updater, which can't be had here. frmCheckUpdate starts
// it from the program's folder when the service has a newer version; it installs nothing and only
// notes in update.log, in the working folder it was started in, that it was started.
using System;
using System.IO;

namespace UPDATE
{
    internal static class Program
    {
        private static void Main()
        {
            File.AppendAllText("update.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " UPDATE stand-in started; nothing installed" + Environment.NewLine);
        }
    }
}
