// Stand-in for System.Design's ByteViewer, whose SetDisplayMode throws NotImplementedException
// under Mono. Compiled into the receiver instead of System.Design when not building on Windows.
// It shows the bytes it was given in a read-only monospaced text view: Hexdump as lines of 16 bytes
// (offset, hex bytes, printable characters), Ansi as Encoding.Default text, Unicode as
// Encoding.Unicode text, with NULs shown as '.'.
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

    public class ByteViewer : TextBox
    {
        private byte[] bytes;
        private DisplayMode mode;

        public ByteViewer()
        {
            this.bytes = new byte[0];
            this.mode = DisplayMode.Hexdump;
            this.Multiline = true;
            this.ReadOnly = true;
            this.ScrollBars = ScrollBars.Both;
            this.WordWrap = false;
            this.Font = new Font(FontFamily.GenericMonospace, 9F);
        }

        public void SetBytes(byte[] bytes)
        {
            this.bytes = bytes ?? new byte[0];
            this.Text = this.Format();
        }

        public void SetDisplayMode(DisplayMode mode)
        {
            this.mode = mode;
            this.Text = this.Format();
        }

        private string Format()
        {
            switch (this.mode)
            {
                // A text box ends its text at a NUL, so NULs are shown as '.'.
                case DisplayMode.Ansi:
                    return Encoding.Default.GetString(this.bytes).Replace('\0', '.');
                case DisplayMode.Unicode:
                    return Encoding.Unicode.GetString(this.bytes).Replace('\0', '.');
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
