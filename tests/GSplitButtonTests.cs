/*
 * Tests for GSplitButton, covering which zone a left-button release hits, the events each release
 * raises, where the context menu opens, and which frame of BackImg each state draws. Releases and
 * moves are sent straight to the protected handlers. The menu's Visible flag and screen location
 * show whether it opened and where.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ALLATRO.OA.Assistant.Widgets.Control;
using NUnit.Framework;

namespace ALLATRO.OA.Assistant.Widgets.Tests
{
    public class GSplitButtonTests
    {
        /// <summary>
        /// Seven frame colours. From the assertions, frame 0 is normal, 1 is left hover, 5 is right
        /// pressed and 6 is focused.
        /// </summary>
        private static readonly Color[] FrameColors = { Color.Red, Color.Green, Color.Blue, Color.Yellow, Color.Cyan, Color.Magenta, Color.Gray };

        /// <summary>
        /// Builds a button whose two click events append "left" or "right" to the shared list. This
        /// lets each test check the order and count of raised events.
        /// </summary>
        private static GSplitButton Button(List<string> clicks)
        {
            GSplitButton button = new GSplitButton();
            button.LeftOnClick += delegate { clicks.Add("left"); };
            button.RightOnClick += delegate { clicks.Add("right"); };
            button.ConMenuStrip = new GContextMenu();
            button.ConMenuStrip.Items.Add("item");
            return button;
        }

        [Test]
        public void ClicksOnEachZoneRaiseTheirEventAndOpenTheMenu()
        {
            List<string> clicks = new List<string>();
            GSplitButton button = Button(clicks);
            using (Ui.Show(button))
            {
                // A release at x=30 falls in the left zone, and x=70 falls in the right zone.
                Ui.Call(button, "OnMouseUp", Ui.Mouse(30, 10));
                CollectionAssert.AreEqual(new[] { "left" }, clicks);
                Assert.IsFalse(button.ConMenuStrip.Visible);

                Ui.Call(button, "OnMouseUp", Ui.Mouse(70, 10));
                CollectionAssert.AreEqual(new[] { "left", "right" }, clicks);
                Assert.IsTrue(button.ConMenuStrip.Visible);
                // The menu is expected just below the button at client point (61, 24).
                Assert.AreEqual(button.PointToScreen(new Point(61, 24)), button.ConMenuStrip.Location);
                button.ConMenuStrip.Close();

                // A right-button release or a release at x=200, outside the button, must add no
                // event.
                Ui.Call(button, "OnMouseUp", Ui.Mouse(30, 10, MouseButtons.Right));
                Assert.AreEqual(2, clicks.Count, "only the left button clicks");
                Ui.Call(button, "OnMouseUp", Ui.Mouse(200, 10));
                Assert.AreEqual(2, clicks.Count, "a release off the button clicks nothing");
                Assert.IsFalse(button.ConMenuStrip.Visible);
            }
        }

        [Test]
        public void LeftSplitGivesTheMenuToTheNarrowLeftZone()
        {
            List<string> clicks = new List<string>();
            GSplitButton button = Button(clicks);
            // With IsSplit set to Left, a release at x=10 opens the menu at the button's
            // bottom-left corner.
            button.IsSplit = GSplitButton.ISsplit.Left;
            using (Ui.Show(button))
            {
                Ui.Call(button, "OnMouseUp", Ui.Mouse(10, 10));
                Assert.IsTrue(button.ConMenuStrip.Visible);
                Assert.AreEqual(button.PointToScreen(new Point(0, 24)), button.ConMenuStrip.Location);
                button.ConMenuStrip.Close();
                Ui.Call(button, "OnMouseUp", Ui.Mouse(30, 10));
                // By now the two releases have raised exactly one left event and one right event,
                // in that order.
                CollectionAssert.AreEqual(new[] { "left", "right" }, clicks);
                Assert.IsFalse(button.ConMenuStrip.Visible);
                // A release at y=50 lies below the button and raises nothing.
                Ui.Call(button, "OnMouseUp", Ui.Mouse(30, 50));
                Assert.AreEqual(2, clicks.Count, "a release off the button clicks nothing");
            }
        }

        [Test]
        public void EachStateDrawsItsFrame()
        {
            GSplitButton button = new GSplitButton();
            // Empty text keeps text off the sampled pixel. IsTabFocus starts false so the focus
            // frame cannot override the state frames.
            button.Text = "";
            button.BackImg = Ui.Frames(48, 24, FrameColors);
            button.IsTabFocus = false;
            using (Ui.Show(button))
            {
                Point middle = new Point(20, 11);
                using (Bitmap drawn = Ui.Paint(button))
                {
                    Assert.AreEqual(Color.Red.ToArgb(), drawn.GetPixel(middle.X, middle.Y).ToArgb(), "normal");
                }
                Ui.Call(button, "OnMouseMove", Ui.Mouse(10, 10, MouseButtons.None));
                using (Bitmap drawn = Ui.Paint(button))
                {
                    Assert.AreEqual(Color.Green.ToArgb(), drawn.GetPixel(middle.X, middle.Y).ToArgb(), "left hover");
                }
                // Pressing in the right zone switches the drawn frame to magenta.
                Ui.Call(button, "OnMouseDown", Ui.Mouse(70, 10));
                using (Bitmap drawn = Ui.Paint(button))
                {
                    Assert.AreEqual(Color.Magenta.ToArgb(), drawn.GetPixel(middle.X, middle.Y).ToArgb(), "right pressed");
                }
                // Tab focus is enabled and the button focused, so releasing in the right zone
                // leaves it drawing the gray focus frame.
                button.IsTabFocus = true;
                button.Focus();
                Ui.Call(button, "OnMouseUp", Ui.Mouse(70, 10));
                using (Bitmap drawn = Ui.Paint(button))
                {
                    Assert.AreEqual(Color.Gray.ToArgb(), drawn.GetPixel(middle.X, middle.Y).ToArgb(), "focus after the right zone");
                }
            }
        }
    }
}
