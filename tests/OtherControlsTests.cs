/*
 * Checks two controls. GColorPicker lays 85 swatch panels in rows of 17 on a 13-pixel pitch, and a
 * mouse-down on a swatch raises ColorChangeEvent with the picker as sender and that swatch's
 * colour selected. GHeadBox paints its BackImage and switches its outside border colour while the
 * mouse is over it.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ALLATRO.OA.Assistant.Widgets.Control;
using NUnit.Framework;

namespace ALLATRO.OA.Assistant.Widgets.Tests
{
    public class OtherControlsTests
    {
        [Test]
        public void ColorPickerRaisesItsEventWithThePressedSwatch()
        {
            GColorPicker picker = new GColorPicker();
            Panel[] swatches = picker.Controls.OfType<Panel>().ToArray();
            Assert.AreEqual(85, swatches.Length);
            // Swatch 16 ends the first row: 5 + 16 * 13 = 213.
            Assert.AreEqual(new Point(5 + 16 * 13, 5), swatches[16].Location, "17 to a row");
            // Swatch 68 is 4 * 17, the first of the fifth row.
            Assert.AreEqual(new Point(5, 5 + 4 * 13), swatches[68].Location, "five rows");

            object sender = null;
            picker.ColorChangeEvent += delegate(object s, MouseEventArgs e) { sender = s; };
            using (Ui.Show(picker))
            {
                // The handler on the swatch, not the picker, is called, so the event must pass
                // through to the picker.
                Ui.Call(swatches[20], "OnMouseDown", Ui.Mouse(3, 3));
            }
            Assert.AreSame(picker, sender);
            Assert.AreEqual(swatches[20].BackColor, picker.SelectedColor);
        }

        [Test]
        public void HeadBoxDrawsItsImageAndSwitchesBordersOnHover()
        {
            GHeadBox head = new GHeadBox();
            head.BackImage = Ui.Frames(20, 20, Color.Blue);
            head.OutsideborderColor = Color.Red;
            head.OutsideborderColorHover = Color.Lime;
            using (Ui.Show(head))
            {
                using (Bitmap drawn = Ui.Paint(head))
                {
                    Assert.AreEqual(Color.Blue.ToArgb(), drawn.GetPixel(34, 31).ToArgb());
                    // Before hover the border pixel at x 0 is more red than green; after
                    // OnMouseEnter the hover colour wins.
                    Assert.Greater(drawn.GetPixel(0, 31).R, drawn.GetPixel(0, 31).G);
                }
                bool entered = false;
                head.MouseEnter += delegate { entered = true; };
                Ui.Call(head, "OnMouseEnter", System.EventArgs.Empty);
                Assert.IsTrue(entered, "MouseEnter is raised");
                using (Bitmap drawn = Ui.Paint(head))
                {
                    Assert.Greater(drawn.GetPixel(0, 31).G, drawn.GetPixel(0, 31).R);
                }
            }
        }
    }
}
