/*
 * Shows one shared wait window with a line of text, centred and on top, while long work runs.
 * ShowForm makes the window on first use, sets its text and repaints it at once. CloseForm closes
 * it and drops the shared reference, so the next ShowForm builds a new window.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZENTEDOR
{
    /// <summary>
    /// 等待提示窗口：a small window with a text, shown while a long card or file operation runs.
    /// </summary>
    public class frmWait : Form
    {
        private static frmWait m_frm = null;
        private Label lbText;

        public frmWait()
        {
            this.lbText = new Label();
            this.lbText.Dock = DockStyle.Fill;
            this.lbText.TextAlign = ContentAlignment.MiddleCenter;
            this.ClientSize = new Size(300, 80);
            this.Controls.Add(this.lbText);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmWait";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
        }

        public static void ShowForm(string sText)
        {
            if (m_frm == null)
            {
                m_frm = new frmWait();
            }
            m_frm.lbText.Text = sText;
            m_frm.Show();
            // Refresh paints the window now instead of waiting for the message loop, which a long
            // call on this thread would hold up.
            m_frm.Refresh();
        }

        public static void CloseForm()
        {
            if (m_frm != null)
            {
                m_frm.Close();
            }
            m_frm = null;
        }
    }
}
