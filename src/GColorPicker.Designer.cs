using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ALLATRO.OA.Assistant.Widgets;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    public partial class GColorPicker : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        #region 代码
        private ColorChangeEventHandler OnColorChange;

        public event ColorChangeEventHandler ColorChangeEvent
        {
            add { OnColorChange += value; }
            remove { OnColorChange -= value; }
        }

        private byte max = 85;
        private Color _selectedColor = Color.Transparent;
        private Color _selectColor = Color.FromArgb(19, 174, 233);

        private object selectname = null;
        private Panel[] panel = new Panel[85];
        Color[] color = new Color[]{
            Color.FromArgb(126,0,0),Color.FromArgb(128,45,0),Color.FromArgb(132,77,0),Color.FromArgb(138,126,0),Color.FromArgb(72,106,0),Color.FromArgb(0,94,19),Color.FromArgb(0,86,30),Color.FromArgb(0,88,82),Color.FromArgb(0,88,130),Color.FromArgb(0,50,102),Color.FromArgb(0,26,88),Color.FromArgb(1,0,76),Color.FromArgb(48,0,74),Color.FromArgb(80,0,67),Color.FromArgb(102,1,68),Color.FromArgb(112,1,56),Color.FromArgb(83,83,83),
            Color.FromArgb(164,0,0),Color.FromArgb(168,63,0),Color.FromArgb(172,105,0),Color.FromArgb(182,167,0),Color.FromArgb(99,140,11),Color.FromArgb(12,125,36),Color.FromArgb(0,114,48),Color.FromArgb(0,116,109),Color.FromArgb(0,116,170),Color.FromArgb(0,72,134),Color.FromArgb(0,46,116),Color.FromArgb(17,11,100),Color.FromArgb(67,0,99),Color.FromArgb(106,0,92),Color.FromArgb(164,0,84),Color.FromArgb(164,0,50),Color.FromArgb(124,124,124),
            Color.FromArgb(230,0,10),Color.FromArgb(235,94,0),Color.FromArgb(244,149,0),Color.FromArgb(255,240,1),Color.FromArgb(142,194,31),Color.FromArgb(35,172,57),Color.FromArgb(0,154,68),Color.FromArgb(0,158,148),Color.FromArgb(0,159,243),Color.FromArgb(0,103,184),Color.FromArgb(0,70,158),Color.FromArgb(29,31,136),Color.FromArgb(94,25,134),Color.FromArgb(148,7,126),Color.FromArgb(228,0,118),Color.FromArgb(230,0,75),Color.FromArgb(149,149,149),
            Color.FromArgb(236,105,65),Color.FromArgb(241,144,72),Color.FromArgb(247,178,80),Color.FromArgb(255,241,91),Color.FromArgb(179,212,101),Color.FromArgb(126,194,105),Color.FromArgb(49,176,109),Color.FromArgb(17,180,174),Color.FromArgb(0,179,238),Color.FromArgb(68,137,201),Color.FromArgb(85,109,180),Color.FromArgb(94,82,159),Color.FromArgb(137,87,160),Color.FromArgb(173,92,159),Color.FromArgb(234,103,159),Color.FromArgb(235,105,117),Color.FromArgb(160,160,160),
            Color.FromArgb(242,155,117),Color.FromArgb(245,177,128),Color.FromArgb(249,203,138),Color.FromArgb(255,246,153),Color.FromArgb(203,225,152),Color.FromArgb(172,213,152),Color.FromArgb(136,201,152),Color.FromArgb(133,204,200),Color.FromArgb(125,203,244),Color.FromArgb(137,171,218),Color.FromArgb(141,151,202),Color.FromArgb(142,130,187),Color.FromArgb(170,137,188),Color.FromArgb(196,144,189),Color.FromArgb(241,158,191),Color.FromArgb(241,156,156),Color.FromArgb(201,201,201)
            };
        #endregion

        public Color SelectedColor
        {
            get { return _selectedColor; }
            set { _selectedColor = value; }
        }

        /// <summary>
        /// 初始化颜色板
        /// </summary>
        private void BuildPalette()
        {
            //计算每个颜色方块间的间距
            byte width = 12;
            byte height = 12;
            byte margin = 1;
            byte spaceLeft = 5;             //第一个颜色块左边空白
            int top = spaceLeft;
            int left = spaceLeft;

            for (int i = 0; i < max; i++)
            {
                panel[i] = new Panel();
                panel[i].Width = width;
                panel[i].Height = height;
                panel[i].Location = new Point(left, top);
                this.Controls.Add(panel[i]);
                if (left < 16 * (width + margin))
                {
                    left += width + margin;
                }
                else
                {
                    left = spaceLeft;
                    top += height + margin;
                }
                panel[i].BackColor = color[i];
                panel[i].MouseEnter += new System.EventHandler(this.OnMouseEnterPanel);
                panel[i].MouseLeave += new System.EventHandler(this.OnMouseLeavePanel);
                panel[i].MouseDown += new MouseEventHandler(this.OnMouseDownPanel);
                panel[i].MouseUp += new MouseEventHandler(this.OnMouseUpPanel);
                panel[i].Paint += new PaintEventHandler(this.OnPanelPaint);
            }
        }

        /// <summary>
        /// 鼠标进入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseEnterPanel(object sender, EventArgs e)
        {
            DrawPanel(sender, 1);
        }

        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseLeavePanel(object sender, EventArgs e)
        {
            if (selectname != null)
            {
                for (int i = 0; i < max; i++)
                    if (selectname != panel[i])
                        DrawPanel(panel[i], 3);
            }
            else
                DrawPanel(sender, 3);
        }

        /// <summary>
        /// 鼠标按键按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseDownPanel(object sender, MouseEventArgs e)
        {
            DrawPanel(sender, 2);
            _selectedColor = ((Panel)sender).BackColor;
            if (OnColorChange != null)
                OnColorChange(this, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 0));
        }

        /// <summary>
        /// 鼠标按键弹起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseUpPanel(object sender, MouseEventArgs e)
        {
            Panel panel = (Panel)sender;
            _selectColor = panel.BackColor;
            selectname = panel;
        }

        /// <summary>
        /// 根据状体不同绘制颜色块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="state"></param>
        private void DrawPanel(object sender, byte state)
        {
            Panel panel = (Panel)sender;
            if (state != 0)
            {
                Graphics g = panel.CreateGraphics();
                Pen lightPen, darkPen;
                if (state == 3)
                {
                    lightPen = new Pen(panel.BackColor);
                    darkPen = new Pen(panel.BackColor);
                }
                else if (state == 1)
                {
                    lightPen = new Pen(Color.White);
                    darkPen = new Pen(Color.White);
                }
                else if (state == 2)
                {
                    lightPen = new Pen(Color.White);
                    darkPen = new Pen(Color.White);
                }
                else
                {
                    lightPen = new Pen(Color.White);
                    darkPen = new Pen(Color.White);
                }

                Rectangle r = panel.ClientRectangle;
                Point tl = new Point(r.Left, r.Top);
                Point tr = new Point(r.Right - 1, r.Top);
                Point bl = new Point(r.Left, r.Bottom - 1);
                Point br = new Point(r.Right - 1, r.Bottom - 1);
                g.DrawLine(lightPen, tl, tr);
                g.DrawLine(lightPen, tl, bl);
                g.DrawLine(darkPen, tr, br);
                g.DrawLine(darkPen, bl, br);

                lightPen.Dispose();
                darkPen.Dispose();
                g.Dispose();
            }
        }

        /// <summary>
        /// 颜色块绘制完成后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPanelPaint(object sender, PaintEventArgs e)
        {
            // The selected swatch gets its border back; the others draw nothing more.
            DrawPanel(sender, sender == selectname ? (byte)2 : (byte)0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
