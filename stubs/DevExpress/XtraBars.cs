// Stand-in for the DevExpress bars: the bar manager puts a tool strip at the top of its form, with
// one button per link of its bars; a button shows its item's Caption, Glyph and Enabled and raises
// the item's ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom }

    public enum BarLinkUserDefines { None, PaintStyle }

    public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph, CaptionInMenu }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem Item)
        {
            this.Item = Item;
        }

        public BarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem : Component
    {
        private string m_Caption;
        private Image m_Glyph;
        private bool m_Enabled = true;
        internal readonly List<ToolStripButton> Buttons = new List<ToolStripButton>();

        public int Id { get; set; }
        public string Name { get; set; }

        public string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; foreach (ToolStripButton Btn in Buttons) Btn.Text = value; }
        }

        public Image Glyph
        {
            get { return m_Glyph; }
            set { m_Glyph = value; foreach (ToolStripButton Btn in Buttons) Btn.Image = value; }
        }

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; foreach (ToolStripButton Btn in Buttons) Btn.Enabled = value; }
        }

        public event ItemClickEventHandler ItemClick;

        internal ToolStripButton NewButton()
        {
            ToolStripButton Btn = new ToolStripButton(m_Caption, m_Glyph);
            Btn.Name = Name;
            Btn.Enabled = m_Enabled;
            Btn.TextImageRelation = TextImageRelation.ImageBeforeText;
            Btn.Click += delegate
            {
                if (m_Enabled && ItemClick != null) ItemClick(this, new ItemClickEventArgs(this));
            };
            Buttons.Add(Btn);
            return Btn;
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class LinkPersistInfo
    {
        /// <summary>
        /// Only Item is kept in this stub; UserDefine and PaintStyle are ignored, unlike
        /// DevExpress, whose links keep them and draw the item in that paint style.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines UserDefine, BarItem Item, BarItemPaintStyle PaintStyle)
        {
            this.Item = Item;
        }

        public BarItem Item { get; private set; }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        private readonly List<LinkPersistInfo> m_Links = new List<LinkPersistInfo>();
        private readonly BarOptions m_OptionsBar = new BarOptions();

        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get { return m_Links; } }
        public BarOptions OptionsBar { get { return m_OptionsBar; } }
    }

    public class BarDockControl : Panel
    {
    }

    public class BarManager : Component, ISupportInitialize
    {
        private readonly List<Bar> m_Bars = new List<Bar>();
        private readonly List<BarDockControl> m_DockControls = new List<BarDockControl>();
        private readonly List<BarItem> m_Items = new List<BarItem>();
        private readonly List<RepositoryItem> m_RepositoryItems = new List<RepositoryItem>();

        public BarManager()
        {
        }

        public BarManager(IContainer Container)
        {
            Container.Add(this);
        }

        public List<Bar> Bars { get { return m_Bars; } }
        public List<BarDockControl> DockControls { get { return m_DockControls; } }
        public List<BarItem> Items { get { return m_Items; } }
        public List<RepositoryItem> RepositoryItems { get { return m_RepositoryItems; } }
        public Form Form { get; set; }
        public int MaxItemId { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Builds the tool strip of each top bar in the top dock control.
        /// </summary>
        public void EndInit()
        {
            foreach (Bar oBar in m_Bars)
            {
                // Only bars docked at the top get a tool strip in this stub; DevExpress also shows
                // bars docked left, right and bottom. DockCol, DockRow, Text and OptionsBar take
                // no part here, and bars or links added after EndInit get no buttons.
                if (oBar.DockStyle != BarDockStyle.Top) continue;
                // Buttons that do not fit in one row wrap to the next, and the dock grows to hold them.
                ToolStrip Strip = new ToolStrip();
                Strip.Name = oBar.BarName;
                Strip.Dock = DockStyle.Top;
                Strip.LayoutStyle = ToolStripLayoutStyle.Flow;
                Strip.GripStyle = ToolStripGripStyle.Hidden;
                foreach (LinkPersistInfo Link in oBar.LinksPersistInfo) Strip.Items.Add(Link.Item.NewButton());
                BarDockControl Top = m_DockControls.Find(d => d.Dock == DockStyle.Top);
                if (Top != null)
                {
                    Top.AutoSize = true;
                    Top.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                    Top.Controls.Add(Strip);
                }
                else if (Form != null) Form.Controls.Add(Strip);
            }
        }
    }
}
