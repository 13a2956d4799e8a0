/*
 * Drives the receiver's MainForm and its dialogs through the Ui and Dialogs helpers, which reach
 * controls, fields and handlers by name, pump the message loop and act inside modal dialogs. Each
 * test starts with the settings key in the current user's registry deleted and a fresh temporary
 * directory. Dispose closes the forms that are still open, deletes the key again and resets the
 * parser's diagnostic directory. Datagrams from Packets travel over real UDP from several loopback
 * addresses to one fixed port, and the tests wait for rows in the two result lists before they
 * check cells, colours, buttons, files and restored settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Callerio.CallerioNet.UdpVersand;
using Callerio.CallerioNet.UdpVersand.Gui;
using Microsoft.Win32;
using Xunit;

namespace Callerio.Tests
{
    /// <summary>
    /// The receiver's main window and its dialogs, driven as a user drives them.
    /// </summary>
    public class ReceiverTests : IDisposable
    {
        /// <summary>
        /// Deleted before and after each test, so a new window starts from its defaults and the
        /// restart test sees only what it wrote itself.
        /// </summary>
        private const string SettingsKey = @"Software\callerio\VelveLia\Settings";
        /// <summary>
        /// StartWith sets this port and the restart test expects it restored, while a fresh window
        /// shows 32500.
        /// </summary>
        private const int Port = 32599;
        /// <summary>
        /// Every form a test opens is kept here, so Dispose can close it even when an assertion
        /// stopped the test halfway.
        /// </summary>
        private readonly List<Form> forms = new List<Form>();
        private readonly string dir;

        public ReceiverTests()
        {
            // With false, no exception is thrown when the key does not exist yet.
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
            // Each test gets its own directory for diagnostic output and saved CSV files, so tests
            // never see each other's files.
            this.dir = Path.Combine(Path.GetTempPath(), "udpversand-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.dir);
        }

        public void Dispose()
        {
            // Skips forms already disposed, for example one that a test closed itself.
            foreach (Form f in this.forms.Where(f => !f.IsDisposed))
            {
                f.Close();
            }
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
            // Clears the directory a test may have chosen through the window, so raw data and logs
            // do not go there in the next test.
            UdpParser.SetDiagnosticDir(string.Empty);
        }

        private MainForm Open()
        {
            MainForm form = new MainForm();
            this.forms.Add(form);
            form.Show();
            // Lets the window handle its load and first paint messages before the test reads its
            // controls.
            Ui.Pump(50);
            return form;
        }

        private static UdpVersandSource Source(string ip, UdpSource s, UdpTyp t)
        {
            UdpVersandSource src = new UdpVersandSource();
            // The same rule as in ParserTests: Rare without a separator, every other type with
            // '_'.
            Assert.True(t == UdpTyp.Rare ? src.Set(IPAddress.Parse(ip), s, t) : src.Set(IPAddress.Parse(ip), s, t, '_'));
            return src;
        }

        /// <summary>
        /// Hands the main window the senders the way the "UDP-Sender ..." dialog does, then listens on
        /// 127.0.0.1.
        /// </summary>
        private static void StartWith(MainForm form, params UdpVersandSource[] sources)
        {
            // The dictionary is keyed by each source's address; two sources with one address would
            // make ToDictionary throw.
            Ui.Set(form, "selectedSources", sources.ToDictionary(s => s.Address));
            // Setting the field directly skips the dialog path, so the button states are
            // recomputed here to enable Start.
            Ui.Call(form, "SetControlsState");
            Ui.Get<ComboBox>(form, "comboIPAddr").SelectedItem = IPAddress.Loopback;
            Ui.Get<NumericUpDown>(form, "numericUpDownPort").Value = Port;
            Ui.Click(form, "ButtonStart_Click");
            // Confirms that the receiver really started and that the handler did not return early.
            Assert.True(Ui.Get<bool>(form, "isServerRunning"));
        }

        /// <summary>
        /// Listens for one terminal server on 127.0.0.1 and waits until its datagram is listed.
        /// </summary>
        private MainForm ReceiveOne()
        {
            MainForm form = Open();
            StartWith(form, Source("127.0.0.1", UdpSource.CallerioNetTerminalServer, UdpTyp.Rare));
            Packets.Send("127.0.0.1", Port, Packets.TsRare());
            // The datagram is handled away from the test thread and reaches the list later, so the
            // test waits for the row instead of reading it at once.
            Ui.Until(() => NetList(form).Items.Count == 1);
            return form;
        }

        private static ListView NetList(MainForm form)
        {
            return Ui.Get<ListView>(form, "listViewResultCallerioNet");
        }

        private static ListView HomeList(MainForm form)
        {
            return Ui.Get<ListView>(form, "listViewResultCallerioHome");
        }

        [Fact]
        public void StartShowsInterfacesAndDefaultPortWithStartDisabled()
        {
            MainForm form = Open();

            ComboBox interfaces = Ui.Get<ComboBox>(form, "comboIPAddr");
            // Index 0 is the any address and index 1 loopback, the address that StartWith selects.
            Assert.Equal(IPAddress.Any, interfaces.Items[0]);
            Assert.Equal(IPAddress.Loopback, interfaces.Items[1]);
            Assert.Equal(32500, Ui.Get<NumericUpDown>(form, "numericUpDownPort").Value);
            // Start stays disabled until senders exist, while the senders button works at once.
            Assert.False(Ui.Get<Button>(form, "buttonStart").Enabled);
            Assert.True(Ui.Get<Button>(form, "buttonSelectUdpSource").Enabled);
        }

        [Fact]
        public void SendersDialogAddsASenderAndFertigHandsItToTheMainWindow()
        {
            MainForm form = Open();
            // Runs inside the modal senders dialog: it types loopback, adds it with the dialog's
            // default source and type, and confirms with buttonOK.
            using (new Dialogs(f =>
            {
                Ui.Get<TextBox>(f, "ipAddressControlSenderIP").Text = "127.0.0.1";
                Ui.Click(f, "ButtonAddSender_Click");
                Ui.Get<Button>(f, "buttonOK").PerformClick();
            }))
            {
                Ui.Click(form, "ButtonSelectUdpSource_Click");
            }

            Dictionary<IPAddress, UdpVersandSource> sources = Ui.Get<Dictionary<IPAddress, UdpVersandSource>>(form, "selectedSources");
            // These are the defaults the dialog offered: a terminal server sending Rare.
            Assert.Equal(UdpTyp.Rare, sources[IPAddress.Loopback].Typ);
            Assert.Equal(UdpSource.CallerioNetTerminalServer, sources[IPAddress.Loopback].Src);
            Assert.True(Ui.Get<Button>(form, "buttonStart").Enabled);
        }

        [Fact]
        public void SendersDialogRejectsBadInputAsksBeforeReplacingRemovesAndCancelKeepsTheOldList()
        {
            MainForm form = Open();
            UdpVersandSource longer = Source("10.0.0.91", UdpSource.CallerioNetConverterLan, UdpTyp.Net);
            UdpVersandSource old = Source("10.0.0.9", UdpSource.CallerioNetConverterLan, UdpTyp.Net);
            Ui.Set(form, "selectedSources", new Dictionary<IPAddress, UdpVersandSource> { { longer.Address, longer }, { old.Address, old } });
            List<string> messages = null;
            using (new Dialogs(f =>
            {
                ListView list = Ui.Get<ListView>(f, "listViewSources");
                TextBox ip = Ui.Get<TextBox>(f, "ipAddressControlSenderIP");
                ComboBox type = Ui.Get<ComboBox>(f, "comboBoxUdpType");
                using (Dialogs nested = new Dialogs { Answer = DialogResult.Yes })
                {
                    // An octet above 255 makes the address invalid.
                    ip.Text = "300.1.2.3";
                    Ui.Click(f, "ButtonAddSender_Click");
                    ip.Text = "10.0.0.5";
                    // RareUserDef with no fields chosen is refused; the message ends with an empty
                    // field list.
                    type.SelectedItem = UdpTyp.RareUserDef;
                    Ui.Click(f, "ButtonAddSender_Click");
                    Ui.Get<ComboBox>(f, "comboBoxUdpSource").SelectedItem = UdpSource.CallerioNetConverterLan;
                    type.SelectedItem = UdpTyp.Net;
                    // A Net sender with an empty separator is refused.
                    Ui.Get<MaskedTextBox>(f, "textBoxUdpSeparator").Text = string.Empty;
                    Ui.Click(f, "ButtonAddSender_Click");
                    ip.Text = "10.0.0.9";
                    type.SelectedItem = UdpTyp.Rare;
                    Ui.Click(f, "ButtonAddSender_Click");
                    messages = nested.Messages;
                }
                // The three refused inputs added no rows, so only the two preloaded senders
                // remain, in their original order.
                Assert.Equal(new[] { "10.0.0.91", "10.0.0.9" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("Rare", list.Items[1].SubItems[2].Text);
                // With both rows selected, one Remove click clears every selected row.
                list.Items[0].Selected = list.Items[1].Selected = true;
                Ui.Click(f, "ButtonRemoveSender_Click");
                Assert.Empty(list.Items);
                // Cancel after the removal must leave the main window's list as it was.
                Ui.Get<Button>(f, "buttonCancel").PerformClick();
            }))
            {
                Ui.Click(form, "ButtonSelectUdpSource_Click");
            }

            // Four message boxes: three refusals and the replace question.
            Assert.Equal(4, messages.Count);
            Assert.Equal("Die IP Adresse:300.1.2.3 ist ungültig!", messages[0]);
            Assert.EndsWith("Felder:leer) ist ungültig!", messages[1]);
            Assert.Equal("Der Separator: ist ungültig!", messages[2]);
            Assert.StartsWith("Die IP Adresse:10.0.0.9 ist bereits registriert.", messages[3]);
            // The same two instances in the same order, so Cancel handed back none of the dialog's
            // edits.
            Assert.Equal(new[] { longer, old }, Ui.Get<Dictionary<IPAddress, UdpVersandSource>>(form, "selectedSources").Values);
        }

        [Fact]
        public void FieldsDialogBuildsTheOrderThatTheSendersListShows()
        {
            // The senders dialog is built on its own and never shown; the fields dialog opens
            // modally from its handler below.
            SelectUdpSourceForm sourcesForm = new SelectUdpSourceForm(null);
            this.forms.Add(sourcesForm);
            Ui.Get<ComboBox>(sourcesForm, "comboBoxUdpType").SelectedItem = UdpTyp.RareUserDef;
            using (new Dialogs(f =>
            {
                ListBox available = Ui.Get<ListBox>(f, "listBoxAvailableFields");
                Button add = Ui.Get<Button>(f, "buttonAddField");
                // Fertig is disabled while no field is chosen, as SetControlsStates in the fields
                // form sets it.
                Assert.False(Ui.Get<Button>(f, "buttonOK").Enabled);
                // Adds Time, Version and Command in that order; each add rebuilds the available
                // list without the chosen fields.
                foreach (UserDefField field in new[] { UserDefField.Time, UserDefField.Version, UserDefField.Command })
                {
                    available.SelectedItem = field;
                    add.PerformClick();
                }
                Assert.DoesNotContain(UserDefField.Time, available.Items.Cast<UserDefField>());
                // Unknown is never offered, and a chosen field leaves the available list.
                Assert.DoesNotContain(UserDefField.Unknown, available.Items.Cast<UserDefField>());
                ListBox selected = Ui.Get<ListBox>(f, "listBoxSelectedFields");
                // Removing Time puts it back into the available list and leaves Version and
                // Command in their order.
                selected.SelectedItem = UserDefField.Time;
                Ui.Get<Button>(f, "buttonRemoveField").PerformClick();
                Assert.Contains(UserDefField.Time, available.Items.Cast<UserDefField>());
                Ui.Get<Button>(f, "buttonOK").PerformClick();
            }))
            {
                Ui.Click(sourcesForm, "ButtonNetRareUserDefFields_Click");
            }
            // The sender is added after the fields dialog closed, so the new row carries the
            // fields the dialog returned.
            Ui.Get<TextBox>(sourcesForm, "ipAddressControlSenderIP").Text = "10.0.0.5";
            Ui.Click(sourcesForm, "ButtonAddSender_Click");

            ListViewItem row = Ui.Get<ListView>(sourcesForm, "listViewSources").Items[0];
            Assert.Equal("RareUserDef", row.SubItems[2].Text);
            // Column 4 joins the fields with ':' in the order they were chosen; the removed Time
            // is gone.
            Assert.Equal("Version:Command", row.SubItems[4].Text);
        }

        [Fact]
        public void StartReceivesOnTheChosenInterfaceAndPortAndStopEndsIt()
        {
            MainForm form = ReceiveOne();
            UdpVersandReceiver receiver = Ui.Get<UdpVersandReceiver>(form, "udpReceiver");
            // The receiver's socket is bound to exactly the chosen interface and port.
            Assert.Equal(new IPEndPoint(IPAddress.Loopback, Port), Ui.Get<UdpClient>(receiver, "client").Client.LocalEndPoint);
            Assert.True(Ui.Get<Button>(form, "buttonStop").Enabled);
            Assert.False(Ui.Get<Button>(form, "buttonStart").Enabled);

            Ui.Click(form, "ButtonStop_Click");
            Packets.Send("127.0.0.1", Port, Packets.TsRare());
            // After Stop, a datagram sent to the port must not reach the receiver's queue; the
            // pause gives a late delivery time to show up.
            Ui.Pump(200);

            Assert.False(receiver.IsUdpVersandEntryAvailable());
            Assert.True(Ui.Get<Button>(form, "buttonStart").Enabled);
            Assert.False(Ui.Get<Button>(form, "buttonStop").Enabled);
        }

        /// <summary>
        /// Seven senders on loopback addresses, one per format; plus an invalid row, an unparsable
        /// datagram and a sender that is not allowed.
        /// </summary>
        private MainForm ReceiveAllFormats()
        {
            MainForm form = Open();
            UdpVersandSource userDef = new UdpVersandSource();
            // The RareUserDef sender gets the fields that TsRareUserDef writes, in the same order.
            Assert.True(userDef.Set(IPAddress.Parse("127.0.0.2"), new ArrayList(Packets.UserDefFields)));
            StartWith(form,
                Source("127.0.0.1", UdpSource.CallerioNetTerminalServer, UdpTyp.Rare),
                userDef,
                Source("127.0.0.3", UdpSource.CallerioNetConverterLan, UdpTyp.Rare),
                Source("127.0.0.4", UdpSource.CallerioNetConverterLan, UdpTyp.Net),
                Source("127.0.0.5", UdpSource.CallerioHomeConverterLan, UdpTyp.Rare),
                Source("127.0.0.6", UdpSource.CallerioHomeConverterLan, UdpTyp.Home),
                Source("127.0.0.7", UdpSource.CallerioHomeConverterLan, UdpTyp.Multi));

            Packets.Send("127.0.0.1", Port, Packets.TsRare());
            // Device 0 still gives a listed row, but one marked invalid.
            Packets.Send("127.0.0.1", Port, Packets.TsRare(device: 0));
            // The parser refuses version 9, so this datagram adds no row.
            Packets.Send("127.0.0.1", Port, Packets.TsRare(version: 9));
            Packets.Send("127.0.0.8", Port, Packets.TsRare());
            Packets.Send("127.0.0.2", Port, Packets.TsRareUserDef((int)ActionCode.Enter));
            Packets.Send("127.0.0.3", Port, Packets.CvRare());
            Packets.Send("127.0.0.4", Port, Packets.CvNet());
            Packets.Send("127.0.0.5", Port, Packets.HomeRare());
            Packets.Send("127.0.0.6", Port, Packets.HomeHome());
            Packets.Send("127.0.0.7", Port, Packets.HomeMulti());
            Ui.Until(() => NetList(form).Items.Count == 5 && HomeList(form).Items.Count == 3);
            // The extra pause lets any late row from the dropped datagrams appear, so such a row
            // would break the counts.
            Ui.Pump(300);
            return form;
        }

        private static string[] Cells(ListViewItem row)
        {
            // Cells in column order; the first is the row's own text.
            return row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        [Fact]
        public void DatagramsOfAllSevenFormatsAreDecodedAndListedOnTheirTab()
        {
            MainForm form = ReceiveAllFormats();
            ListView net = NetList(form), home = HomeList(form);

            Assert.Equal(5, net.Items.Count);
            Assert.Equal(3, home.Items.Count);
            // Row 0 is the first terminal server datagram. Column 1 holds the sender and the
            // decoded fields start at column 3; the 14-digit serial 12345678901234 is shown
            // grouped 6-4-4 as 123456-7890-1234.
            string[] ts = Cells(net.Items[0]);
            Assert.Equal("127.0.0.1", ts[1]);
            Assert.Equal(new[] { "Rare", "CallerioNetTerminalServer", "rare", "Enter [1]", "2026.12.14 01:30:00", "7", "123456-7890-1234", "Tuer", "5", "L2 [2]", "Max", "P1" }, ts.Skip(3).ToArray());
            // Valid rows are light green, and the device 0 row is the only one in indian red, as
            // the final check confirms.
            Assert.Equal(Color.LightGreen, net.Items[0].BackColor);
            Assert.Equal(Color.IndianRed, net.Items[1].BackColor);
            // The RareUserDef row with code Enter shows UID 0, as in ParserTests.
            Assert.Equal(new[] { "rare userdef", "Enter [1]", "0" }, new[] { net.Items[2].SubItems[5].Text, net.Items[2].SubItems[6].Text, net.Items[2].SubItems[11].Text });
            Assert.Equal("CallerioNetConverterLan", net.Items[3].SubItems[4].Text);
            // Converter Rare shows device 7 in hexadecimal with eight digits.
            Assert.Equal("0x00000007", net.Items[3].SubItems[8].Text);
            // The converter Net text ends in _000007, listed as AlarmLevel0 [7], and its finger
            // part 2 as L2 [2].
            Assert.Equal(new[] { "net", "AlarmLevel0 [7]", "L2 [2]" }, new[] { net.Items[4].SubItems[5].Text, net.Items[4].SubItems[6].Text, net.Items[4].SubItems[12].Text });
            // Home rows appear in send order (Rare, Home, Multi), and each is checked at the
            // columns of its own format.
            Assert.Equal(new[] { "Rare", "OpenDoor", "L1", "Relay1" }, new[] { home.Items[0].SubItems[3].Text, home.Items[0].SubItems[6].Text, home.Items[0].SubItems[10].Text, home.Items[0].SubItems[11].Text });
            Assert.Equal(new[] { "Home", "L3", "Relay2", Packets.Serial }, new[] { home.Items[1].SubItems[3].Text, home.Items[1].SubItems[10].Text, home.Items[1].SubItems[11].Text, home.Items[1].SubItems[13].Text });
            Assert.Equal(new[] { "Multi", "000000042", "Enabled", "Anna", "Key1", "Input2" }, new[] { 3, 8, 9, 14, 15, 16 }.Select(i => home.Items[2].SubItems[i].Text).ToArray());
            Assert.All(net.Items.Cast<ListViewItem>().Concat(home.Items.Cast<ListViewItem>()).Where(r => r != net.Items[1]),
                r => Assert.NotEqual(Color.IndianRed, r.BackColor));
        }

        [Fact]
        public void SpeichernWritesTheVisibleTabAsUnicodeCsv()
        {
            MainForm form = ReceiveAllFormats();
            string file = Path.Combine(this.dir, "net.csv");
            using (new Dialogs(f =>
            {
                // Inside the save dialog its own controls are reached by name: the path is typed
                // and confirmed as a user would.
                object dialog = Dialogs.Owner(f);
                Ui.Get<ComboBox>(dialog, "fileNameComboBox").Text = file;
                Ui.Get<Button>(dialog, "openSaveButton").PerformClick();
            }))
            {
                Ui.Click(form, "ButtonSave_Click");
            }

            byte[] bytes = File.ReadAllBytes(file);
            // A UTF-16 little-endian file begins with the byte order mark FF FE.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes.Take(2).ToArray());
            string[] lines = File.ReadAllLines(file, Encoding.Unicode);
            // A header plus the five Net rows; the Home tab's three rows are not written.
            Assert.Equal(6, lines.Length);
            Assert.Equal("Type,Source,Version,Code,Zeit,Gerät,Gerät Seriennummer,Ereignis,UID,FID,Benutzer,Pers Nr.", lines[0]);
            // The CSV row holds the list row's cells from column 3 on, separated by commas.
            Assert.Equal("Rare,CallerioNetTerminalServer,rare,Enter [1],2026.12.14 01:30:00,7,123456-7890-1234,Tuer,5,L2 [2],Max,P1", lines[1]);
        }

        [Fact]
        public void LoeschenClearsOnlyTheVisibleTab()
        {
            MainForm form = ReceiveAllFormats();
            // A datagram arrives while the window is busy, so its row waits for the UI thread.
            // Löschen must still get the buffer's lock at once.
            Packets.Send("127.0.0.1", Port, Packets.TsRare());
            // Gives the datagram time to reach the receiver before the lock is tested.
            Thread.Sleep(300);
            ArrayList entries = Ui.Get<ArrayList>(form, "entriesNet");
            // This thread is the window's UI thread and stays busy here, so a row waiting for the
            // window cannot be added meanwhile; TryEnter gives up after one second.
            Assert.True(Monitor.TryEnter(entries, 1000), "the list worker holds the buffer while it waits for the window");
            // Released at once so that Löschen can take the lock.
            Monitor.Exit(entries);

            Ui.Click(form, "ButtonDeleteCurView_Click");
            // Pumped so the waiting row is handled before the lists are checked.
            Ui.Pump(200);

            // Löschen empties the Net list and its buffer, keeps the Home tab's rows, and disables
            // Save and Delete because the visible tab is now empty.
            Assert.Empty(NetList(form).Items);
            Assert.Empty(Ui.Get<ArrayList>(form, "entriesNet"));
            Assert.Equal(3, HomeList(form).Items.Count);
            Assert.False(Ui.Get<Button>(form, "buttonSave").Enabled);
            Assert.False(Ui.Get<Button>(form, "buttonDeleteCurView").Enabled);
        }

        [Fact]
        public void RohdatenAnzeigenShowsTheRowsBytesInAllThreeModes()
        {
            MainForm form = ReceiveOne();
            // Selects the row whose raw bytes the context menu item opens.
            NetList(form).Items[0].Selected = true;
            var shown = new List<string>();
            string title = null;
            using (new Dialogs(f =>
            {
                title = f.Text;
                Control viewer = Ui.Get<Control>(f, "byteViewer");
                shown.Add(viewer.Text);
                // Switches to Ansi, to Unicode and back to Hex, and captures the viewer's text
                // after each switch.
                foreach (string mode in new[] { "radioButtonAnsi", "radioButtonUnicode", "radioButtonHex" })
                {
                    Ui.Get<RadioButton>(f, mode).Checked = true;
                    shown.Add(viewer.Text);
                }
                Ui.Get<Button>(f, "buttonClose").PerformClick();
            }))
            {
                Ui.Click(form, "ListViewResultCallerioNet_MenuItem_ShowRaw_Click");
            }

            // The title begins with the raw time text, the version name and the device.
            Assert.StartsWith("20261214_013000 Version:rare DeviceID:7", title);
            // First hex line: version 3, code 1 and device 7 as 4-byte little-endian ints, then
            // the first serial digits; bytes outside printable ASCII are shown as dots.
            Assert.StartsWith("00000000  03 00 00 00 01 00 00 00 07 00 00 00 31 32 33 34  ............1234", shown[0]);
            Assert.Contains("12345678901234", shown[1]);
            // In the Unicode view the UTF-16 names appear with their NUL terminators shown as
            // dots.
            Assert.Contains("Max.P1.", shown[2]);
            // Switching back to Hex gives the first view again.
            Assert.Equal(shown[0], shown[3]);
        }

        [Fact]
        public void DiagnosticDirectoryGetsRawDatagramsAndTheLogAndDoubleClickClearsIt()
        {
            MainForm form = Open();
            using (new Dialogs(f =>
            {
                FolderBrowserDialog dialog = (FolderBrowserDialog)Dialogs.Owner(f);
                // The path is set on the folder dialog directly, and its OK button is then
                // pressed.
                dialog.SelectedPath = this.dir;
                Ui.Get<Button>(dialog, "okButton").PerformClick();
            }))
            {
                Ui.Click(form, "ButtonDiagSelWorkingDir_Click");
            }
            Assert.Equal(this.dir, Ui.Get<Label>(form, "labelDiagWorkDir").Text);
            Ui.Get<CheckBox>(form, "checkBoxDiagSaveRawData").Checked = true;
            Ui.Get<CheckBox>(form, "checkDiagLogging").Checked = true;
            StartWith(form, Source("127.0.0.1", UdpSource.CallerioNetTerminalServer, UdpTyp.Rare));
            Packets.Send("127.0.0.1", Port, Packets.TsRare());
            Packets.Send("127.0.0.9", Port, Packets.TsRare());
            Ui.Until(() => NetList(form).Items.Count == 1);
            Ui.Click(form, "ButtonStop_Click");

            // Exactly one .bin file, holding the accepted datagram byte for byte.
            Assert.Equal(Packets.TsRare(), File.ReadAllBytes(Directory.GetFiles(this.dir, "*.bin").Single()));
            string log = Path.Combine(this.dir, "VelveLia.log");
            // The log is read as UTF-16 and written later, so the test waits until the refusal
            // text appears.
            Ui.Until(() => File.Exists(log) && File.ReadAllText(log, Encoding.Unicode).Contains("ist kein erlaubter UDP Paket Sender"));

            // Double-clicking the label clears the directory and turns both diagnostic options
            // off.
            Ui.Click(form, "LabelDiagWorkDir_DoubleClick");
            Assert.Equal(string.Empty, Ui.Get<Label>(form, "labelDiagWorkDir").Text);
            Assert.False(Ui.Get<CheckBox>(form, "checkBoxDiagSaveRawData").Checked);
            Assert.False(Ui.Get<CheckBox>(form, "checkDiagLogging").Checked);
        }

        [Fact]
        public void SettingsComeBackAfterARestart()
        {
            MainForm form = Open();
            // The fields are set directly, as the window would hold them after a folder was chosen
            // and raw data saving was turned on; logging stays off.
            Ui.Set(form, "lastUsedDiagDir", this.dir);
            Ui.Set(form, "useSaveRawData", true);
            UdpVersandSource userDef = new UdpVersandSource();
            Assert.True(userDef.Set(IPAddress.Parse("127.0.0.2"), new ArrayList(Packets.UserDefFields)));
            StartWith(form, Source("127.0.0.4", UdpSource.CallerioNetConverterLan, UdpTyp.Net), userDef);
            // Closing the window stores the settings that the second window reads back.
            form.Close();

            MainForm again = Open();
            Assert.Equal(IPAddress.Loopback, Ui.Get<ComboBox>(again, "comboIPAddr").SelectedItem);
            Assert.Equal(Port, Ui.Get<NumericUpDown>(again, "numericUpDownPort").Value);
            Dictionary<IPAddress, UdpVersandSource> sources = Ui.Get<Dictionary<IPAddress, UdpVersandSource>>(again, "selectedSources");
            Assert.Equal(UdpTyp.Net, sources[IPAddress.Parse("127.0.0.4")].Typ);
            // The RareUserDef field list comes back in its order, joined by ':'.
            Assert.Equal("Version:Command:DeviceID:DeviceSerial:UserID:FingerID:Time:UserName", sources[IPAddress.Parse("127.0.0.2")].ToStringArray()[4]);
            Assert.Equal(this.dir, Ui.Get<Label>(again, "labelDiagWorkDir").Text);
            Assert.True(Ui.Get<CheckBox>(again, "checkBoxDiagSaveRawData").Checked);
            Assert.False(Ui.Get<CheckBox>(again, "checkDiagLogging").Checked);
            Assert.True(Ui.Get<Button>(again, "buttonStart").Enabled);
            again.Close();

            // A ListenOn value that is not an address makes the next window fall back to the any
            // address and removes the value from the key.
            Registry.CurrentUser.OpenSubKey(SettingsKey, true).SetValue("ListenOn", "kein");
            MainForm third = Open();
            Assert.Equal(IPAddress.Any, Ui.Get<ComboBox>(third, "comboIPAddr").SelectedItem);
            Assert.Null(Registry.CurrentUser.OpenSubKey(SettingsKey).GetValue("ListenOn"));
        }

        [Fact]
        public void SpeichernAndLoeschenFollowTheVisibleTabsRows()
        {
            MainForm form = ReceiveOne();
            TabControl tabs = Ui.Get<TabControl>(form, "tabControlUdpVersandViews");
            Button save = Ui.Get<Button>(form, "buttonSave"), delete = Ui.Get<Button>(form, "buttonDeleteCurView");
            Assert.True(save.Enabled && delete.Enabled);

            // Tab 1 has no rows here, so Save and Delete turn off; back on tab 0 they turn on
            // again.
            tabs.SelectedIndex = 1;
            Assert.False(save.Enabled || delete.Enabled);

            tabs.SelectedIndex = 0;
            Assert.True(save.Enabled && delete.Enabled);
        }
    }
}
