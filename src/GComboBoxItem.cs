/*
 * Provides the drop-down panel for a GComboBox. It copies the box's items into an owner-drawn list
 * with its own vertical scrollbar and sizes itself from the item count and the box's drop-down
 * settings. When an item is picked, it writes the item back to the box. The box is read throughout
 * update, so it must not be null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    public class GComboBoxItem : UserControl
    {
        public GComboBox box;
        private IContainer components;
        private GListBox BaseComList;
        private GVScrollBar gvScrollBar1;

        public GComboBoxItem(GComboBox box)
        {
            this.InitializeComponent();
            
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, false);
            this.SetStyle(ControlStyles.Selectable, true);
            this.box = box;
            // update runs before the list font is set, so the size it computes uses the fixed
            // 22-pixel row and not the font.
            this.update();
            this.BaseComList.Font = this.box.Font;
        }

        /// <summary>
        /// The box gets the text and index before it is asked to close. A list left with no
        /// selection changes nothing.
        /// </summary>
        private void BaseComList_SelectedValueChanged(object sender, EventArgs e)
        {
            if (this.BaseComList.SelectedItem == null)
            {
                return;
            }
            this.box.Text = this.BaseComList.SelectedItem.ToString();
            this.box.SelectedIndex = this.BaseComList.SelectedIndex;
            this.box.GDropDownClose();
        }

        public void update()
        {
            if (this.box.Items != null)
            {
                // Clearing first lets update be called again after the box's items change without
                // duplicating rows.
                this.BaseComList.Items.Clear();
                foreach (object current in this.box.Items)
                {
                    this.BaseComList.Items.Add(current);
                }
                // Each row is 22 pixels plus 4 for the border; 3 items give 70, and a
                // DropDownHeight of 60 caps it at 60.
                this.Height = 22 * this.box.Items.Count + 4;
                if (this.Height > this.box.DropDownHeight)
                {
                    this.Height = this.box.DropDownHeight;
                }
                // A DropDownWidth of 120 makes the panel match the box's own width; any other
                // value is used as given.
                if (this.box.DropDownWidth != 120)
                {
                    this.Width = this.box.DropDownWidth;
                }
                else
                {
                    this.Width = this.box.Width;
                }
                // No selection (-1) is not pushed to the list, and any exception while setting the
                // index is ignored, leaving the list's selection as it was.
                if (this.box.SelectedIndex != -1)
                {
                    try
                    {
                        this.BaseComList.SelectedIndex = this.box.SelectedIndex;
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // With no item collection, the panel is one row high.
                this.Height = 22;
                this.Width = this.box.Width;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The scrollbar and list reference each other through BindControl and GVScroll. The list's
        /// ItemHeight of 22 matches the row height used in update.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GComboBoxItem));
            this.gvScrollBar1 = new GVScrollBar();
            this.BaseComList = new GListBox();
            this.SuspendLayout();
            // 
            // gvScrollBar1
            // 
            this.gvScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gvScrollBar1.AutoSize = true;
            this.gvScrollBar1.BindControl = this.BaseComList;
            this.gvScrollBar1.ColorBg = System.Drawing.Color.FromArgb(((int) (((byte) (235)))), ((int) (((byte) (243)))), ((int) (((byte) (246)))));
            this.gvScrollBar1.ColorLine = System.Drawing.Color.FromArgb(((int) (((byte) (220)))), ((int) (((byte) (230)))), ((int) (((byte) (240)))));
            this.gvScrollBar1.ImageDownArrow = ((System.Drawing.Image) (resources.GetObject("gvScrollBar1.ImageDownArrow")));
            this.gvScrollBar1.ImageThumb = ((System.Drawing.Image) (resources.GetObject("gvScrollBar1.ImageThumb")));
            this.gvScrollBar1.ImageUpArrow = ((System.Drawing.Image) (resources.GetObject("gvScrollBar1.ImageUpArrow")));
            this.gvScrollBar1.Location = new System.Drawing.Point(253, 2);
            this.gvScrollBar1.Margin = new System.Windows.Forms.Padding(0);
            this.gvScrollBar1.Maximum = 100;
            this.gvScrollBar1.Minimum = 1;
            this.gvScrollBar1.Name = "gvScrollBar1";
            this.gvScrollBar1.Size = new System.Drawing.Size(14, 146);
            this.gvScrollBar1.SmallChange = 1;
            this.gvScrollBar1.TabIndex = 1;
            this.gvScrollBar1.ThumbHeight = 0;
            this.gvScrollBar1.Value = 0;
            // 
            // BaseComList
            // 
            this.BaseComList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BaseComList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.BaseComList.FormattingEnabled = true;
            this.BaseComList.GVScroll = this.gvScrollBar1;
            this.BaseComList.IsMoveSed = true;
            this.BaseComList.ItembgImg = ((System.Drawing.Bitmap) (resources.GetObject("BaseComList.ItembgImg")));
            this.BaseComList.ItemHeight = 22;
            this.BaseComList.Location = new System.Drawing.Point(0, 0);
            this.BaseComList.Margin = new System.Windows.Forms.Padding(0);
            this.BaseComList.Name = "BaseComList";
            this.BaseComList.RowBackColor2 = System.Drawing.Color.FromArgb(255, 255, 255);
            this.BaseComList.SelectedColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.BaseComList.Size = new System.Drawing.Size(269, 150);
            this.BaseComList.TabIndex = 0;
            this.BaseComList.SelectedValueChanged += new System.EventHandler(this.BaseComList_SelectedValueChanged);
            // 
            // GComboBoxItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.gvScrollBar1);
            this.Controls.Add(this.BaseComList);
            this.Name = "GComboBoxItem";
            this.Size = new System.Drawing.Size(269, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
