using System.Windows.Forms;
using Logger;

namespace GalneVan.Tools.SysForm
{
    /// <summary>
    /// Base form of the program's dialogs. It holds the error log that a derived form creates and
    /// writes to; Dispose(bool) stays overridable as on Form.
    /// </summary>
    public class SysForm : Form
    {
        protected ExceptionLogger m_objLogFile;

        public SysForm()
        {
        }
    }
}
