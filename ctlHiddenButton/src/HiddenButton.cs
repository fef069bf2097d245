/*
 * A Windows Forms button whose constructor sets two color fields to transparent, zeroes their
 * paired values and gives the button a transparent background.
 */
using System.Drawing;
using System.Windows.Forms;


namespace ctlHiddenButton
{
    #region HiddenButton
    public partial class HiddenButton : System.Windows.Forms.Button
    {

        public HiddenButton()
        {
            
            m_color1 = Color.Transparent;
            m_color2 = Color.Transparent;
            m_color1Transparent = 0;
            m_color2Transparent = 0;
            
            // This style must be on before BackColor is set to Color.Transparent, which Windows
            // Forms otherwise rejects with an exception.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor=Color.Transparent;


        }
    }
    #endregion

}
