// Stand-in for DevExpress reports: a report is bands of labels, drawn into a preview window on
// screen. No printer is needed.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraReports.UI
{
    public class XRControl : Component
    {
        public string Text { get; set; }
        public PointF LocationF { get; set; }
        public SizeF SizeF { get; set; }
        public Font Font { get; set; }
    }

    public class XRLabel : XRControl
    {
    }

    public class Band : Component
    {
        private readonly List<XRControl> m_Controls = new List<XRControl>();
        public float HeightF { get; set; }
        public List<XRControl> Controls { get { return m_Controls; } }
    }

    public class DetailBand : Band
    {
    }

    public class XtraReport : Component
    {
        private readonly List<Band> m_Bands = new List<Band>();
        private Form m_Preview;

        public XtraReport()
        {
            PageWidth = 400;
        }

        public List<Band> Bands { get { return m_Bands; } }
        public int PageWidth { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// Shows the report in a preview window and returns when the window is closed.
        /// </summary>
        public void ShowPreviewDialog()
        {
            // All bands are drawn once, stacked, on one page as tall as their summed heights;
            // DevExpress instead repeats the detail band for each data-source record and splits
            // the output into pages.
            int Height = (int)m_Bands.Sum(b => b.HeightF);
            PictureBox Page = new PictureBox();
            Page.BackColor = Color.White;
            Page.Location = new Point(10, 10);
            Page.Size = new Size(PageWidth, Height);
            Page.Paint += (s, e) => DrawPage(e.Graphics);

            using (m_Preview = new Form())
            {
                m_Preview.Text = DisplayName;
                m_Preview.BackColor = Color.Gray;
                m_Preview.AutoScroll = true;
                m_Preview.StartPosition = FormStartPosition.CenterScreen;
                m_Preview.ClientSize = new Size(PageWidth + 20, Height + 20);
                m_Preview.Controls.Add(Page);
                m_Preview.ShowDialog();
            }
            m_Preview = null;
        }

        public void ClosePreview()
        {
            if (m_Preview != null) m_Preview.Close();
        }

        private void DrawPage(Graphics g)
        {
            float Top = 0;
            foreach (Band oBand in m_Bands)
            {
                foreach (XRControl Ctrl in oBand.Controls)
                {
                    RectangleF Rect = new RectangleF(Ctrl.LocationF.X, Top + Ctrl.LocationF.Y, Ctrl.SizeF.Width, Ctrl.SizeF.Height);
                    g.DrawString(Ctrl.Text, Ctrl.Font ?? SystemFonts.DefaultFont, Brushes.Black, Rect);
                }
                Top += oBand.HeightF;
            }
        }
    }
}
