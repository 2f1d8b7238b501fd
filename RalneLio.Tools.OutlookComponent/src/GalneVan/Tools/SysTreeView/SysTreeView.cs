/*
 * A TreeView that draws itself into a double-buffered Graphics. With UserPaint on, OnPaint has the
 * native default window procedure print the client area into the buffer's device context, and
 * WndProc swallows background erases so the tree is not cleared between paints. Both overrides
 * depend on the styles set in the constructor.
 */
using System;
using System.Windows.Forms;

namespace GalneVan.Tools.SysTreeView
{
    public class SysTreeView : System.Windows.Forms.TreeView
    {
        private const int WM_ERASEBKGND = 0x0014;
        private const int WM_PRINTCLIENT = 0x0318;
        private const int PRF_CLIENT = 0x0004;
        private const int WM_PAINT = 0xF;

        public SysTreeView()
        {
           SetStyle(ControlStyles.AllPaintingInWmPaint |
             ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (GetStyle(ControlStyles.UserPaint))
            {
                Message m = new Message();
                m.HWnd = Handle;
                m.Msg = WM_PRINTCLIENT;
                m.WParam = e.Graphics.GetHdc();
                m.LParam = (IntPtr)PRF_CLIENT;
                DefWndProc(ref m);
                // The HDC must be released before base.OnPaint, or the Graphics object cannot be
                // used again.
                e.Graphics.ReleaseHdc(m.WParam);
            }
            base.OnPaint(e);
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PAINT:
                    break;
                case WM_ERASEBKGND:
                    // Returning 1 tells Windows the background is already erased; returning early
                    // skips base.WndProc's erase.
                    m.Result = (IntPtr)1;
                    return;
                default:
                    break;
            }
            base.WndProc(ref m);
        }
    }
}
