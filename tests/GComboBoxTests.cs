using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ALLATRO.OA.Assistant.Widgets.Control;
using NUnit.Framework;

namespace ALLATRO.OA.Assistant.Widgets.Tests
{
    public class GComboBoxTests
    {
        private static GComboBox Combo(params string[] items)
        {
            GComboBox box = new GComboBox();
            box.Location = new Point(10, 10);
            foreach (string item in items)
            {
                box.Items.Add(item);
            }
            return box;
        }

        private static void Press(GComboBox box)
        {
            Ui.Call(box, "OnMouseDown", Ui.Mouse(100, 10));
            Application.DoEvents();
        }

        private static GListBox DropDownList(GComboBox box)
        {
            return Ui.Field<GComboBoxItem>(box, "_GComboBoxItem").Controls.OfType<GListBox>().Single();
        }

        [Test]
        public void PickingAnItemInTheDropDownSelectsItAndClosesTheList()
        {
            GComboBox box = Combo("Beijing", "Shanghai", "Guangzhou");
            List<string> events = new List<string>();
            box.SelectedIndexChanged += delegate { events.Add("index"); };
            box.SelectedItemChanged += delegate { events.Add("item"); };
            box.SelectedValueChanged += delegate { events.Add("value"); };
            using (Ui.Show(box))
            {
                Press(box);
                GDropDown dropDown = Ui.Field<GDropDown>(box, "_GDropDown");
                Assert.IsTrue(dropDown.Visible);
                Assert.AreEqual(box.PointToScreen(new Point(0, 22)), dropDown.Location);
                CollectionAssert.AreEqual(new[] { "Beijing", "Shanghai", "Guangzhou" }, DropDownList(box).Items);

                DropDownList(box).SelectedIndex = 1;
                Application.DoEvents();

                Assert.AreEqual("Shanghai", box.Text);
                Assert.AreEqual(1, box.SelectedIndex);
                Assert.AreEqual("Shanghai", box.SelectedItem);
                CollectionAssert.IsSupersetOf(events, new[] { "index", "item", "value" });
                Assert.IsFalse(dropDown.Visible);

                Press(box);
                Assert.IsTrue(dropDown.Visible, "a click opens the list again");
                Cursor.Position = box.PointToScreen(new Point(60, 10));
                dropDown.Close(ToolStripDropDownCloseReason.AppClicked);
                Assert.IsTrue(dropDown.Visible, "a click on the combo is left to the combo");
                Press(box);
                Assert.IsFalse(dropDown.Visible, "a click on the open combo closes it");
                Press(box);
                Cursor.Position = new Point(450, 350);
                dropDown.Close(ToolStripDropDownCloseReason.AppClicked);
                Assert.IsFalse(dropDown.Visible, "a click elsewhere closes it");
            }
        }

        [Test]
        public void SortedKeepsItemsInTextOrder()
        {
            GComboBox box = Combo("pear", "apple");
            CollectionAssert.AreEqual(new[] { "pear", "apple" }, box.Items, "unsorted keeps the order of adding");
            box.Items.Insert(0, "fig");
            Assert.AreEqual("fig", box.Items[0]);

            box.Sorted = true;
            CollectionAssert.AreEqual(new[] { "apple", "fig", "pear" }, box.Items);
            Assert.AreEqual(1, box.Items.Add("banana"));
            box.Items.Insert(0, "zucchini");
            box.Items[0] = "quince";
            CollectionAssert.AreEqual(new[] { "banana", "fig", "pear", "quince", "zucchini" }, box.Items);
        }

        [Test]
        public void ChangingItemsRefreshesTheOpenList()
        {
            GComboBox box = Combo("one", "two");
            using (Ui.Show(box))
            {
                Press(box);
                box.Items.Add("three");
                box.Items.Remove("one");
                CollectionAssert.AreEqual(new[] { "two", "three" }, DropDownList(box).Items);
                box.Items.Clear();
                Assert.AreEqual(0, DropDownList(box).Items.Count);
                box.Items.Add(3);
                CollectionAssert.AreEqual(new object[] { 3 }, DropDownList(box).Items, "items of any type");
            }
        }

        [Test]
        public void DropDownListStyleHidesTheTextBoxAndDrawsTheText()
        {
            GComboBox box = Combo("Beijing");
            using (Ui.Show(box))
            {
                TextBox text = box.Controls.OfType<TextBox>().Single();
                Assert.IsTrue(text.Visible);
                box.DropDownStyle = ComboBoxStyle.DropDownList;
                Assert.IsFalse(text.Visible);
                box.SelectedIndex = 0;
                using (Bitmap blank = Ui.Paint(Combo()))
                using (Bitmap drawn = Ui.Paint(box))
                {
                    bool differs = false;
                    for (int x = 3; x < 60; x++)
                    {
                        for (int y = 4; y < 20; y++)
                        {
                            differs |= drawn.GetPixel(x, y) != blank.GetPixel(x, y);
                        }
                    }
                    Assert.IsTrue(differs, "the chosen text is drawn");
                }
            }
        }

        [Test]
        public void TypingAfterASelectionKeepsTheTypedText()
        {
            GComboBox box = Combo("Beijing", "Shanghai");
            box.SelectedIndex = 1;
            box.DropDownStyle = ComboBoxStyle.DropDown;
            TextBox text = box.Controls.OfType<TextBox>().Single();
            Assert.Greater(text.MaxLength, box.Text.Length, "longer text can be typed");
            text.AppendText(" East");
            Assert.AreEqual("Shanghai East", box.Text);
        }

        [Test]
        public void TheScrollBarShowsOnlyWhenItemsOutgrowTheDropDown()
        {
            GComboBox many = Combo("1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12");
            GComboBox few = Combo("1", "2", "3");
            few.Location = new Point(10, 40);
            using (Ui.Show(many, few))
            {
                Press(many);
                GVScrollBar bar = Ui.Field<GComboBoxItem>(many, "_GComboBoxItem").Controls.OfType<GVScrollBar>().Single();
                GListBox list = DropDownList(many);
                Assert.IsTrue(bar.Visible);
                Assert.AreEqual(12, bar.Maximum);
                Assert.AreEqual(list.Height / list.ItemHeight, bar.ThumbHeight);
                bar.Value = 3;
                Assert.AreEqual(3, list.TopIndex);
                Press(many);

                Press(few);
                Assert.IsFalse(Ui.Field<GComboBoxItem>(few, "_GComboBoxItem").Controls.OfType<GVScrollBar>().Single().Visible);
            }
        }

        [Test]
        public void SelectedItemRules()
        {
            GComboBox box = Combo("a", "b");
            box.SelectedItem = "b";
            Assert.AreEqual(1, box.SelectedIndex);
            box.SelectedItem = "missing";
            Assert.AreEqual(1, box.SelectedIndex, "an unknown item leaves the selection");
            box.SelectedItem = null;
            Assert.AreEqual(-1, box.SelectedIndex);
            Assert.IsNull(box.SelectedItem);
        }
    }
}
