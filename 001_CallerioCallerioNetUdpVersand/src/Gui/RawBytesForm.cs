/*
 * Shows a byte array in a dialog through the ByteViewer control, with three radio buttons
 * switching its display mode. The viewer is created in code rather than by the designer, so the
 * Layout handler gives it its size. That handler also pins the mode box top right and the close
 * button bottom right on every resize.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;

namespace Callerio.CallerioNet.UdpVersand.Gui
{
    public partial class RawBytesForm : Form
    {
        private ByteViewer byteViewer;

        public RawBytesForm(string title, byte[] data)
        {
            InitializeComponent();
            this.Text = title;
            this.byteViewer = new ByteViewer();

            // Must come after the viewer is created: checking this button raises CheckedChanged,
            // and ChangeByteMode calls byteViewer.SetDisplayMode.
            this.radioButtonHex.Checked = true;

            //set the bytes to display
            byteViewer.SetBytes(data);
            this.Controls.Add(byteViewer);
        }

        /// <summary>
        /// Picks the mode from the sending button's Name; a sender with any other name leaves the
        /// Hexdump default.
        /// </summary>
        private void ChangeByteMode(object sender, EventArgs e)
        {
            RadioButton r = (RadioButton)sender;
            // default DislayMode to HexDump
            DisplayMode mode = DisplayMode.Hexdump;
            if (r.Name == "radioButtonAnsi")
            {
                mode = DisplayMode.Ansi;
            }
            if (r.Name == "radioButtonHex")
            {
                mode = DisplayMode.Hexdump;
            }
            if (r.Name == "radioButtonUnicode")
            {
                mode = DisplayMode.Unicode;
            }
            byteViewer.SetDisplayMode(mode);
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void RawBytesForm_Layout(object sender, LayoutEventArgs e)
        {
            // With the designer sizes (client 756x327, box 75 wide, button 75x23): box at (671,
            // 10), button at (671, 294), viewer 756-75-25 = 656 wide and 327-20 = 307 high.
            Size formSize = this.ClientSize;
            Size groupBoxSize = this.groupBoxDispMode.Size;
            int x = formSize.Width - 10 - groupBoxSize.Width;
            int y = 10;
            this.groupBoxDispMode.Location = new Point(x, y);

            x = formSize.Width - 10 - this.buttonClose.Width;
            y = formSize.Height - 10 - this.buttonClose.Height;
            this.buttonClose.Location = new Point(x, y);

            this.byteViewer.Width = formSize.Width - groupBoxSize.Width
                - 20 - 5;
            this.byteViewer.Height = formSize.Height - 20;
        }
    }
}
