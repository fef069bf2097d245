/*
 * A transparent-background Windows Forms control that holds postmark date and time text and
 * repaints immediately whenever either text changes.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;

namespace ctlPostmark
{
	public partial class Postmark : Control
	{

		#region Construction

		public Postmark()
		{
			// Transparency support must be enabled before BackColor is set to Transparent, or
			// WinForms rejects that color.
			SetStyle(ControlStyles.SupportsTransparentBackColor,true);
			BackColor = Color.Transparent;
		}
		
		public Postmark(string strDate,string strTime)
		{
			this.strDate = strDate;
			this.strTime = strTime;
			SetStyle(ControlStyles.SupportsTransparentBackColor,true);
			BackColor = Color.Transparent;
		}
		#endregion

	  

		#region Properties

		public string Date
		{
			get
			{
				return strDate;
			}
			set
			{
				this.strDate = value;
				this.Invalidate();
				// Invalidate only queues a repaint, so Update paints it now and the new date shows
				// at once.
				this.Update();
			}

		}

		public string Time
		{
			get
			{
				return strTime;
			}
			set
			{
				this.strTime = value;
				this.Invalidate();
				this.Update();
			}

		}


		#endregion
	}
}
