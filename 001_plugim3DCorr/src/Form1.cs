using System;
using System.Drawing;
using System.Windows.Forms;

namespace INE
{
    /// <summary>
    /// The window: one PictureBox filling it, on which the data and every control are painted.
    /// </summary>
    internal class Form1 : Form
    {
        internal PictureBox PB;
        string ArgFileName = "";

        public Form1()
        {
            Text = "INE";
            ClientSize = new Size(Module1.WPB, Module1.HPB);
            PB = new PictureBox();
            PB.Dock = DockStyle.Fill;
            PB.BackColor = Color.Black;
            PB.Paint += PB_Paint;
            Controls.Add(PB);
        }

        /// <summary>
        /// Keeps the file given on the command line; it is opened once the window is shown.
        /// </summary>
        public void StartWithArg(string fn)
        {
            ArgFileName = fn;
        }

        void PB_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Module1.InterpolationCubicToShowINE();
            Module1.PaintINE(Module1.BMPShow, PB.Width, PB.Height, ref g);
        }
    }
}
