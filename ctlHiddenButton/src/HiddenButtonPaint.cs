using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ctlHiddenButton
{
    public partial class HiddenButton
    {
        private Color m_color1;
        private Color m_color2;
        // Alpha values (0 to 255) that the two colours are drawn with
        private int m_color1Transparent;
        private int m_color2Transparent;

        /// <summary>
        /// Fills the client area with a gradient of the two colours instead of the button face,
        /// so that with alpha 0 nothing shows while the button still takes clicks.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Color c1 = Color.FromArgb(m_color1Transparent, m_color1);
            Color c2 = Color.FromArgb(m_color2Transparent, m_color2);
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
                return;
            using (Brush brush = new LinearGradientBrush(ClientRectangle, c1, c2, 10))
            {
                pe.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}
