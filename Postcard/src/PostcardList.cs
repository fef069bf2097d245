using System;
using System.Windows.Forms;

namespace Postcard
{
    public partial class Postcard
    {
        /// <summary>
        /// Adds a postcard row to the list: the prefix with the row's kind as its image, then the
        /// nickname, mailbox, message, date and time. The receive threads call this off the UI
        /// thread, so the list is then changed through Invoke.
        /// </summary>
        public void AddPostcardToList(int imageIndex, String prefix, String nickname, String mailbox, String message, String date, String time)
        {
            String[] subItems = { nickname, mailbox, message, date, time };
            ListViewItem item;

            if (listView1.InvokeRequired)
            {
                item = (ListViewItem)listView1.Invoke(new delegateAdd(listView1.Items.Add), new object[] { prefix });
            }
            else
            {
                item = listView1.Items.Add(prefix);
            }

            item.ImageIndex = imageIndex;

            foreach (String text in subItems)
            {
                // Received fields are NUL-padded: only the text up to the first NUL is shown
                int iNul = text.IndexOf('\0');
                String strText = (iNul < 0) ? text : text.Substring(0, iNul);

                if (listView1.InvokeRequired)
                {
                    listView1.Invoke(new delegateAddSubItem(item.SubItems.Add), new object[] { strText });
                }
                else
                {
                    item.SubItems.Add(strText);
                }
            }
        }
    }
}
