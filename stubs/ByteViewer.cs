// Stand-in for System.Design's ByteViewer, whose SetDisplayMode throws NotImplementedException
// under Mono. Compiled into the receiver instead of System.Design when not building on Windows.
// It shows the bytes it was given in a read-only monospaced text view: Hexdump as lines of 16 bytes
// (offset, hex bytes, printable characters), Ansi as Encoding.Default text, Unicode as
// Encoding.Unicode text.
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace System.ComponentModel.Design
{
    public enum DisplayMode
    {
        Hexdump = 1,
        Ansi = 2,
        Unicode = 3,
    }

    public class ByteViewer : Control
    {
        private readonly TextBox view;
        private byte[] bytes;
        private DisplayMode mode;

        public ByteViewer()
        {
            this.bytes = new byte[0];
            this.mode = DisplayMode.Hexdump;
            this.view = new TextBox();
            this.view.Multiline = true;
            this.view.ReadOnly = true;
            this.view.ScrollBars = ScrollBars.Both;
            this.view.WordWrap = false;
            this.view.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.view.Dock = DockStyle.Fill;
            this.Controls.Add(this.view);
        }

        public void SetBytes(byte[] bytes)
        {
            this.bytes = bytes ?? new byte[0];
            this.view.Text = this.Format();
        }

        public void SetDisplayMode(DisplayMode mode)
        {
            this.mode = mode;
            this.view.Text = this.Format();
        }

        private string Format()
        {
            switch (this.mode)
            {
                case DisplayMode.Ansi:
                    return Encoding.Default.GetString(this.bytes);
                case DisplayMode.Unicode:
                    return Encoding.Unicode.GetString(this.bytes);
            }

            StringBuilder sb = new StringBuilder();
            for (int offset = 0; offset < this.bytes.Length; offset += 16)
            {
                sb.AppendFormat("{0:X8}  ", offset);
                StringBuilder chars = new StringBuilder();
                for (int i = offset; i < offset + 16; i++)
                {
                    if (i < this.bytes.Length)
                    {
                        sb.AppendFormat("{0:X2} ", this.bytes[i]);
                        chars.Append(this.bytes[i] >= 0x20 && this.bytes[i] < 0x7f ? (char)this.bytes[i] : '.');
                    }
                    else
                    {
                        sb.Append("   ");
                    }
                }
                sb.Append(' ').Append(chars).Append("\r\n");
            }
            return sb.ToString();
        }
    }
}
