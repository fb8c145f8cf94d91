// Stand-in for the DevExpress tab control: a plain tab control and its pages.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Stored but never applied here; in DevExpress they style the active and disabled tab headers.
    /// </summary>
    public class PageAppearance
    {
        private readonly AppearanceObject m_HeaderActive = new AppearanceObject();
        private readonly AppearanceObject m_HeaderDisabled = new AppearanceObject();
        public AppearanceObject HeaderActive { get { return m_HeaderActive; } }
        public AppearanceObject HeaderDisabled { get { return m_HeaderDisabled; } }
    }

    public class XtraTabPage : TabPage
    {
        private readonly PageAppearance m_Appearance = new PageAppearance();
        public PageAppearance Appearance { get { return m_Appearance; } }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage
        {
            get { return (XtraTabPage)SelectedTab; }
            set { SelectedTab = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
