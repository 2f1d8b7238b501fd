using System.Reflection;
using System.Windows.Forms;

namespace SysMessaging.Lib.Common
{
    /// <summary>
    /// Extensions shared by the program's controls.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Turns on double buffering for a control from outside it: DoubleBuffered is protected on
        /// Control, so it is set through reflection.
        /// </summary>
        public static void EnableDoubleBuffering(this Control p_Control)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(p_Control, true, null);
        }
    }
}
