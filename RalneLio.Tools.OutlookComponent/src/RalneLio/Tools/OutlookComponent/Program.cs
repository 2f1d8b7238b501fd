/*
 * Starts the application. It refuses to start when another copy is already running, and otherwise
 * shows the splash form and then, once that closes, the main window. The running-copy check
 * matches processes by this process's name. Under Mono it instead scans every process and counts
 * those with the same name, or those running mono with this program's file on their command line.
 * A failed check is logged and treated as finding no other copy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Logger;
using PrinoVex.Gadgets;

namespace RalneLio.Tools.OutlookComponent
{
    static class Program
    {
        /// <summary>
        /// Created with the class, so CheckIfAppRunning can log errors before any window exists.
        /// </summary>
        static ExceptionLogger m_LogObj = new ExceptionLogger("Program");
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main()
        {
            if (CheckIfAppRunning())
            {
                System.Configuration.Configuration objConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                // The Product key must be present: Settings returns null for a missing key, and
                // reading Value would then throw outside any try block.
                string strProductName = objConfig.AppSettings.Settings["Product"].Value;
                Util.ShowAlert("PrinoVex " + strProductName, "Another instance of the application is already running.", Choice.OK);
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Splash splashObj = new Splash();
                // Application.Run blocks until the splash form closes, and only then does the main
                // window get its own message loop on the next line.
                Application.Run(splashObj);
            Application.Run(new OutlookStyleUIView());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckIfAppRunning()
        {
            bool bReturn = false;

            try
            {
                //get current process count
                string strProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

                // The result includes the current process, so one match means no other copy.
                System.Diagnostics.Process[] pOpenFile = System.Diagnostics.Process.GetProcessesByName(strProcessName);
                // Under Mono another copy's process is named after the runtime, not the program, so
                // copies are found by this program's file on their command line.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    pOpenFile = Array.FindAll(System.Diagnostics.Process.GetProcesses(), p => IsThisProgramUnderMono(p, strProcessName));
                }

                // Example: with two copies running, the second copy finds two matches, shows the
                // alert and returns.
                if (pOpenFile.Length > 1)
                {
                    bReturn = true;
                }

            }
            catch (Exception e_Aexception)
            {
                m_LogObj.LogError("Program", "CheckIfAppRunning", e_Aexception);
            }

            return bReturn;
        }

        private static bool IsThisProgramUnderMono(System.Diagnostics.Process p_Process, string p_strProcessName)
        {
            try
            {
                if (p_Process.ProcessName == p_strProcessName)
                {
                    return true;
                }
                string strExeName = System.IO.Path.GetFileName(System.Reflection.Assembly.GetEntryAssembly().Location);
                // /proc/<id>/cmdline holds the arguments separated by NUL characters, and any
                // argument whose file name equals this program's file name marks a copy. Where
                // /proc cannot be read, the read throws and that process is not counted.
                return p_Process.ProcessName.StartsWith("mono")
                    && Array.Exists(System.IO.File.ReadAllText("/proc/" + p_Process.Id + "/cmdline").Split('\0'), a => System.IO.Path.GetFileName(a) == strExeName);
            }
            catch (Exception)
            {
                // A process that ended meanwhile, or one whose command line cannot be read, is not a copy.
                return false;
            }
        }
    }
}
