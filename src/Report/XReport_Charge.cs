/*
 * Builds a charge receipt as a single detail band of labels stacked one per line, then shows it in
 * a preview dialog. InitReport clears the band and rebuilds every label from a TRpChartge, so the
 * one shared instance can be reused for each bill. AddLine keeps a running top offset, and the
 * band height is set from it at the end.
 */
using System.Drawing;
using DevExpress.XtraReports.UI;

namespace ZENTEDOR.Report
{
    /// <summary>
    /// 收费小票：开卡、补卡、充值和退卡打印
    /// </summary>
    public class XReport_Charge : XtraReport
    {
        private static XReport_Charge m_Obj = null;
        public static XReport_Charge getClass()
        {
            if (m_Obj == null)
            {
                m_Obj = new XReport_Charge();
            }
            return m_Obj;
        }

        private DetailBand m_Detail = new DetailBand();
        /// <summary>
        /// This is the top edge of the next label. InitReport resets it to 16, and each AddLine
        /// moves it down by that label's height.
        /// </summary>
        private float m_Top = 0;

        public XReport_Charge()
        {
            PageWidth = 320;
            Bands.Add(m_Detail);
        }

        private void AddLine(string sText, Font oFont)
        {
            XRLabel Label = new XRLabel();
            Label.Text = sText;
            Label.Font = oFont;
            Label.LocationF = new PointF(16, m_Top);
            // Each label spans the page width less 16 on each side. Its height is the font's line
            // height plus 6.
            Label.SizeF = new SizeF(PageWidth - 32, oFont.Height + 6);
            m_Detail.Controls.Add(Label);
            m_Top += Label.SizeF.Height;
        }

        private void AddField(int iCaption, string sValue)
        {
            AddLine(string.Format("{0}: {1}", CConfig.getStrText(iCaption), sValue), new Font(FontFamily.GenericSansSerif, 9));
        }

        private void AddMoney(int iCaption, double fMoney, string sUnit)
        {
            // The amount is shown with two decimals and then the unit, so 12.5 with unit "USD"
            // gives "12.50 USD".
            AddField(iCaption, string.Format("{0} {1}", fMoney.ToString("F2"), sUnit));
        }

        public void InitReport(TRpChartge Data)
        {
            string sUnit = CConfig.getClass().getSysInfo().MoneyUnit;
            // Clearing first stops the previous receipt's labels from staying under the new ones.
            m_Detail.Controls.Clear();
            m_Top = 16;
            DisplayName = CConfig.getStrText(3127);

            AddLine(Data.ComputerInfo, new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold));
            AddLine(CConfig.getStrText(3127), new Font(FontFamily.GenericSansSerif, 11));
            AddField(1057, Data.BillCode);
            AddField(1027, Data.HouseNO);
            AddMoney(1037, Data.Remaining, sUnit);
            AddMoney(1065, Data.Recharge, sUnit);
            AddMoney(1042, Data.Received, sUnit);
            AddMoney(1043, Data.Changes, sUnit);
            AddMoney(1039, Data.Refund, sUnit);
            AddField(1046, Data.time.ToString(CConfig.C_DATETIME_FORMAT));
            AddField(3126, Data.Operator);
            // Adding 16 below the last line gives the same margin as at the top.
            m_Detail.HeightF = m_Top + 16;
        }

        /// <summary>
        /// Shows the receipt and returns when its window is closed.
        /// </summary>
        public void ShowPreview()
        {
            ShowPreviewDialog();
        }

        public void CloseReport()
        {
            ClosePreview();
        }
    }
}
