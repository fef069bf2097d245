/*
 * Draws nothing of its own, because OnPaint is overridden with an empty body.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Postcard
{
	/// <summary>
	/// Summary description for HiddenButton.
	/// </summary>
	public class HiddenButton : System.Windows.Forms.Control
	{
		private System.Windows.Forms.Button buttonHidden;
		
		public HiddenButton()
		{
		}

		/// <summary>
		/// Skipping base.OnPaint also stops handlers on the Paint event from being raised.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Don't paint anything
		}
		private void InitializeComponent()
		{
			this.buttonHidden = new System.Windows.Forms.Button();
			// 
			// buttonHidden
			// 
			this.buttonHidden.Location = new System.Drawing.Point(17, 17);
			this.buttonHidden.Name = "buttonHidden";
			this.buttonHidden.TabIndex = 0;

		}
	}
}
