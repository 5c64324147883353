/*
 * Test helpers. Show puts controls on a 500x400 form at the screen origin and pumps messages. Call
 * and Field reach members that input or paint code would use. Mouse and Paint fake a click and a
 * paint pass, and Frames builds skin strips whose colours tell frames apart.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ALLATRO.OA.Assistant.Widgets.Tests
{
    /// <summary>
    /// Shows controls on a form under Xvfb and reaches the protected handlers that input would call.
    /// </summary>
    internal static class Ui
    {
        public static Form Show(params System.Windows.Forms.Control[] controls)
        {
            Form form = new Form();
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(0, 0);
            form.ClientSize = new Size(500, 400);
            form.Controls.AddRange(controls);
            form.Show();
            // Runs pending messages so the shown form has handled its startup messages before a
            // test acts on it.
            Application.DoEvents();
            return form;
        }

        public static object Call(object target, string method, params object[] args)
        {
            // The overload is picked by the arguments' exact runtime types, so a null argument
            // throws here and a mismatch leaves info null.
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            return info.Invoke(target, args);
        }

        public static T Field<T>(object target, string name)
        {
            // GetField with NonPublic does not return a base class's private fields, so each type
            // up the chain is asked in turn.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                {
                    return (T)field.GetValue(target);
                }
            }
            throw new MissingFieldException(name);
        }

        public static MouseEventArgs Mouse(int x, int y, MouseButtons button = MouseButtons.Left)
        {
            // One click, no wheel delta.
            return new MouseEventArgs(button, 1, x, y, 0);
        }

        /// <summary>
        /// The control's own OnPaint onto a bitmap of its size.
        /// </summary>
        public static Bitmap Paint(System.Windows.Forms.Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Paints the client rectangle through the control's own OnPaint.
                Call(control, "OnPaint", new PaintEventArgs(g, control.ClientRectangle));
            }
            return bitmap;
        }

        /// <summary>
        /// A bitmap of frames side by side, each filled with its own colour.
        /// </summary>
        public static Bitmap Frames(int width, int height, params Color[] colors)
        {
            // One frame per colour side by side: Frames(24, 24, Red, Blue) is 48x24.
            Bitmap bitmap = new Bitmap(width * colors.Length, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                for (int i = 0; i < colors.Length; i++)
                {
                    using (Brush brush = new SolidBrush(colors[i]))
                    {
                        g.FillRectangle(brush, i * width, 0, width, height);
                    }
                }
            }
            return bitmap;
        }
    }
}
