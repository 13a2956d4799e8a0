using System;
using System.Collections;
using System.Windows.Forms;

namespace Callerio.CallerioNet.UdpVersand.Gui
{
    /// <summary>
    /// Auswahl und Anordnung der benutzerdefinierten Felder eines RareUserDef Paketes
    /// </summary>
    public partial class SelectUserDefinedCallerioNetRareFieldsForm : Form
    {
        /// <summary>
        /// UdpVersandSource.Set: at least 1 and at most 16 fields.
        /// </summary>
        private const int MaxSelectedFields = 16;

        /// <summary>
        /// The chosen fields (UserDefField) in the order they were added.
        /// </summary>
        public ArrayList SelectedFields
        {
            get
            {
                return new ArrayList(this.listBoxSelectedFields.Items);
            }
        }

        public SelectUserDefinedCallerioNetRareFieldsForm()
        {
            InitializeComponent();
            FillAvailableFields();
            SetControlsStates();
        }

        /// <summary>
        /// Offers every field but Unknown that is not chosen yet, so each field can be chosen once.
        /// </summary>
        private void FillAvailableFields()
        {
            this.listBoxAvailableFields.Items.Clear();
            foreach (UserDefField f in Enum.GetValues(typeof(UserDefField)))
            {
                if (UserDefField.Unknown != f && !this.listBoxSelectedFields.Items.Contains(f))
                {
                    this.listBoxAvailableFields.Items.Add(f);
                }
            }
        }

        private void SetControlsStates()
        {
            this.buttonAddField.Enabled = (null != this.listBoxAvailableFields.SelectedItem)
                && (this.listBoxSelectedFields.Items.Count < MaxSelectedFields);
            this.buttonRemoveField.Enabled = (null != this.listBoxSelectedFields.SelectedItem);
            // Fertig stays disabled until at least one field is chosen.
            this.buttonOK.Enabled = (0 != this.listBoxSelectedFields.Items.Count);
        }

        private void ButtonAddField_Click(object sender, EventArgs e)
        {
            if (null == this.listBoxAvailableFields.SelectedItem)
            {
                return;
            }
            this.listBoxSelectedFields.Items.Add(this.listBoxAvailableFields.SelectedItem);
            FillAvailableFields();
            SetControlsStates();
        }

        private void ButtonRemoveField_Click(object sender, EventArgs e)
        {
            if (null == this.listBoxSelectedFields.SelectedItem)
            {
                return;
            }
            this.listBoxSelectedFields.Items.Remove(this.listBoxSelectedFields.SelectedItem);
            FillAvailableFields();
            SetControlsStates();
        }

        private void ListBoxFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetControlsStates();
        }
    }
}
