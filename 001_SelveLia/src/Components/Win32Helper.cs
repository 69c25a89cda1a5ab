/*
 * Wraps the user32 window device-context calls and uses them to draw a one-colour border on a
 * control after it paints.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelveLia.Components
{
    public class Win32Helper
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// Draws on the whole-window DC, which includes the non-client frame. With a 100×50 control
        /// and Nwidth 1, the rectangle spans 0,0 to 99,49, so it lands on the outermost pixels.
        /// </summary>
        internal static void ResetBorderColor(Message m, Control control, int Nwidth, Color objcolor)
        {
            Pen pen = new Pen(objcolor, Nwidth);
            IntPtr windowDC = GetWindowDC(m.HWnd);
            // A zero handle means no DC was obtained, so nothing is drawn.
            if (windowDC.ToInt32() == 0)
            {
                return;
            }
            Graphics graphics = Graphics.FromHdc(windowDC);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.DrawRectangle(pen, 0, 0, control.Width - Nwidth, control.Height - Nwidth);
            graphics.Dispose();
            pen.Dispose();
            // Each DC from GetWindowDC is released here once drawing is done.
            Win32Helper.ReleaseDC(m.HWnd, windowDC);
        }

        public static int WM_PAINT = 0x000F;
    }
}
