using System.Windows.Forms;

namespace PrinoVex.Gadgets
{
    public enum Choice
    {
        OK
    }

    public enum IconType
    {
        MessageBoxIcon_Information
    }

    /// <summary>
    /// Message boxes and the licence check shared by the application's windows.
    /// </summary>
    public static class Util
    {
        public static DialogResult ShowAlert(string p_strCaption, string p_strText, Choice p_Choice)
        {
            return MessageBox.Show(p_strText, p_strCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The licence check: no licence can be obtained or installed here, so the program always
        /// runs as the demo version.
        /// </summary>
        public static bool IsFullVersion()
        {
            return false;
        }
    }
}
