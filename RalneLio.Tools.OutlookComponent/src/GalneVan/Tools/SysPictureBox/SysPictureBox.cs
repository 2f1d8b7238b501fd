using System.Windows.Forms;
using SysMessaging.Lib.Common;

namespace GalneVan.Tools.SysPictureBox
{
    public class SysPictureBox : PictureBox
    {
        #region Constructor
        /// <summary>
        /// This is constructor of Class <c>SysPictureBox</c>. 
        /// </summary>
        public SysPictureBox()
        {
            // Double buffering reduces flicker when the image is repainted.
            this.EnableDoubleBuffering();
        }

        #endregion
    }
}
