/*
 * A single-line combo box drawn by the control itself. A borderless TextBox holds the editable
 * text, and OnPaint draws a background image chosen by the mouse state, then the text. Clicking
 * the control opens a GDropDown built around a GComboBoxItem. Selection is stored as an index into
 * the Items collection, which is created on first use. Setting SelectedIndex or SelectedItem
 * copies the chosen item's text into the TextBox, and any text change, typed or set, raises
 * SelectedValueChanged. The mouse handlers share _state, _IsDropDownCreated and _IsDropDownShow:
 * the first click creates the drop-down, later clicks toggle it, and its Closed event resets the
 * flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using ALLATRO.OA.Assistant.Widgets.Class;
using ALLATRO.OA.Assistant.Widgets.Properties;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    public class GComboBox : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Visual state that drives the background drawing. Numbering starts at 1, so the value
        /// cast to int in OnPaint is 1, 2 or 3.
        /// </summary>
        private enum State
        {
            Normal = 1,
            MouseOver ,
            MouseDown 
        }

        #region 事件

        /// <summary>
        /// 当SelectedValue属性更改时发生。
        /// </summary>
        public event EventHandler SelectedValueChanged;

        /// <summary>
        /// 当SelectedItem属性和SelectedValue属性都已更改时发生。
        /// </summary>
        public event EventHandler SelectedItemChanged;

        /// <summary>
        /// 当索引选定内容更改时发生
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        #endregion

        #region 组合元件的变量....
        /// <summary>
        /// System.ComponentModel.Container 
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// 可编辑文本框
        /// </summary>
        private System.Windows.Forms.TextBox BaseText;


        #endregion
        /// <summary>
        /// Background image passed to ImageDrawRect.DrawRect in OnPaint along with the current
        /// _state.
        /// </summary>
        private System.Drawing.Bitmap _BackImg = Resources.ComboBoxImg;
        private State _state = State.Normal;

        /// <summary>
        /// Backing values for DropDownHeight and DropDownWidth, 180 by 120 by default; the setters
        /// store any value without checks.
        /// </summary>
        private int _DropDownHeight = 180;
        private int _DropDownWidth = 120;

        /// <summary>
        /// Both are created together on the first mouse down and reused for every later opening;
        /// _GDropDown is released in Dispose.
        /// </summary>
        private GDropDown _GDropDown;
        private GComboBoxItem _GComboBoxItem;
        /// <summary>
        /// -1 means no selection; the two change handlers copy item text only when the index is
        /// above -1.
        /// </summary>
        private int selectedIndex = -1;

        private System.Windows.Forms.ComboBoxStyle _DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
        private GObjectCollection itemsCollection;

        private Font _font;


        /// <summary>
        /// _IsDropDownCreated turns true once and stays so, while _IsDropDownShow follows whether
        /// the popup is open and is cleared both by the closing click and by the Closed event.
        /// </summary>
        private bool _IsDropDownCreated = false;
        private bool _IsDropDownShow = false;

        private bool sorted;




        #region 属性


        /// <summary>
        /// 获取指定项的显示文本。
        /// </summary>
        /// <returns>项的文本；项为 null 时返回空字符串。</returns>
        [Browsable(false)]
        public string GetItemText(object item)
        {
            // Null gives an empty string; anything else is converted with the current culture, so
            // a double 1.5 reads "1,5" under a culture that uses a decimal comma.
            if (item == null)
            {
                return string.Empty;
            }
            return Convert.ToString(item, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 获取组合框中所含项的集合。
        /// </summary>
        /// <returns> GObjectCollection，它表示组合框中所含项的集合。</returns>
        /// <filterpriority>1</filterpriority>
        [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), Localizable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), MergableProperty(false), Category("自定义属性"), Description("文本集合")]
        public GObjectCollection Items
        {
            get 
            {
                // Created on first access, so Items never returns null.
                if (itemsCollection == null)
                {
                    itemsCollection = new GObjectCollection(this);
                }
                return itemsCollection;
            }
        }

        /// <summary>
        /// 与控件关联的文本。
        /// </summary>
        /// <returns>与对象关联的文本。</returns>
        /// <filterpriority>1</filterpriority>
        [Browsable(true), Category("自定义属性"), Description("与控件关联的文本")]
        public override string Text
        {
            get
            {
                // Reads and writes go straight to the TextBox, so setting Text raises its
                // TextChanged and through that SelectedValueChanged.
                return this.BaseText.Text;
            }
            set
            {
                this.BaseText.Text = value;
            }
        }

        /// <summary>
        /// 文本的编辑行
        /// </summary>    
        [Browsable(false), Category("自定义属性"), Description("文本的编辑行")]
        public string text
        {
            get
            {
                // A second accessor over the same TextBox text, hidden from the property grid.
                return this.BaseText.Text;
            }
            set
            {
                this.BaseText.Text = value;
            }
        }

        /// <summary>
        /// 获取或设置当前选定项。
        /// </summary>
        /// <returns>组合框的当前选定项；如果组合框没有任何选定项，则为 null。</returns>
        /// <filterpriority>2</filterpriority>
        [Bindable(true)]
        [Browsable(false)]
        public object SelectedItem
        {
            get
            {
                selectedIndex = SelectedIndex;
                if (selectedIndex != -1)
                {
                    // The item at the stored index; no range check is made here.
                    return Items[selectedIndex];
                }
                return null;
            }
            set
            {
                // num stays -1 when the collection has never been created or the value is not in
                // it, and then the selection is left unchanged. A null value clears the selection
                // to -1, but only if the collection exists.
                int num = -1;
                if (itemsCollection != null)
                {
                    if (value != null)
                    {
                        num = itemsCollection.IndexOf(value);
                    }
                    else
                    {
                        SelectedIndex = -1;
                    }
                }
                if (num != -1)
                {
                    SelectedIndex = num;
                }
            }
        }

     

        /// <summary>
        /// 获取或设置指定当前选中项的从零开始的索引。
        /// </summary>
        /// <returns>用于指定当前选中项的从零开始的索引。如果没有选中项，返回–1。</returns>
        /// <filterpriority>1</filterpriority>
        [Browsable(false)]
        public int SelectedIndex
        {
            get
            {
                return this.selectedIndex;
            }
            set
            {
                // Assigning the current value raises nothing. Otherwise the field is written first
                // so both handlers see the new index, and the item event fires before the index
                // event.
                if (SelectedIndex != value)
                {
                    this.selectedIndex = value;
                    this.OnSelectedItemChanged(EventArgs.Empty);
                    this.OnSelectedIndexChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// 获取或设置控制组合框外观和功能的值。 
        /// </summary>
        [Category("自定义属性"),Description("控制组合框外观和功能")]
        public ComboBoxStyle DropDownStyle
        {
            get
            {
                return this._DropDownStyle;
            }
            set
            {
                this._DropDownStyle = value;
                // DropDown shows the text box and DropDownList hides it; Simple matches neither
                // branch and leaves visibility as it was.
                if (this._DropDownStyle == ComboBoxStyle.DropDown)
                {
                    BaseText.Visible = true;
                    // The text box's own default length, so longer text can still be typed.
                    BaseText.MaxLength = 32767;
                }
                if (_DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    // The text still shows in this mode because OnPaint draws Text itself.
                    BaseText.Visible = false;
                }
            }
        }

        /// <summary>
        /// 设置控件中文本的字体。
        /// </summary>
        /// <returns> 文本的字体。</returns>
        /// <filterpriority>2</filterpriority>
        [Browsable(false), Category("自定义属性"), Description("设置控件中文本字体")]
        public override Font Font
        {
            get
            {
                return this._font;
            }
            set
            {
                // The getter returns _font, so until this setter runs Font is null;
                // InitializeComponent sets it during construction.
                this._font = value;
                this.BaseText.Font = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 组合框宽
        /// </summary>
        [Category("自定义属性"), Description("组合框宽")]
        public int DropDownWidth 
        {
            get {
                return _DropDownWidth;
            }
            set {
                _DropDownWidth = value;
            }
        }

        /// <summary>
        /// 组合框高
        /// </summary>
        [Category("自定义属性"), Description("组合框高")]
        public int DropDownHeight
        {
            get
            {
                return _DropDownHeight;
            }
            set
            {
                _DropDownHeight = value;
            }
        }

        /// <summary>
        /// 下拉列表是否自动排序
        /// </summary>
         [Category("自定义属性"),Description("下拉列表是否自动排序")]
        public bool Sorted
        {
            get
            {
                return this.sorted;
            }
            set
            {
                if (this.sorted != value)
                {
                    this.sorted = value;
                    // Turning sorting on sorts the existing items once; turning it off leaves
                    // their current order.
                    if (value && itemsCollection != null)
                    {
                        itemsCollection.Sort();
                    }
                }
            }
        }

        #endregion

        #region  不可见属性成员


        /// <summary>
        /// 覆盖
        /// </summary>
        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                // Adds style bit 0x10 and a creation height of 22 pixels, the same offset at which
                // the drop-down is shown below the control.
                CreateParams result = base.CreateParams;
                result.Style |= 0x10;
                result.Height = 22;
                return result;
            }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public GComboBox()
        {
            // This value is replaced by the 7 by 17 set in InitializeComponent.
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            //组合元件......
            InitializeComponent();

            //
            //设置窗体属性
            //
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Color.Transparent is accepted as BackColor only because this style is enabled;
            // otherwise the BackColor setter throws.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, false);
            // Lets the control take focus even though its visible surface is mostly painted by
            // hand.
            this.SetStyle(ControlStyles.Selectable, true);
            this.BackColor = Color.Transparent;

            // Copies the control's font, set by InitializeComponent, onto the text box again.
            BaseText.Font = Font;
        }
        #endregion

        #region 重绘背景部分

        /// <summary>
        /// 绘制背景显示
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {

            //控件矩形
            Rectangle _Rec = this.ClientRectangle;
            //绘图对象
            Graphics g = e.Graphics;


             // The 10, 10, 30, 10 rectangle and the state value 1 to 3 are handed to DrawRect, so
             // the background redraws whenever a mouse handler changes _state and invalidates.
             ImageDrawRect.DrawRect(g, _BackImg, _Rec, Rectangle.FromLTRB(10, 10, 30, 10), (int)_state, 3);

            // Vertical centring: with Height 24 and a measured height of 17, the y offset is (24 -
            // 17) / 2 + 1 = 3 + 1 = 4. Width - 23 keeps the text clear of the right-hand 23
            // pixels.
            SizeF sf = g.MeasureString(Text, Font);
                g.DrawString(Text, Font, Brushes.Black,
                    new Rectangle(3, (int)(this.Height - sf.Height) / 2 + 1, Width - 23, 16));

            base.OnPaint(e);

        }

        private void GComboBox_MouseEnter(object sender, EventArgs e)
        {
            this._state = State.MouseOver;
            this.Invalidate();
        }
        //鼠标单击
        private void GComboBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Items creates the collection on demand, so this test passes every time.
            if (Items != null)
            {
                if (_IsDropDownCreated == false)
                {
                    // First click: build the item list and popup once, hook Closed so outside
                    // clicks reset the flags, and show the popup at y 22, just under the control.
                    _IsDropDownShow = true;
                    _IsDropDownCreated = true;
                    //初始化
                   _GComboBoxItem = new GComboBoxItem(this);
                    _GDropDown = new GDropDown(_GComboBoxItem);
                    _GDropDown.Closed += new ToolStripDropDownClosedEventHandler(_GDropDown_Closed);
                    _GDropDown.Show(this, new Point(0, 22));

                    _state = State.MouseDown;
                }
                else
                  if (_IsDropDownShow == false)
                  {
                      // Reopens the existing popup without rebuilding it.
                      _GDropDown.Show(this, new Point(0, 22));
                      _IsDropDownShow = true;
                      _state = State.MouseDown;
                  }
                  else
                  {
                      // GDropDownClose sets Normal; MouseOver then overrides it because the
                      // pointer is still on the control.
                      GDropDownClose();
                      _IsDropDownShow = false;
                      _state = State.MouseOver;
                  }

                this.Invalidate();
            }
        }

        private void GComboBox_MouseLeave(object sender, EventArgs e)
        {
            // While the popup is open the pressed look is kept even after the pointer leaves.
            if (_IsDropDownShow == false)
            {
                _state = State.Normal;
                this.Invalidate();
            }
        }

        private void GComboBox_Leave(object sender, EventArgs e)
        {
        }


        private void BaseText_MouseEnter(object sender, EventArgs e)
        {
            // The text box covers most of the control, so the hover look is set from its mouse
            // events as well.
            _state = State.MouseOver;
            this.Invalidate();
        }

        private void BaseText_MouseLeave(object sender, EventArgs e)
        {
            if (_IsDropDownShow == false)
            {
                _state = State.Normal;
                this.Invalidate();
            }
        }


        private void BaseText_TextChanged(object sender, EventArgs e)
        {
            // Runs for every text change, including those made by the selection handlers.
            this.OnSelectedValueChanged(EventArgs.Empty);
        }

        private void _GDropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Runs however the popup closes, so a later click reopens it instead of trying to
            // close it.
            _IsDropDownShow = false;
            _state = State.Normal;
            this.Invalidate();
        }

        public void GDropDownClose()
        {
            // Needs _GDropDown, which exists only after the first click; it leaves _IsDropDownShow
            // for the caller to clear.
            _GDropDown.Hide();
            _state = State.Normal;
            this.Invalidate();
        }



        #endregion

        protected void OnSelectedIndexChanged(EventArgs e)
        {
            // At -1 the text is left as is, so clearing the selection keeps the last item's text
            // shown.
            if (selectedIndex > -1)
            {
                Text = Convert.ToString(Items[selectedIndex]);
            }
            if (this.SelectedIndexChanged != null)
            {
                this.SelectedIndexChanged(this, EventArgs.Empty);
            }
        }
        protected void OnSelectedItemChanged(EventArgs e)
        {
            if (selectedIndex > -1)
            {
                // Setting the same text a second time leaves the TextBox text unchanged.
                Text = Convert.ToString(Items[selectedIndex]);
            }
            if (this.SelectedItemChanged != null)
            {
                this.SelectedItemChanged(this, EventArgs.Empty);
            }
        }
        protected void OnSelectedValueChanged(EventArgs e)
        {
            // Raised for typed text too, so the text is left as it is.
            if (this.SelectedValueChanged != null)
            {
                this.SelectedValueChanged(this, EventArgs.Empty);
            }
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The drop-down is not among this control's children, so it is released here.
            if (disposing && _GDropDown != null)
            {
                _GDropDown.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Places the borderless box at (5, 3), 76 by 16, anchored on all four sides inside the 120
        /// by 24 control, so it stretches with the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.BaseText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // BaseText
            // 
            this.BaseText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BaseText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.BaseText.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.BaseText.Location = new System.Drawing.Point(5, 3);
            this.BaseText.Margin = new System.Windows.Forms.Padding(0);
            this.BaseText.Name = "BaseText";
            this.BaseText.Size = new System.Drawing.Size(76, 16);
            this.BaseText.TabIndex = 0;
            this.BaseText.TextChanged += new System.EventHandler(this.BaseText_TextChanged);
            this.BaseText.MouseEnter += new System.EventHandler(this.BaseText_MouseEnter);
            this.BaseText.MouseLeave += new System.EventHandler(this.BaseText_MouseLeave);
            // 
            // GComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BaseText);
            this.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GComboBox";
            this.Size = new System.Drawing.Size(120, 24);
            this.Leave += new System.EventHandler(this.GComboBox_Leave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GComboBox_MouseDown);
            this.MouseEnter += new System.EventHandler(this.GComboBox_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.GComboBox_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion



        /// <summary>
        /// Does nothing until the drop-down has been opened once, since _GComboBoxItem is created
        /// only in the mouse-down handler.
        /// </summary>
        internal void EndUpdate()
        {
            if (_GComboBoxItem != null)
                _GComboBoxItem.update();
        }
    }
}
