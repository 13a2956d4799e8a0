// Stand-in for the third-party IP address entry control (IPAddressControlLib), which no package
// registry serves. It is a plain TextBox: the address is typed as text and read back through Text.
// It holds only the members that SelectUdpSourceForm's designer code sets.
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : TextBox
    {
        /// <summary>
        /// The original moves between its four parts with Tab; a single text box has no parts, so
        /// the value is only kept.
        /// </summary>
        public bool AllowInternalTab { get; set; }

        /// <summary>
        /// Sizes the height to the font, as the text box's AutoSize does.
        /// </summary>
        public bool AutoHeight
        {
            get
            {
                return AutoSize;
            }
            set
            {
                AutoSize = value;
            }
        }
    }
}
