using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace ctlPostmark
{
	public partial class Postmark
	{
		private string strDate;
		private string strTime;

		/// <summary>
		/// Draws a round postmark with the date above the time inside it. Nothing is drawn while
		/// either is null.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			if (strDate == null || strTime == null)
				return;

			Graphics g = pe.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = TextRenderingHint.AntiAlias;

			Rectangle rcRing = new Rectangle(1, 1, Width - 3, Height - 3);
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			using (Pen pen = new Pen(ForeColor, 2))
			using (Brush brush = new SolidBrush(ForeColor))
			{
				g.DrawEllipse(pen, rcRing);
				g.DrawString(strDate + "\n" + strTime, Font, brush, rcRing, format);
			}
		}
	}
}
