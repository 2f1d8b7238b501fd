/*
 * Declares a four-member enum whose first member, None, is its zero default value.
 */
using System.Windows.Forms;
using System.Drawing.Text;
using System.Security.Cryptography;

namespace SelriVel.UI.MailPreview
{
    #region RegEx SSB
    public enum RegularExpressionTemplate
    {
        None,
        StartsWith,
        EndsWith,
        Contains
    };
    #endregion
}//namespace
