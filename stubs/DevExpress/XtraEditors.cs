// Stand-in for the DevExpress editors, over plain Windows Forms: SimpleButton is a button, TextEdit
// and MemoEdit are text boxes (a Numeric mask keeps a number in them), ComboBoxEdit is a drop-down
// list, ButtonEdit is a text box with a button, TimeSpanEdit holds a time of day shown as "HH:mm".
// Properties keeps what is set on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric, DateTime }

    public class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Ellipsis, Combo }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines Kind)
        {
            this.Kind = Kind;
        }

        public ButtonPredefines Kind { get; private set; }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton Button)
        {
            this.Button = Button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    public enum TimeEditStyle { TouchUI, SpinButtons }

    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly MaskProperties m_Mask = new MaskProperties();
        private readonly FormatInfo m_DisplayFormat = new FormatInfo();
        private int m_MaxLength;

        internal TextBox Owner;

        public MaskProperties Mask { get { return m_Mask; } }
        public FormatInfo DisplayFormat { get { return m_DisplayFormat; } }

        public int MaxLength
        {
            get { return m_MaxLength; }
            set
            {
                m_MaxLength = value;
                if (Owner != null) Owner.MaxLength = value > 0 ? value : 32767;
            }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection m_Buttons = new EditorButtonCollection();
        public EditorButtonCollection Buttons { get { return m_Buttons; } }
        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection m_Items;

        public RepositoryItemComboBox() : this(new ArrayList())
        {
        }

        internal RepositoryItemComboBox(IList Items)
        {
            m_Items = new ComboBoxItemCollection(Items);
        }

        public ComboBoxItemCollection Items { get { return m_Items; } }

#pragma warning disable 67
        public event EventHandler SelectedIndexChanged;
#pragma warning restore 67
    }

    public class RepositoryItemTimeSpanEdit : RepositoryItemButtonEdit
    {
        public bool AllowEditDays { get; set; }
        public bool AllowEditSeconds { get; set; }
        public TimeEditStyle TimeEditStyle { get; set; }
        public DateTime TouchUIMaxValue { get; set; }
        public DateTime TouchUIMinValue { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The items of a combo box: those of the drop-down list it belongs to, or its own.
    /// </summary>
    public class ComboBoxItemCollection : IEnumerable
    {
        private readonly IList m_List;

        internal ComboBoxItemCollection(IList List)
        {
            m_List = List;
        }

        public int Count { get { return m_List.Count; } }
        public object this[int Index] { get { return m_List[Index]; } }

        public int Add(object Item)
        {
            return m_List.Add(Item);
        }

        public void AddRange(object[] Items)
        {
            foreach (object Item in Items) m_List.Add(Item);
        }

        public void Clear()
        {
            m_List.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }
    }

    public class SimpleButton : Button
    {
    }

    public class TextEdit : TextBox
    {
        private readonly RepositoryItemTextEdit m_Properties;
        /// <summary>
        /// The last text taken; a Numeric mask goes back to it when an edit makes no number.
        /// </summary>
        private string m_Held = "";

        public TextEdit() : this(new RepositoryItemTextEdit())
        {
        }

        protected TextEdit(RepositoryItemTextEdit Properties)
        {
            m_Properties = Properties;
            m_Properties.Owner = this;
        }

        public RepositoryItemTextEdit Properties { get { return m_Properties; } }

        public virtual object EditValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        /// <summary>
        /// With a Numeric mask the text is a number whenever a handler reads it: an edit that makes
        /// no number is undone, and a cleared field holds 0 in the EditMask's form ("f2": 0.00),
        /// selected, so that typing goes on from there.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            double Number;
            if (m_Properties.Mask.MaskType == MaskType.Numeric &&
                !double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out Number))
            {
                bool blnCleared = Text.Trim().Length == 0;
                int Caret = Math.Max(0, SelectionStart - (Text.Length - m_Held.Length));
                Text = blnCleared ? 0.0.ToString(m_Properties.Mask.EditMask) : m_Held;
                if (blnCleared) SelectAll(); else SelectionStart = Math.Min(Caret, Text.Length);
                return;
            }
            m_Held = Text;
            base.OnTextChanged(e);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }
    }

    /// <summary>
    /// A text box with a button beside it; Text is the text box's.
    /// </summary>
    public class ButtonEdit : UserControl
    {
        private readonly TextBox m_Text = new TextBox();
        private readonly RepositoryItemButtonEdit m_Properties = new RepositoryItemButtonEdit();

        public ButtonEdit()
        {
            m_Properties.Owner = m_Text;
            m_Text.Dock = DockStyle.Fill;
            Button Btn = new Button();
            Btn.Text = "...";
            Btn.Width = 28;
            Btn.Dock = DockStyle.Right;
            Btn.Click += delegate
            {
                EditorButton Pressed = m_Properties.Buttons.Count > 0 ? m_Properties.Buttons[0] : new EditorButton();
                if (ButtonClick != null) ButtonClick(this, new ButtonPressedEventArgs(Pressed));
            };
            Controls.Add(m_Text);
            Controls.Add(Btn);
            Height = m_Text.PreferredHeight;
        }

        public RepositoryItemButtonEdit Properties { get { return m_Properties; } }

        public override string Text
        {
            get { return m_Text.Text; }
            set { m_Text.Text = value; }
        }

        public event ButtonPressedEventHandler ButtonClick;
    }

    /// <summary>
    /// Holds a time of day, hours 0-23 and minutes 0-59, as its EditValue (a TimeSpan) and shows it
    /// as "HH:mm". Text or a value that is no such time is not taken: the last time is kept, and
    /// shown again when the editor is left.
    /// </summary>
    public class TimeSpanEdit : TextEdit
    {
        private TimeSpan m_Time = TimeSpan.Zero;

        public TimeSpanEdit() : base(new RepositoryItemTimeSpanEdit())
        {
        }

        public new RepositoryItemTimeSpanEdit Properties { get { return (RepositoryItemTimeSpanEdit)base.Properties; } }

        public override object EditValue
        {
            get { return m_Time; }
            set
            {
                if (value is TimeSpan)
                    Text = ((TimeSpan)value).ToString(@"hh\:mm");
                else if (value is DateTime)
                    Text = ((DateTime)value).ToString("HH:mm");
                else
                    Text = Convert.ToString(value);
                Text = m_Time.ToString(@"hh\:mm");
            }
        }

        /// <summary>
        /// "H:mm" text of a time of day is taken as the time.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            TimeSpan Time;
            if (TimeSpan.TryParseExact(Text.Trim(), @"h\:m", CultureInfo.InvariantCulture, out Time)) m_Time = Time;
            base.OnTextChanged(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            Text = m_Time.ToString(@"hh\:mm");
            base.OnLeave(e);
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        private readonly RepositoryItemComboBox m_Properties;

        public ComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            m_Properties = new RepositoryItemComboBox(Items);
        }

        public RepositoryItemComboBox Properties { get { return m_Properties; } }
    }
}
