/*
 * Paints each control into a white bitmap by calling its protected OnPaint through reflection,
 * then counts pixels of one exact colour. The tests check that the postmark draws only once both
 * date and time are set, and that the hidden button leaves every pixel white yet still raises
 * Click.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	/// <summary>The two controls: what they paint, and that the hidden button still takes clicks.</summary>
	public class ControlTests
	{
		static Bitmap Paint(Control control)
		{
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				// OnPaint is protected, so it is found with NonPublic | Instance and invoked
				// directly, with no window or message loop.
				MethodInfo onPaint = control.GetType().GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance);
				onPaint.Invoke(control, new object[] { new PaintEventArgs(g, control.ClientRectangle) });
			}
			return bitmap;
		}

		static int Count(Bitmap bitmap, Color color)
		{
			int n = 0;
			for (int x = 0; x < bitmap.Width; x++)
				for (int y = 0; y < bitmap.Height; y++)
					if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
						n++;
			return n;
		}

		[Fact]
		public void PostmarkDrawsARingWithItsDateAndTimeOnlyWhenBothAreSet()
		{
			ctlPostmark.Postmark postmark = new ctlPostmark.Postmark();
			postmark.Size = new Size(70, 70);
			postmark.ForeColor = Color.Black;
			Assert.Equal(0, Count(Paint(postmark), Color.Black));

			postmark.Date = "12/14/2026";
			Assert.Equal(0, Count(Paint(postmark), Color.Black));

			postmark.Time = "1:26 AM";
			Bitmap marked = Paint(postmark);
			// The ring is an ellipse inset by one pixel, so the corner keeps the white background.
			Assert.Equal(Color.White.ToArgb(), marked.GetPixel(0, 0).ToArgb()); // round, not boxed
			Assert.True(marked.GetPixel(1, 35).R < 128 || marked.GetPixel(2, 35).R < 128); // the ring
			int ringOnly = Count(marked, Color.Black);
			postmark.Time = "";
			postmark.Date = "";
			// With both strings empty only the ring is left to draw, so the earlier count, which
			// included the text, must be the larger.
			Assert.True(ringOnly > Count(Paint(postmark), Color.Black)); // and the text inside
		}

		[Fact]
		public void HiddenButtonPaintsNothingButTakesClicks()
		{
			ctlHiddenButton.HiddenButton button = new ctlHiddenButton.HiddenButton();
			button.Size = new Size(40, 38);
			// All 40 × 38 pixels must still be white, so the painted gradient adds nothing
			// visible.
			Assert.Equal(40 * 38, Count(Paint(button), Color.White));

			bool clicked = false;
			button.Click += delegate { clicked = true; };
			using (Form form = new Form())
			{
				form.Controls.Add(button);
				// The button is put on a shown form so that PerformClick, which needs a button
				// that can be selected, raises Click.
				form.Show();
				button.PerformClick();
			}
			Assert.True(clicked);
		}
	}
}
