/*
 * Dialog for editing the set of allowed UDP senders, keyed by IP address. The dictionary passed in
 * (or a new empty one for null) is edited in place and handed back through Sources, and the list
 * view shows one row per entry. In the upper group the user picks a source, then a packet type
 * from those that source offers, then either a separator or a user-defined field layout. Adding
 * validates these, builds a UdpVersandSource, and inserts it or, after a yes, replaces the entry
 * for that IP. Fertig stays disabled while no sender is configured.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;

using Callerio.CallerioNet.UdpVersand;

namespace Callerio.CallerioNet.UdpVersand.Gui
{
    public partial class SelectUdpSourceForm : Form
    {
        /// <summary>
        /// Follows comboBoxUdpType's selection; only ComboBoxUdpType_SelectedIndexChanged writes
        /// it.
        /// </summary>
        private UdpTyp udpTyp;
        /// <summary>
        /// Follows comboBoxUdpSource's selection; only the constructor and
        /// ComboBoxUdpSource_SelectedIndexChanged write it.
        /// </summary>
        private UdpSource udpSource;
        /// <summary>
        /// Field layout from the last confirmed fields dialog; null until then and again after each
        /// ResetContentsToDefault.
        /// </summary>
        private System.Collections.ArrayList curSelUserDefFields;
        private Dictionary<IPAddress, UdpVersandSource> configuredSources;

        /// <summary>
        /// Returns the same instance the constructor stored, so additions and removals are visible
        /// to the caller even without reading this property.
        /// </summary>
        public Dictionary<IPAddress, UdpVersandSource> Sources { get { return this.configuredSources; } }

        #region Initialisierung

        public SelectUdpSourceForm(Dictionary<IPAddress, UdpVersandSource> sources)
        {
            InitializeComponent();
            if (null == sources)
            {
                this.configuredSources = new Dictionary<IPAddress, UdpVersandSource>();
            }
            else
            {
                this.configuredSources = sources;
            }
            
            //initialize comboBoxUdpSource
            this.comboBoxUdpSource.Items.Clear();
            this.comboBoxUdpSource.Items.Add(UdpSource.CallerioNetTerminalServer);
            this.comboBoxUdpSource.Items.Add(UdpSource.CallerioNetConverterLan);
            this.comboBoxUdpSource.Items.Add(UdpSource.CallerioHomeConverterLan);
            // Going from no selection to index 0 raises ComboBoxUdpSource_SelectedIndexChanged.
            // That fills the type list, and the type combo's own event then sets udpTyp and the
            // custom-field controls.
            comboBoxUdpSource.SelectedIndex = 0;
            this.udpSource = UdpSource.CallerioNetTerminalServer;
            this.textBoxUdpSeparator.Text = DefaultValues.Separator.ToString();
            CreateSourcesView();
            InitiallyFillSourcesView();
            FillUdpPaketOptions(udpSource);
            SetUdpTypeCustomFields(udpTyp);
            SetControlsStates();
        }

        /// <summary>
        /// Headers for the cells of UdpVersandSource.ToStringArray; the add and remove handlers
        /// rely on the first cell holding the IP text.
        /// </summary>
        private void CreateSourcesView()
        {
            this.listViewSources.Items.Clear();
            this.listViewSources.Columns.Clear();
            this.listViewSources.Columns.Add("IP", 100);
            this.listViewSources.Columns.Add("Quelle", 130);
            this.listViewSources.Columns.Add("Typ", 90);
            this.listViewSources.Columns.Add("Sep", 35);
            this.listViewSources.Columns.Add("benutzerdefinierte Feld Anordnung", 500);
        }

        /// <summary>
        /// Run once from the constructor so rows already in the passed dictionary are shown; the
        /// order follows the dictionary's enumeration.
        /// </summary>
        private void InitiallyFillSourcesView()
        {
            foreach(KeyValuePair<IPAddress,UdpVersandSource> s in this.configuredSources)
            {
                this.listViewSources.Items.Add(new ListViewItem(s.Value.ToStringArray()));
            }
        }
        #endregion

        #region Controls

        /// <summary>
        /// Called after each change: Fertig needs at least one configured sender, Entfernen needs
        /// at least one selected row.
        /// </summary>
        private void SetControlsStates()
        {
            if (this.configuredSources.Count == 0)
            {
                this.buttonOK.Enabled = false;
            }
            else
            {
                this.buttonOK.Enabled = true;
            }
            // remove Sender Button
            if (0 != this.listViewSources.SelectedItems.Count)
            {
                this.buttonRemoveSender.Enabled = true;
            }
            else
            {
                this.buttonRemoveSender.Enabled = false;
            }
        }
        #endregion        

        #region Helper Methoden
        /// <summary>
        /// If the source combo is already at index 0, no event fires and the type list is not
        /// refilled; either way type index 0 (Rare in every list) is selected afterwards. Example:
        /// after adding a Net sender from CallerioNetConverterLan, the source change refills Rare
        /// and RareUserDef and hides the separator.
        /// </summary>
        private void ResetContentsToDefault()
        {
            // reset IP Control
            this.ipAddressControlSenderIP.ResetText();
            // set UDP Source to CallerioNet TS
            this.comboBoxUdpSource.SelectedIndex = 0;
            // reset UDP Paket Typ
            this.comboBoxUdpType.SelectedIndex = 0;
            // reset user defined fields
            this.curSelUserDefFields = null;
            // reset separator
            this.textBoxUdpSeparator.Text = DefaultValues.Separator.ToString();
            SetControlsStates();
        }

        /// <summary>
        /// Each list starts with Rare, so switching source always falls back to Rare. A source
        /// outside these three cases leaves the list empty, and selecting index 0 then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void FillUdpPaketOptions(UdpSource source)
        {
            this.comboBoxUdpType.Items.Clear();
            // Es muss sicher gestellt werden, dass die jeweiligen Typen auch von der Source unterstützt werden
            switch (source)
            {
                case UdpSource.CallerioNetTerminalServer:
                    this.comboBoxUdpType.Items.Add(UdpTyp.Rare);
                    this.comboBoxUdpType.Items.Add(UdpTyp.RareUserDef);
                    break;
                case UdpSource.CallerioNetConverterLan:
                    this.comboBoxUdpType.Items.Add(UdpTyp.Rare);
                    this.comboBoxUdpType.Items.Add(UdpTyp.Net);
                    break;
                case UdpSource.CallerioHomeConverterLan:
                    this.comboBoxUdpType.Items.Add(UdpTyp.Rare);
                    this.comboBoxUdpType.Items.Add(UdpTyp.Home);
                    this.comboBoxUdpType.Items.Add(UdpTyp.Multi);
                    break;
            }
            comboBoxUdpType.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows either the field-layout button or the separator box, never both. The separator
        /// box's Enabled state is what ButtonAddSender_Click checks before demanding a valid
        /// separator.
        /// </summary>
        private void SetUdpTypeCustomFields(UdpTyp t)
        {
            // UdpTyp.RareUserDef
            if (UdpTyp.RareUserDef == t)
            {
                this.textBoxUdpSeparator.Enabled = false;
                this.textBoxUdpSeparator.Visible = false;
                this.labelUdpNetSeperator.Visible = false;
                this.buttonNetRareUserDefFields.Enabled = true;
                this.buttonNetRareUserDefFields.Visible = true;
                return;
            }
            // UdpTyp.Net or UdpTyp.Home or UdpTyp.Multi
            if ((UdpTyp.Net == t) || (UdpTyp.Home == t) || (UdpTyp.Multi == t))
            {
                this.textBoxUdpSeparator.Enabled = true;
                this.textBoxUdpSeparator.Visible = true;
                this.labelUdpNetSeperator.Visible = true;
                this.buttonNetRareUserDefFields.Enabled = false;
                this.buttonNetRareUserDefFields.Visible = false;
                return;
            }
            // alle anderen ...
            this.textBoxUdpSeparator.Enabled = false;
            this.textBoxUdpSeparator.Visible = false;
            this.labelUdpNetSeperator.Visible = false;
            this.buttonNetRareUserDefFields.Enabled = false;
            this.buttonNetRareUserDefFields.Visible = false;
        }
        #endregion

        #region Events

        /// <summary>
        /// The cast assumes a selected item; the combo is a drop-down list filled only with
        /// UdpSource values.
        /// </summary>
        private void ComboBoxUdpSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.udpSource = (UdpSource)this.comboBoxUdpSource.SelectedItem;
            FillUdpPaketOptions(udpSource);
        }

        private void ComboBoxUdpType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.udpTyp = (UdpTyp)comboBoxUdpType.SelectedItem;
            SetUdpTypeCustomFields(udpTyp);
        }

        /// <summary>
        /// Only OK replaces curSelUserDefFields; cancelling keeps any earlier selection. The dialog
        /// is disposed on both paths.
        /// </summary>
        private void ButtonNetRareUserDefFields_Click(object sender, EventArgs e)
        {
            
            SelectUserDefinedCallerioNetRareFieldsForm f = new SelectUserDefinedCallerioNetRareFieldsForm();
            DialogResult r = f.ShowDialog();
            if (DialogResult.OK != r)
            {
                f.Dispose();
                return;
            }
            this.curSelUserDefFields = f.SelectedFields;
            f.Dispose();
        }
        
        /// <summary>
        /// Validates step by step and returns on the first error after a message box, leaving the
        /// inputs as typed so they can be corrected. Nothing is written to the dictionary or list
        /// until every check has passed.
        /// </summary>
        private void ButtonAddSender_Click(object sender, EventArgs e)
        {
            IPAddress ip;
            if (!IPAddress.TryParse(this.ipAddressControlSenderIP.Text, out ip))
            {
                MessageBox.Show(string.Format("Die IP Adresse:{0} ist ungültig!", this.ipAddressControlSenderIP.Text),
                    "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetControlsStates();
                return;
            }
            // The separator must be exactly one character, but only for the types that show it.
            char sep;
            if (!char.TryParse(this.textBoxUdpSeparator.Text, out sep) && this.textBoxUdpSeparator.Enabled)
            {
                MessageBox.Show(string.Format("Der Separator:{0} ist ungültig!", this.textBoxUdpSeparator.Text),
                    "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetControlsStates();
                return;
            }
            UdpVersandSource udpsrc = new UdpVersandSource();
            // Rare needs no separator; sep can be left unset here because the separator box is
            // disabled for Rare.
            if (UdpTyp.Rare == this.udpTyp)
            {
                if (!udpsrc.Set(ip, this.udpSource, this.udpTyp))
                {
                    MessageBox.Show(string.Format("Die Quelle (IP:{0} Src:{1} Typ:{2}) ist ungültig!", 
                        ip.ToString(), 
                        this.udpSource, 
                        this.udpTyp), 
                    "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetControlsStates();
                    return;
                }
            }
            else if ((UdpTyp.RareUserDef == this.udpTyp) && (UdpSource.CallerioNetTerminalServer == this.udpSource))
            {
                // curSelUserDefFields is null unless the fields dialog was confirmed since the
                // last reset; Set's return value decides whether that passes.
                if (!udpsrc.Set(ip, this.curSelUserDefFields))
                {
                    MessageBox.Show(string.Format("Die Quelle (IP:{0} Src:{1} Typ:{2} Felder:{3}) ist ungültig!",
                        ip.ToString(),
                        this.udpSource,
                        this.udpTyp,
                        UdpVersandSource.UserDefinedFieldsToString(this.curSelUserDefFields)),
                    "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetControlsStates();
                    return;
                }

            }
            else if ((UdpTyp.Net == this.udpTyp) || (UdpTyp.Home == this.udpTyp) || (UdpTyp.Multi == this.udpTyp))
            {
                if (!udpsrc.Set(ip, this.udpSource, this.udpTyp, sep))
                {
                    MessageBox.Show(string.Format("Die Quelle (IP:{0} Src:{1} Typ:{2} Separator:{3}) ist ungültig!",
                        ip.ToString(),
                        this.udpSource,
                        this.udpTyp,
                        sep.ToString()),
                    "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetControlsStates();
                    return;
                }
            }
            else
            {
                MessageBox.Show(string.Format("Ungültige Angabe: IP:{0} Src:{1} Typ:{2} Separator:{3} Felder:{4}!",
                        ip.ToString(),
                        this.udpSource,
                        this.udpTyp,
                        sep.ToString(),
                        UdpVersandSource.UserDefinedFieldsToString(this.curSelUserDefFields)),
                    "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                SetControlsStates();
                return;
            }
            if (this.configuredSources.ContainsKey(ip))
            {
                if (DialogResult.Yes == MessageBox.Show(string.Format("Die IP Adresse:{0} ist bereits registriert. Soll die Quellenangabe mit den neuen Informationen aktualisiert werden?", 
                    ip.ToString()),
                    "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    this.configuredSources[ip] = udpsrc;
                    string[] cells = udpsrc.ToStringArray();
                    // The old row is found by the whole address text and replaced by a fresh row at
                    // the end of the list.
                    ListViewItem foundItem = this.listViewSources.FindItemWithText(cells[0], false, 0, false);
                    if (null != foundItem)
                    {
                        this.listViewSources.Items.Remove(foundItem);
                    }
                    this.listViewSources.Items.Add(new ListViewItem(cells));
                    ResetContentsToDefault();
                    SetControlsStates();
                }
                else
                {
                    ResetContentsToDefault();
                    SetControlsStates();
                }
            }
            else
            {
                this.configuredSources.Add(ip, udpsrc);
                this.listViewSources.Items.Add(new ListViewItem(udpsrc.ToStringArray()));
                ResetContentsToDefault();
                SetControlsStates();
            }
        }

        /// <summary>
        /// Closing comes from the button's DialogResult. Sources already added or removed stay in
        /// the shared dictionary.
        /// </summary>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Fired per item on select and deselect, so the Entfernen button follows the current
        /// selection.
        /// </summary>
        private void ListViewSources_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            SetControlsStates();
        }

        /// <summary>
        /// The IP is parsed back from the row's first cell. The row is removed even when that text
        /// does not parse, in which case the dictionary is left unchanged.
        /// </summary>
        private void ButtonRemoveSender_Click(object sender, EventArgs e)
        {
            if (0 == this.listViewSources.SelectedItems.Count)
            {
                return;
            }
            foreach(ListViewItem li in this.listViewSources.SelectedItems)
            {
                IPAddress ip;
                if (IPAddress.TryParse(li.Text, out ip))
                {
                    this.configuredSources.Remove(ip);
                }
                this.listViewSources.Items.Remove(li);
            }
            SetControlsStates();
        }
    }
}
