using System;
using System.IO;
using System.Windows.Forms;

namespace Testap_PC
{
    internal static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            //防止程式開啟兩次才開始執行
            int openCount = 0;
            foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcesses())
            {
                // The running instance is counted too, and names are compared without the ".exe"
                // extension.
                if (process.ProcessName.ToLower() == "testap-pc") openCount++;
            }

            // A count of 1 means this process is the only instance.
            if (openCount <= 1)
            {
                try
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    frmCheckUpdate frmNew = new frmCheckUpdate();
                    Application.Run(frmNew);
                    // The login window opens only when the update window closed in UpdateFinish.
                    // In any other state the program ends.
                    if (frmNew.currentStatus == frmCheckUpdate.UPDATE_STATUS.UpdateFinish)
                        Application.Run(new frmLogin());
                }
                catch (Exception ex)
                {
                    // Only the message is logged, not the stack trace. If writing the log fails,
                    // that exception leaves Main.
                    System.IO.File.AppendAllLines(System.Windows.Forms.Application.StartupPath + "\\LOG_Error.TXT", new string[] { DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "：" + Environment.NewLine + ex.Message + Environment.NewLine });
                }
                
            }
            else
            {
                //已經開啟 Testap-PC
                MessageBox.Show(TORSALIO.Common.ClsPublic.str_IsOpen, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
