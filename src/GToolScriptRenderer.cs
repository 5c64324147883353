/*
 * Paints Windows Forms tool strips, menus and drop-downs with bitmap skins, and fixes the size of
 * each item so the skins line up. A constructor fills a ToolStripSet, either from a size mode or
 * from caller-supplied bitmaps and sizes, and sets four shared background images. Initialize and
 * InitializeItem run when the renderer is attached to a strip. They turn off AutoSize and set item
 * widths, heights and margins from ToolTableSet. The OnRender overrides then pick a state index
 * from each item's Selected, Pressed or Checked flags and pass it, with the matching image, to
 * ImageDrawRect.DrawRect.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ALLATRO.OA.Assistant.Widgets.Class;

namespace ALLATRO.OA.Assistant.Widgets.Control
{
    public class GToolScriptRenderer : ToolStripRenderer
    {
        /// <summary>
        /// Holds the skin images, sizes, margin and background colour used by InitializeItem and by
        /// every OnRender override. Each constructor must assign it before the renderer is used.
        /// </summary>
        ToolStripSet ToolTableSet;
        /// <summary>
        /// Skin bitmaps loaded from the project resources by every constructor; _MbgImg draws
        /// highlighted menu items, _TSDbgImg drop-down menu backgrounds and _Sepebg drop-down
        /// separators.
        /// </summary>
        Bitmap _TopBgImg;
        Bitmap _TSDbgImg;
        Bitmap _MbgImg;
        Bitmap _Sepebg;
        /// <summary>
        /// Shared scratch value that each background-painting override overwrites before drawing,
        /// so it carries nothing from one paint to the next.
        /// </summary>
        int stateIndex;
        /// <summary>
        /// The parameterless form uses the small skin set.
        /// </summary>
        public GToolScriptRenderer()
        {
            init(ToolScriptSizeMode.small);
        }
        public GToolScriptRenderer(ToolScriptSizeMode sizemode)
        {
            init(sizemode);
        }
        /// <summary>
        /// Uses the caller's six bitmaps, sizes, padding and colour in place of the built-in item
        /// skins. w, h, splitwidth and tStDrDoBtn are passed to ToolStripSet in that order.
        /// </summary>
        public GToolScriptRenderer(Bitmap bt1, Bitmap bt2, Bitmap bt3, Bitmap bt4, Bitmap bt5, Bitmap bt6, int w, int h, int splitwidth, int tStDrDoBtn, Padding paddint, Color bgcolor)
        {
            _TopBgImg = Properties.Resources.topbg;
            _TSDbgImg = Properties.Resources.tsdbg;
            _MbgImg = Properties.Resources.mbg;
            _Sepebg = Properties.Resources.sepebg;
            ToolTableSet = new ToolStripSet(bt1, bt2, bt3, bt4, bt5, bt6, w, h, splitwidth, tStDrDoBtn, paddint, bgcolor);
        }
        /// <summary>
        /// Only the small and normal modes assign ToolTableSet. They share every bitmap except the
        /// first and differ in the first two sizes, 23 and 23 against 25 and 25.
        /// </summary>
        private void init(ToolScriptSizeMode sizemode)
        {
            _TopBgImg = Properties.Resources.topbg;
            _TSDbgImg = Properties.Resources.tsdbg;
            _MbgImg = Properties.Resources.mbg;
            _Sepebg = Properties.Resources.sepebg;
            if (sizemode == ToolScriptSizeMode.small)
            {
                ToolTableSet = new ToolStripSet(Properties.Resources.itembg_small, Properties.Resources.itembg_left, Properties.Resources.itembg_right, Properties.Resources.itembg, Properties.Resources.itembg_arrow_overflow, Properties.Resources.itembg_arrow, 23, 23, 40, 30, new Padding(2, 0, 2, 0), Color.Transparent);
            }
            else if (sizemode == ToolScriptSizeMode.normal)
            {
                ToolTableSet = new ToolStripSet(Properties.Resources.itembg, Properties.Resources.itembg_left, Properties.Resources.itembg_right, Properties.Resources.itembg, Properties.Resources.itembg_arrow_overflow, Properties.Resources.itembg_arrow, 25, 25, 40, 30, new Padding(2, 0, 2, 0), Color.Transparent);
            }
        }

        /// <summary>
        /// 初始化父菜单
        /// </summary>
        /// <param name="item">菜单项</param>
        protected virtual void InitializeToolStripMenuItem(ToolStripMenuItem item)
        {
            // Fixed size and left-aligned text; the loop applies the same settings to each nested
            // submenu.
            item.AutoSize = false;
            item.TextAlign = ContentAlignment.MiddleLeft;
            foreach (ToolStripItem item2 in item.DropDownItems)
            {
                if (item2 is ToolStripMenuItem)
                {
                    InitializeToolStripMenuItem(item2 as ToolStripMenuItem);
                }
            }
        }
        protected override void Initialize(ToolStrip toolStrip)
        {
            base.Initialize(toolStrip);
            // With AutoSize off, the strip keeps the size set in the designer or code instead of
            // growing to fit the sized items.
            toolStrip.AutoSize = false;
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
        }
        /// <summary>
        /// 初始化工具栏项（如果有文本，最好不要设置其大小。）
        /// </summary>
        /// <param name="item">工具栏项</param>
        protected override void InitializeItem(ToolStripItem item)
        {
            base.InitializeItem(item);
            // AutoSize is turned off first so the Width and Height values set below are kept
            // rather than recomputed from the content.
            item.AutoSize = false;
            item.Margin = ToolTableSet._paddint;
            // Separators keep their own height; every other item gets the common button height.
            if (!(item is ToolStripSeparator))
            {
                item.Height = ToolTableSet._tbtnh;
            }
            // Text boxes and combo boxes keep their widths and only get the margin and height set
            // above.
            if (!(item is ToolStripTextBox || item is ToolStripComboBox))
            {
                if (item is ToolStripButton)
                {
                    ToolStripButton tempitem = item as ToolStripButton;
                    // Buttons showing image and text get the wider split-button width; image-only
                    // or text-only buttons get the plain button width.
                    if (tempitem.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                    {
                        tempitem.Width = ToolTableSet._tSpBtnw;
                    }
                    else
                    {
                        item.Width = ToolTableSet._tbtnw;
                    }
                }
                if (item is ToolStripSplitButton)
                {
                    ToolStripSplitButton splitButton = item as ToolStripSplitButton;
                    splitButton.AutoSize = false;
                    // An ImageAndText split button keeps its current width less 5 px. Another
                    // InitializeItem call on the same button takes off 5 px more.
                    if (splitButton.DisplayStyle != ToolStripItemDisplayStyle.ImageAndText)
                    {
                        splitButton.Width = ToolTableSet._tSpBtnw;
                    }
                    else
                    {
                        splitButton.Width -= 5;
                    }
                    // Fixed 12 px arrow section, matching the arrow area
                    // OnRenderSplitButtonBackground draws into.
                    splitButton.DropDownButtonWidth = 12;
                    foreach (ToolStripItem item2 in splitButton.DropDownItems)
                    {
                        if (item2 is ToolStripMenuItem)
                        {
                            InitializeToolStripMenuItem(item2 as ToolStripMenuItem);
                        }
                    }
                }
                if (item is ToolStripDropDownButton)
                {
                    item.Width = ToolTableSet._tStDrDoBtn;
                    ToolStripDropDownButton button = item as ToolStripDropDownButton;
                    // The built-in arrow is hidden because OnRenderDropDownButtonBackground draws
                    // its own in the rightmost 12 px.
                    button.ShowDropDownArrow = false;
                    foreach (ToolStripItem item3 in button.DropDownItems)
                    {
                        if (item3 is ToolStripMenuItem)
                        {
                            InitializeToolStripMenuItem(item3 as ToolStripMenuItem);
                        }
                    }
                }
                if (item is ToolStripOverflowButton)
                {
                    // Narrow 6 by 28 overflow button, sized for the centred arrow image drawn in
                    // OnRenderOverflowButtonBackground.
                    item.Width = 6;
                    item.Height = 28;
                }
            }
        }
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStrip tstrip = e.ToolStrip;
            ToolStripItem item = e.Item;
            Graphics g = e.Graphics;
            // Rectangle in the item's own coordinates, starting at 0,0, so the skin covers the
            // whole item.
            Rectangle rect = new Rectangle(Point.Empty, item.Size);
            if (tstrip is MenuStrip)
            {
                // Top-level menu bar items are highlighted when selected or pressed, with 1 px
                // margins; any other state falls back to the base renderer.
                if (item.Selected && item.Enabled)
                {
                    ImageDrawRect.DrawRect(g, _MbgImg, rect, System.Drawing.Rectangle.FromLTRB(1, 1, 1, 1), 1, 1);
                }
                else if (item.Pressed && item.Enabled)
                {
                    ImageDrawRect.DrawRect(g, _MbgImg, rect, System.Drawing.Rectangle.FromLTRB(1, 1, 1, 1), 1, 1);
                }
                else
                {
                    base.OnRenderMenuItemBackground(e);
                }
            }
            else if (tstrip is ToolStripDropDown)
            {
                // Each drop-down item is stretched to the drop-down width minus 4, so a 150 px
                // drop-down gives 146 px items. This width is set while painting.
                item.Width = tstrip.Width - 4;
                if (item.Selected && item.Enabled)
                {
                    ImageDrawRect.DrawRect(g, _MbgImg, rect, System.Drawing.Rectangle.FromLTRB(3, 3, 3, 3), 1, 1);
                }
                else
                {
                    base.OnRenderMenuItemBackground(e);
                }
            }
            else if (tstrip != null)
            {
                // Items on any other strip are treated like drop-down items but also highlight
                // while pressed.
                item.Width = tstrip.Width - 4;
                if ((item.Selected || item.Pressed) && item.Enabled)
                {
                    ImageDrawRect.DrawRect(g, _MbgImg, rect, System.Drawing.Rectangle.FromLTRB(3, 3, 3, 3), 1, 1);
                }
                else
                {
                    base.OnRenderMenuItemBackground(e);
                }
            }
        }
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            Graphics graphics = e.Graphics;
            Rectangle affectedBounds = e.AffectedBounds;
            if (e.ToolStrip is ToolStripDropDownMenu)
            {
                // Drop-down menus first get the skin image, with a 30 px left margin for the image
                // column.
                ImageDrawRect.DrawRect(graphics, _TSDbgImg, affectedBounds, System.Drawing.Rectangle.FromLTRB(30, 3, 3, 3), 1, 1);
            }
            // The fill covers every strip, drop-down menus included. With the Color.Transparent
            // that init supplies, the fill changes no pixels, so the image drawn above stays
            // visible.
            using (Brush brush = new SolidBrush(ToolTableSet._bgcolor))
            {
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
            }
        }
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
                // The order matters: a button that is pressed while hovered gets 2, hovered alone
                // gets 1, checked but idle gets 2, otherwise 0. So a checked button shows state 1
                // while the mouse is over it.
                bool isChecked = (e.Item as ToolStripButton).Checked;
                if (e.Item.Pressed && e.Item.Selected)
                {
                    stateIndex = 2;
                }
                else if (e.Item.Selected)
                {
                    stateIndex = 1;
                }
                else if (isChecked)
                {
                    stateIndex = 2;
                }
                else
                {
                    stateIndex = 0;
                }
                ImageDrawRect.DrawRect(e.Graphics, ToolTableSet._toolBtnimg, new Rectangle(Point.Empty, e.Item.Size), Rectangle.FromLTRB(5, 15, 5, 5), stateIndex, 2);
        }
        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
                ToolStripDropDownButton button = e.Item as ToolStripDropDownButton;
                if (button != null)
                {
                    // Arrow area is the rightmost 12 px; for a 30 px button it starts at x = 18.
                    Rectangle arrowRect = new Rectangle(button.Width - 12, 0, 12, button.Height);
                    DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, e.Item, arrowRect, Color.Black, ArrowDirection.Down));
                    // Hover without press gives state 1, pressed gives 2, and anything else gives
                    // 0. The arrow is drawn before the skin image.
                    if (e.Item.Selected && !e.Item.Pressed)
                    {
                        stateIndex = 1;
                    }
                    else if (e.Item.Pressed)
                    {
                        stateIndex = 2;
                    }
                    else if (e.Item.Selected)
                    {
                        stateIndex = 2;
                    }
                    else
                    {
                        stateIndex = 0;
                    }
                    ImageDrawRect.DrawRect(e.Graphics, ToolTableSet._toolDropDownBtnimg, new Rectangle(Point.Empty, e.Item.Size), Rectangle.FromLTRB(10, 10, 10, 10), stateIndex, 2);
                }
        }
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
                int spbtnselected = 1;
                ToolStripSplitButton button = e.Item as ToolStripSplitButton;
                if (button != null)
                {
                    // The arrow rectangle is shifted 1 px left and the button part widened by 1
                    // px, so both overlap the joint between the two halves.
                    Rectangle arrowRect = new Rectangle(button.DropDownButtonBounds.X - 1, button.DropDownButtonBounds.Y, button.DropDownButtonBounds.Width, button.DropDownButtonBounds.Height);
                    Rectangle leftRect = new Rectangle(button.ButtonBounds.Location, new Size(button.ButtonBounds.Width + 1, button.ButtonBounds.Height));

                    Rectangle rightRect = button.DropDownButtonBounds;
                    // Removed first, so each paint leaves the button with one handler.
                    button.MouseMove -= itemmousemove;
                    // The handler casts its sender to ToolStripSplitButton, so it is only attached
                    // here, to split buttons.
                    button.MouseMove +=new System.Windows.Forms.MouseEventHandler(itemmousemove);

                    // Left half: hovered but not pressed gives 1. Otherwise ButtonSelected gives
                    // 3, a press alone gives 1, and an idle button gives 0. The value and the 3
                    // passed with it go to DrawRect with the left-half image.
                    if (button.Selected && !button.ButtonPressed)
                    {
                        spbtnselected = 1;
                    }
                    else if (button.ButtonSelected)
                    {
                        spbtnselected = 3;
                    }
                    else if (button.ButtonPressed)
                    {
                        spbtnselected = 1;
                    }
                    else
                    {
                        spbtnselected = 0;
                    }
                    ImageDrawRect.DrawRect(e.Graphics, ToolTableSet._toolSplitBtn_leftimg, leftRect, Rectangle.FromLTRB(10, 10, 10, 10), spbtnselected, 3);

                    // Right half uses the drop-down flags: hovered without the menu open gives 1,
                    // drop-down pressed gives 3, and an idle button gives 0. The arrow is drawn
                    // last, over the right-half image.
                    if (button.Selected && !button.DropDownButtonPressed)
                    {
                        spbtnselected = 1;
                    }
                    else if (button.DropDownButtonPressed)
                    {
                        spbtnselected = 3;
                    }
                    else if (button.Selected)
                    {
                        spbtnselected = 2;
                    }
                    else
                    {
                        spbtnselected = 0;
                    }
                    ImageDrawRect.DrawRect(e.Graphics, ToolTableSet._toolSplitBtn_rightimg, rightRect, Rectangle.FromLTRB(10, 10, 10, 10), spbtnselected, 3);
                    DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, e.Item, arrowRect, Color.Black, ArrowDirection.Down));
                }
        }
        protected void itemmousemove(object sender, MouseEventArgs e)
        {
            // The cast throws if the handler is attached to anything other than a split button.
            ToolStripSplitButton tempitem = (ToolStripSplitButton)sender;
            Rectangle tempRect = tempitem.ButtonBounds;
            tempRect.Contains(e.Location.X, e.Location.Y);
        }
        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            Graphics g = e.Graphics;
            Image img = ToolTableSet._toolArrowpic;
            // The arrow picture is centred with integer division. A 6 px wide item and a 4 px wide
            // picture give x = (6 - 4) / 2 = 1. The state skin is drawn after the picture.
            g.DrawImage(img, (e.Item.Size.Width - img.Width) / 2, (e.Item.Size.Height - img.Height) / 2, img.Width, img.Height);
            // Any press gives 2, hover alone gives 1, and idle gives 0.
            if (e.Item.Pressed && e.Item.Selected)
            {
                stateIndex = 2;
            }
            else if (e.Item.Pressed)
            {
                stateIndex = 2;
            }
            else if (e.Item.Selected)
            {
                stateIndex = 1;
            }
            else
            {
                stateIndex = 0;
            }
            ImageDrawRect.DrawRect(e.Graphics, ToolTableSet._toolArrowimg, new Rectangle(Point.Empty, e.Item.Size), System.Drawing.Rectangle.FromLTRB(0, 0, 0, 0), stateIndex, 2);
        }
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            if (e.Item is ToolStripMenuItem && e.Item.Selected)
            {
                // Arrows of highlighted menu items are forced to black; other arrows keep the
                // colour the caller chose.
                e.ArrowColor = Color.Black;
            }
            base.OnRenderArrow(e);
        }
        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            // Disabled items use the base renderer, which draws the image in its disabled style.
            if (!e.Item.Enabled)
            {
                base.OnRenderItemImage(e);
            }
            else
            {
                if (e.Image != null)
                {
                    // Enabled images are centred in the configured button size, not the item's
                    // real size. With a 23 px button width and a 16 px image, x = (23 - 16) / 2 =
                    // 3. Wider items therefore keep the image at the left.
                    e.Graphics.DrawImage(e.Image, new Rectangle(new Point((ToolTableSet._tbtnw - e.Image.Width) / 2, (ToolTableSet._tbtnh - e.Image.Height) / 2), e.Image.Size));
                }
            }
        }
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            if (e.Item is ToolStripButton)
            {
                // ClearType grid fitting applies only to ToolStripButton text.
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            }
            // Drop-down menu items whose parent is also a menu item, such as submenu entries, get
            // their text raised 3 px. Other drop-down items keep y unchanged, and menu bar items
            // are skipped entirely.
            if (e.Item is ToolStripMenuItem && !(e.Item.Owner is MenuStrip))
            {
                int y = 0;
                if (e.Item.OwnerItem is ToolStripMenuItem)
                {
                    y = 3;
                }
                e.TextRectangle = new Rectangle(e.TextRectangle.X, e.TextRectangle.Y - y, e.TextRectangle.Width, e.TextRectangle.Height);
            }
            base.OnRenderItemText(e);
        }
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            Rectangle contentRect = e.Item.ContentRectangle;
            Graphics graphics = e.Graphics;
            // The separator skips the 30 px image column: a 100 px wide content area starting at x
            // = 0 becomes x = 29, width 70.
            contentRect.X += 30 - 1;
            contentRect.Width -= 30;
            // Separators are drawn only in drop-downs; on any other strip this override draws
            // nothing.
            if (toolStrip is ToolStripDropDown)
            {
                ImageDrawRect.DrawRect(graphics, _Sepebg, contentRect, System.Drawing.Rectangle.FromLTRB(2, 0, 30, 0), 1, 1);
            }
        }

    }
}
