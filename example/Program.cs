using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ALLATRO.OA.Assistant.Widgets.Control;

namespace ALLATRO.OA.Assistant.Widgets.Example
{
    /// <summary>
    /// One form that puts each control of the library to use; every event prints one line.
    /// </summary>
    public class ExampleForm : Form
    {
        private readonly IContainer components = new Container();

        public ExampleForm()
        {
            Text = "Widgets example";
            ClientSize = new Size(560, 420);
            BackColor = Color.White;

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Renderer = new GToolScriptRenderer();
            foreach (Color color in new[] { Color.SteelBlue, Color.IndianRed })
            {
                ToolStripButton imageButton = new ToolStripButton(null, Swatch(color), Print("toolbar: image button " + color.Name));
                imageButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
                toolStrip.Items.Add(imageButton);
            }
            toolStrip.Items.Add(new ToolStripSeparator());
            ToolStripButton textButton = new ToolStripButton("Save", Swatch(Color.SeaGreen), Print("toolbar: Save"));
            textButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            toolStrip.Items.Add(textButton);
            ToolStripSplitButton splitButton = new ToolStripSplitButton(null, Swatch(Color.Goldenrod), Print("toolbar: split button"));
            splitButton.DropDownItems.Add("Split item A", null, Print("toolbar: Split item A"));
            splitButton.DropDownItems.Add("Split item B", null, Print("toolbar: Split item B"));
            toolStrip.Items.Add(splitButton);
            ToolStripDropDownButton dropDownButton = new ToolStripDropDownButton(null, Swatch(Color.MediumPurple));
            dropDownButton.DropDownItems.Add("Drop item A", null, Print("toolbar: Drop item A"));
            dropDownButton.DropDownItems.Add(new ToolStripSeparator());
            dropDownButton.DropDownItems.Add("Drop item B", null, Print("toolbar: Drop item B"));
            toolStrip.Items.Add(dropDownButton);
            // Their menus draw with the toolbar's renderer too, which Mono does not hand on by itself.
            splitButton.DropDown.Renderer = toolStrip.Renderer;
            dropDownButton.DropDown.Renderer = toolStrip.Renderer;

            GComboBox comboBox = new GComboBox();
            comboBox.Location = new Point(12, 40);
            foreach (string city in new[] { "Beijing", "Shanghai", "Guangzhou", "Shenzhen", "Hangzhou", "Chengdu", "Wuhan", "Nanjing", "Xi'an", "Tianjin" })
            {
                comboBox.Items.Add(city);
            }
            comboBox.SelectedIndexChanged += delegate { Console.WriteLine("combo: SelectedIndexChanged " + comboBox.SelectedIndex); };
            comboBox.SelectedItemChanged += delegate { Console.WriteLine("combo: SelectedItemChanged " + comboBox.SelectedItem); };
            comboBox.SelectedValueChanged += delegate { Console.WriteLine("combo: SelectedValueChanged " + comboBox.Text); };

            GListBox listBox = new GListBox();
            listBox.Location = new Point(12, 80);
            listBox.Size = new Size(150, 120);
            for (int i = 1; i <= 20; i++)
            {
                listBox.Items.Add("List item " + i);
            }
            GVScrollBar scrollBar = new GVScrollBar();
            scrollBar.Location = new Point(162, 80);
            scrollBar.Size = new Size(14, 120);
            scrollBar.BindControl = listBox;
            listBox.GVScroll = scrollBar;

            GContextMenu menu = new GContextMenu();
            menu.Items.Add("Menu item 1", null, Print("menu: Menu item 1"));
            menu.Items.Add("Menu item 2", null, Print("menu: Menu item 2"));
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Menu item 3", null, Print("menu: Menu item 3"));
            GSplitButton gSplitButton = new GSplitButton();
            gSplitButton.Text = "Split";
            gSplitButton.Location = new Point(200, 40);
            gSplitButton.ConMenuStrip = menu;
            gSplitButton.LeftOnClick += delegate { Console.WriteLine("split button: LeftOnClick"); };
            gSplitButton.RightOnClick += delegate { Console.WriteLine("split button: RightOnClick"); };

            GColorPicker colorPicker = new GColorPicker();
            colorPicker.Location = new Point(200, 80);
            colorPicker.Size = new Size(232, 72);
            colorPicker.ColorChangeEvent += delegate { Console.WriteLine("color picker: ColorChangeEvent " + colorPicker.SelectedColor); };

            GHeadBox headBox = new GHeadBox();
            headBox.Location = new Point(450, 80);
            headBox.BackImage = Swatch(Color.CornflowerBlue);
            headBox.OutsideborderColorHover = Color.SteelBlue;

            GWebBrowser webBrowser = new GWebBrowser();
            webBrowser.Location = new Point(200, 170);
            webBrowser.Size = new Size(340, 230);
            webBrowser.DelayPageUrl = "about:blank";

            GNotifyIcon notifyIcon = new GNotifyIcon();
            components.Add(notifyIcon);

            Controls.AddRange(new System.Windows.Forms.Control[] { webBrowser, headBox, colorPicker, gSplitButton, scrollBar, listBox, comboBox, toolStrip });
        }

        private static EventHandler Print(string line)
        {
            return delegate { Console.WriteLine(line); };
        }

        /// <summary>
        /// A flat square, standing in for an icon.
        /// </summary>
        private static Bitmap Swatch(Color color)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
            }
            return bitmap;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }
}
