/*
 * Shows UDP packets received on a chosen local address and port in two list views: one for the two
 * callerio net source kinds, one for all other sources. Start launches the receiver and two
 * threads. DataDissectWorker polls the receiver, drops packets from senders not in
 * selectedSources, parses the rest and appends them to entriesNet or entriesHome under a lock.
 * DataAddToListWorker copies entries beyond each view's row count into that view on the UI thread.
 * Row i of a view is read as entry i of its buffer, so both are always cleared together. Address,
 * port, allowed senders and diagnostic options are loaded from a current-user registry key in the
 * constructor and saved on each Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;

using Microsoft.Win32;

namespace Callerio.CallerioNet.UdpVersand.Gui
{
    /// <summary>
    /// Hauptformular der VelveLia Anwendung
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Logger Instanz
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(MainForm));

        /// <summary>
        /// Wurde der UDP Listener Dienst bereits gestartet
        /// </summary>
        private bool isServerRunning;

        /// <summary>
        /// UDP Versand Empfänger
        /// </summary>
        private UdpVersandReceiver udpReceiver;

        /// <summary>
        /// Hintergrundthread der permanent die empfangenen Daten zerlegt/interpretiert und zum Ausgabe vorbereitet
        /// </summary>
        private Thread dataDissectWorker;

        /// <summary>
        /// Hintergrundthread der permanent die vorbereitenten Daten zum Ausgabe zur GUI Liste hinzufügt
        /// </summary>
        private Thread dataAddToListWorker;

        /// <summary>
        /// Interpretierte UDP Versand Ausgabepuffer einer Liste
        /// </summary>
        private ArrayList entriesNet;

        /// <summary>
        /// Interpretierte UDP Versand Ausgabepuffer einer Liste
        /// </summary>
        private ArrayList entriesHome;

        /// <summary>
        /// Liste der erlaubten UDP Versand Sender
        /// </summary>
        private Dictionary<IPAddress, UdpVersandSource> selectedSources;

        /// <summary>
        /// Art der Zuordnung der anzuzeigenden PackageData
        /// </summary>
        private enum ListViewTab
        {
            /// <summary>
            /// Anzeige der Geräte, die mit CALLERIO Net arbeiten.
            /// </summary>
            CallerioNet = 0, 

            /// <summary>
            /// Anzeige der Geräte, die mit callerio home multi arbeiten.
            /// </summary>
            CallerioHome = 1
        }
   
        /// <summary>
        /// Unterstützung der GUI Aktualisierung aus anderen Threads
        /// </summary>
        /// <param name="data">jeweiliger UdpVersandReceiver Entry des Ausgangspuffer</param>
        private delegate void InsertListViewItemDelegate( UdpEntry data );

        /// <summary>
        /// Aktuelle Ansicht (CALLERIO Net Ergebnisse oder andere Ergebnisse)
        /// </summary>
        private ListViewTab curSelTab;
        /// <summary>
        /// Diagnostic working directory. It is shown in labelDiagWorkDir, handed to UdpParser at
        /// Start when raw saving is on, and holds the log4net file. It counts as valid only when
        /// non-empty and existing.
        /// </summary>
        private string lastUsedDiagDir;
        /// <summary>
        /// Whether the parser saves raw packets. It is read only at Start, so changing it while
        /// running has no effect until the next Start.
        /// </summary>
        private bool useSaveRawData;
        /// <summary>
        /// Whether log4net writes to a file in the working directory. ConfigureLog4Net acts on it.
        /// </summary>
        private bool useDiagLogging;
        /// <summary>
        /// Value names under the Settings registry key. SaveSettings writes them and LoadSettings
        /// reads them back. Sources is a subkey holding one binary value per allowed sender.
        /// </summary>
        private static readonly string RegValListen = "ListenOn";
        private static readonly string RegValPort = "Port";
        private static readonly string RegKeySources = "Sources";
        private static readonly string RegValDiagDir = "DiagWorkDir";
        private static readonly string RegValDiagSaveRaw = "DiagSaveRawData";
        private static readonly string RegValDiagLogging = "DiagUseLogging";
        /// <summary>
        /// Used as the initial port and as the fallback when the registry has no port value.
        /// </summary>
        private static readonly int DefaultListenerPort = 32500;

        /// <summary>
        /// Designer Komponenten
        /// </summary>
        private IContainer components;
        private Label labelIPAddr;
        private ComboBox comboIPAddr;
        private Label labelPort;
        private GroupBox groupBoxUdpServer;
        private NumericUpDown numericUpDownPort;
        private Button buttonStop;
        private Button buttonStart;
        private GroupBox groupBoxImportExport;
        private Button buttonSave;
        private TabPage tabPageCallerioHome;
        private TabPage tabPageCallerioNet;
        private ListView listViewResultCallerioNet;
        private TabControl tabControlUdpVersandViews;
        private ListView listViewResultCallerioHome;
        private Button buttonSelectUdpSource;
        private Button buttonDeleteCurView;
        private GroupBox groupBoxDiagnostic;
        private CheckBox checkBoxDiagSaveRawData;
        private Button buttonDiagSelWorkingDir;
        private Label labelTitleDiagWorkDir;
        private CheckBox checkDiagLogging;
        private Label labelDiagWorkDir;

        public MainForm()
        {
            // Controls must exist before anything below touches them.
            InitializeComponent();

            // Created before LoadSettings, which adds the stored senders to this dictionary.
            this.selectedSources = new Dictionary<IPAddress, UdpVersandSource>();
            this.curSelTab = ListViewTab.CallerioNet;
            // The tab index equals the enum value: the net tab is added first in the designer, so
            // it has index 0.
            tabControlUdpVersandViews.SelectedIndex = Convert.ToInt32( this.curSelTab );

            this.entriesNet = new ArrayList();
            this.entriesHome = new ArrayList();

            // A single receiver instance is reused across every Start/Stop cycle.
            this.udpReceiver = new UdpVersandReceiver();

            CreateResultView();
            // The combo must be filled before LoadSettings, which can select a stored address only
            // if it is already among the items.
            FillNetworkInterfaceComboBox();

            // Set before LoadSettings so that a stored port overrides it.
            this.numericUpDownPort.Value = DefaultListenerPort;
            this.listViewResultCallerioNet.FullRowSelect = true;
            this.listViewResultCallerioHome.FullRowSelect = true;

            this.lastUsedDiagDir = string.Empty;
            this.useSaveRawData = false;
            this.useDiagLogging = false;
            // Loads the stored values over the defaults above. LoadSettings does not call
            // ConfigureLog4Net, so a stored logging flag only changes the check box state.
            LoadSettings();

            // Runs after LoadSettings, so Start is enabled right away when stored senders exist.
            SetControlsState();

            // Both views are still empty, so there is nothing to save or delete yet.
            this.buttonDeleteCurView.Enabled = this.buttonSave.Enabled = false;

            // Appends the file version of the running assembly to the designer title.
            Text = string.Format( "{0} - Version: {1}", Text, FileVersionInfo.GetVersionInfo( Assembly.GetExecutingAssembly().Location ).FileVersion );
        }

        /// <summary>
        /// Erzeugt die Ausgabetabellen
        /// </summary>
        private void CreateResultView()
        {
            // The net view gets 15 columns and the home view 17. CreateCsvHeader skips the first
            // three columns of either view (received time, host, port), so the CSV header begins
            // with Type.
            this.listViewResultCallerioNet.Items.Clear();
            this.listViewResultCallerioNet.Columns.Clear();
            this.listViewResultCallerioNet.Columns.Insert( 0, "Empfangen am", 130 );
            this.listViewResultCallerioNet.Columns.Insert( 1, "Host", 80 );
            this.listViewResultCallerioNet.Columns.Insert( 2, "Port", 50 );
            this.listViewResultCallerioNet.Columns.Insert( 3, "Type", 60 );
            this.listViewResultCallerioNet.Columns.Insert( 4, "Source", 130 );
            this.listViewResultCallerioNet.Columns.Insert( 5, "Version", 50 );
            this.listViewResultCallerioNet.Columns.Insert( 6, "Code", 200 );
            this.listViewResultCallerioNet.Columns.Insert( 7, "Zeit", 130 );
            this.listViewResultCallerioNet.Columns.Insert( 8, "Gerät", 75 );
            this.listViewResultCallerioNet.Columns.Insert( 9, "Gerät Seriennummer", 120 );
            this.listViewResultCallerioNet.Columns.Insert( 10, "Ereignis", 90 );
            this.listViewResultCallerioNet.Columns.Insert( 11, "UID", 60 );
            this.listViewResultCallerioNet.Columns.Insert( 12, "FID", 60 );
            this.listViewResultCallerioNet.Columns.Insert( 13, "Benutzer", 100 );
            this.listViewResultCallerioNet.Columns.Insert( 14, "Pers Nr.", 100 );

            this.listViewResultCallerioHome.Items.Clear();
            this.listViewResultCallerioHome.Columns.Clear();
            this.listViewResultCallerioHome.Columns.Insert( 0, "Empfangen am", 130 );
            this.listViewResultCallerioHome.Columns.Insert( 1, "Host", 80 );
            this.listViewResultCallerioHome.Columns.Insert( 2, "Port", 50 );
            this.listViewResultCallerioHome.Columns.Insert( 3, "Type", 50 );
            this.listViewResultCallerioHome.Columns.Insert( 4, "Source", 50 );
            this.listViewResultCallerioHome.Columns.Insert( 5, "Version", 50 );
            this.listViewResultCallerioHome.Columns.Insert( 6, "CallerioHomeAktion", 100 );
            this.listViewResultCallerioHome.Columns.Insert( 7, "UID", 50 );
            this.listViewResultCallerioHome.Columns.Insert( 8, "Username", 100 );
            this.listViewResultCallerioHome.Columns.Insert( 9, "UserStatus", 100 );
            this.listViewResultCallerioHome.Columns.Insert( 10, "FID", 50 );
            this.listViewResultCallerioHome.Columns.Insert( 11, "CallerioHomeRelayID", 100 );
            this.listViewResultCallerioHome.Columns.Insert( 12, "Adresse", 100 );
            this.listViewResultCallerioHome.Columns.Insert( 13, "Serien#", 130 );
            this.listViewResultCallerioHome.Columns.Insert( 14, "FsName", 100 );
            this.listViewResultCallerioHome.Columns.Insert( 15, "CallerioHomeKeyID", 100 );
            this.listViewResultCallerioHome.Columns.Insert( 16, "CallerioHomeInputID", 100 );
        }

        /// <summary>
        /// Fügt einen neuen Eintrag der GUI Liste hinzu
        /// </summary>
        /// <param name="data">konvertierter UdpVersand Eintrag</param>
        private void InsertToList( UdpEntry data )
        {
            // DataAddToListWorker calls this from inside its own Invoke delegate, so it already
            // runs on the UI thread there. The branch below handles callers on other threads.
            if( InvokeRequired )
            {
                // Invoke blocks the caller until the row has been added on the UI thread, where
                // the list worker reads the row counts.
                Invoke( new InsertListViewItemDelegate( InsertToList ), new object[] { data } );
                return;
            }

            // Each cell text of the row comes from the entry's Fill().
            ListViewItem lvi = new ListViewItem( data.Fill() );
            // Net sources go to the net view, all others to the home view.
            ListView view = ( UdpSource.CallerioNetTerminalServer == data.ParsedData.Source || UdpSource.CallerioNetConverterLan == data.ParsedData.Source ) ? this.listViewResultCallerioNet : this.listViewResultCallerioHome;
            // Valid rows alternate colours by the row count before adding. With 0 rows the new row
            // is LightGreen, with 1 row LightSeaGreen, with 2 rows LightGreen again. Invalid
            // packets are always IndianRed.
            if ( data.ParsedData.IsValid() )
            {
                if ( view.Items.Count % 2 == 0 )
                {
                    lvi.BackColor = Color.LightGreen;
                }
                else
                {
                    lvi.BackColor = Color.LightSeaGreen;
                }
            }
            else
            {
                lvi.BackColor = Color.IndianRed;
            }

            // The save and delete buttons are updated only when the row lands in the visible tab,
            // because they act on that tab alone.
            if( this.listViewResultCallerioNet == view )
            {
                this.listViewResultCallerioNet.Items.Add( lvi );
                if( ListViewTab.CallerioNet == this.curSelTab )
                {
                    this.buttonDeleteCurView.Enabled = this.buttonSave.Enabled = this.listViewResultCallerioNet.Items.Count != 0;
                }
            }
            else
            {
                this.listViewResultCallerioHome.Items.Add( lvi );
                if( ListViewTab.CallerioHome == this.curSelTab )
                {
                    this.buttonDeleteCurView.Enabled = this.buttonSave.Enabled = this.listViewResultCallerioHome.Items.Count != 0;
                }
            }
        }

        /// <summary>
        /// Füllen der ComboBox mit allen im System verfügbaren Netzwerkadapter IP address
        /// </summary>
        private void FillNetworkInterfaceComboBox()
        {
            // Initialize list
            comboIPAddr.Items.Clear();

            // Add 'listen to all network cards' option, this must always be the first element
            IPAddress ipAddrAny = new IPAddress( 0x00000000 ); // '0.0.0.0'
            // Index 0 must stay the any-address entry: it is the default selection and the
            // fallback when a stored address is not found.
            comboIPAddr.Items.Add( ipAddrAny );

            // Add 'listen myself' option, so you can use it on the same machine
            IPAddress ipAddrSelf = new IPAddress( new byte[] { 127, 0, 0, 1 } ); // '127.0.0.1'
            comboIPAddr.Items.Add( ipAddrSelf );

            // Now add all local IPv4 addresses (Version 6 is not supported!)
            IPHostEntry hostEntry = Dns.GetHostEntry( Dns.GetHostName() );
            // The combo holds IPAddress objects rather than strings; ButtonStart_Click casts the
            // selected item back to IPAddress.
            foreach( IPAddress address in hostEntry.AddressList )
            {
                // IPv6 addresses are skipped.
                if( AddressFamily.InterNetwork != address.AddressFamily ) continue; // only supported IPv4 addresses
                comboIPAddr.Items.Add( address );
            }

            // select 'any' as default entry
            comboIPAddr.SelectedIndex = 0;
        }

        /// <summary>
        /// Initialisierung der Button und Combo Box - Komponentenzustände
        /// </summary>
        private void SetControlsState()
        {
            // While listening, address, port and sender selection are locked, because the receiver
            // and DissectRawData use them.
            if( this.isServerRunning )
            {
                this.buttonStart.Enabled = false;
                this.buttonStop.Enabled = true;
                this.comboIPAddr.Enabled = false;
                this.numericUpDownPort.Enabled = false;
                this.buttonSelectUdpSource.Enabled = false;
            }
            else
            {
                this.buttonStop.Enabled = false;
                this.comboIPAddr.Enabled = true;
                this.numericUpDownPort.Enabled = true;
                this.buttonSelectUdpSource.Enabled = true;

                // since we need at leats one UDP Sender before we can receive any UDP Versand paket we disable the 'Start' button
                // until the source list is filled
                if( null == this.selectedSources || this.selectedSources.Count == 0 )
                {
                    this.buttonStart.Enabled = false;
                }
                else
                {
                    this.buttonStart.Enabled = true;
                }
            }

            // The diagnostic controls also depend on isServerRunning, so they are refreshed on
            // every state change.
            UpdateDiagnosticControls();
        }
        /// <summary>
        /// Fenster zum Schließen vorbereiten - Emfangsdienst abschalten, etc.
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void MainForm_FormClosing( object sender, FormClosingEventArgs e )
        {
            // The receiver is stopped first so no new packets arrive. Then each live worker is
            // aborted and joined so it has ended before the form goes away.
            this.udpReceiver.Stop();
            this.isServerRunning = false;
            if( null != this.dataDissectWorker && this.dataDissectWorker.IsAlive )
            {
                this.dataDissectWorker.Abort();
                this.dataDissectWorker.Join();
            }
            if( null != this.dataAddToListWorker && this.dataAddToListWorker.IsAlive )
            {
                this.dataAddToListWorker.Abort();
                this.dataAddToListWorker.Join();
            }
        }
        /// <summary>
        /// Empfangsdienst für Port/Interface starten
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void ButtonStart_Click( object sender, EventArgs e )
        {
            // The views and buffers are cleared together so row i again matches buffer entry i for
            // the new session. The locks keep clearing and appending by a worker from overlapping.
            this.listViewResultCallerioNet.Items.Clear();
            this.listViewResultCallerioHome.Items.Clear();
            lock( this.entriesNet )
            {
                this.entriesNet.Clear();
            }
            lock( this.entriesHome )
            {
                this.entriesHome.Clear();
            }

            // Casts the combo item back to the IPAddress added by FillNetworkInterfaceComboBox.
            IPAddress addr = (IPAddress)comboIPAddr.Items[comboIPAddr.SelectedIndex];
            Int32 port = (Int32)numericUpDownPort.Value;

            // Start returns false when listening on this address and port fails. In that case no
            // worker is created.
            if( this.udpReceiver.Start( addr, port ) )
            {
                // make sure thread will not start twice
                if( null != this.dataAddToListWorker && this.dataAddToListWorker.IsAlive )
                {
                    // The list worker keeps running after Stop, so it is ended here before a new
                    // one is created.
                    this.dataAddToListWorker.Abort();
                    this.dataAddToListWorker.Join();
                }
            
                if( this.useSaveRawData )
                {
                    // The parser's diagnostic directory is set once per Start. With raw saving off
                    // it gets an empty string instead of the stored directory.
                    UdpParser.SetDiagnosticDir( this.lastUsedDiagDir );
                }
                else
                {
                    UdpParser.SetDiagnosticDir( string.Empty );
                }

                // Set before the threads start, so SetControlsState below sees the running state.
                this.isServerRunning = true;

                // Both threads are new on each Start, because a finished Thread cannot be
                // restarted.
                this.dataDissectWorker = new Thread( DataDissectWorker );
                this.dataDissectWorker.Name = "DataDissectWorker";
                this.dataDissectWorker.Start();

                this.dataAddToListWorker = new Thread( DataAddToListWorker );
                this.dataAddToListWorker.Name = "DataAddToListWorker";
                this.dataAddToListWorker.Start();
            }
            else
            {
                // The message names the address and port that failed; the running flag stays
                // false.
                MessageBox.Show( string.Format(@"Fehler: UDP Listener konnte nicht gestartet werden: IP:{0} Port:{1}", addr.ToString(), port ), @"Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error );
                this.isServerRunning = false;
            }

            // Runs in both cases. After it, SaveSettings stores the address, port, senders and
            // diagnostic values, even when Start failed.
            SetControlsState();

            // einstellungen speichern
            SaveSettings( addr, port, this.selectedSources );
        }
        /// <summary>
        /// Empfangsdienst beenden
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void ButtonStop_Click( object sender, EventArgs e )
        {
            // Only the receiver and the parsing thread stop here. The list worker keeps running,
            // so entries already buffered still reach the views. It is ended on the next Start or
            // when the form closes.
            this.udpReceiver.Stop();
            // No null check is needed: Stop is enabled only while running, and running is set only
            // after this thread was created.
            if( this.dataDissectWorker.IsAlive )
            {
                this.dataDissectWorker.Abort();
                this.dataDissectWorker.Join();
            }
            this.isServerRunning = false;

            SetControlsState();
        }
        /// <summary>
        /// Empfangene Daten in eine CSV-Datei speichern (Aufzeichnung)
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void ButtonSave_Click( object sender, EventArgs e )
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Filter = "Unicode CSV Datei (*.csv)|*.csv";
            saveFileDialog1.FilterIndex = 2;
       
            // Cancelling the dialog leaves nothing written.
            DialogResult result = saveFileDialog1.ShowDialog();
            if( result != DialogResult.OK ) return;

            // Overwrites an existing file (append is false) and writes UTF-16 text to match the
            // filter's Unicode CSV.
            StreamWriter sw = new StreamWriter( saveFileDialog1.FileName, false, System.Text.Encoding.Unicode );

            // kopfzeile erzeugen
            string cvsRow;
            // The export reads the visible tab's buffer, not its view, so entries parsed but not
            // yet shown are included.
            if( ListViewTab.CallerioNet == this.curSelTab )
            {
                CreateCsvHeader( sw, this.listViewResultCallerioNet );

                // inhalt erzeugen
                cvsRow = string.Empty;
                // The lock keeps the parsing thread from appending while the rows are written.
                lock( this.entriesNet )
                {
                    for( int i = 0; i < this.entriesNet.Count; i++ )
                    {
                        cvsRow = string.Empty;
                        UdpEntry data = (UdpEntry)this.entriesNet[i];

                        // iterieren ueber die zeile
                        foreach( string w in data.ParsedData.Fill( data.RawData.Time ) )
                        {
                            // Values are joined with commas without quoting. For example, values
                            // T, S, V become the line "T,S,V".
                            if( string.IsNullOrEmpty( cvsRow ) )
                            {
                                cvsRow += w;
                            }
                            else
                            {
                                cvsRow += ',' + w;
                            }
                        }
                        // One line per buffered entry, in arrival order. Only ParsedData.Fill
                        // supplies the values, matching the header from column 3 on.
                        sw.WriteLine( cvsRow );
                    }
                }
            }
            else
            {
                // Same as the net branch, but for the home buffer and its view's columns.
                CreateCsvHeader( sw, this.listViewResultCallerioHome );

                // inhalt erzeugen
                cvsRow = string.Empty;
                lock( this.entriesHome )
                {
                    for( int i = 0; i < this.entriesHome.Count; i++ )
                    {
                        cvsRow = string.Empty;
                        UdpEntry data = (UdpEntry)this.entriesHome[i];

                        // iterieren ueber die zeile
                        foreach( string w in data.ParsedData.Fill( data.RawData.Time ) )
                        {
                            if( string.IsNullOrEmpty( cvsRow ) )
                            {
                                cvsRow += w;
                            }
                            else
                            {
                                cvsRow += ',' + w;
                            }
                        }
                        sw.WriteLine( cvsRow );
                    }
                }
            }

            // The file is flushed and closed only after all rows are written.
            sw.Flush();
            sw.Close();
        }

        /// <summary>
        /// CSV Kopfzeile erzueugen
        /// </summary>
        /// <param name="writer">Varaible, die die aufgezeichneten Daten enthält</param>
        /// <param name="list">Liste der in die Datei zu speichernden Daten</param>
        private void CreateCsvHeader( StreamWriter writer, ListView list )
        {
            // Builds one comma-separated line of the view's column titles. It starts at column 3,
            // so for the 15 net columns it writes the 12 titles from Type to Pers Nr.
            string cvsRow = string.Empty;

            for( int i = 3; i < list.Columns.Count; i++ )
            {
                if( string.IsNullOrEmpty( cvsRow ) )
                {
                    cvsRow += list.Columns[i].Text;
                }
                else
                {
                    cvsRow += ',' + list.Columns[i].Text;
                }
            }
            writer.WriteLine( cvsRow );
        }

        /// <summary>
        /// Hintergrundthread Aufbereiten die empfangenen Daten für die Anzeige (abarbeiten des Eingangspuffers)
        /// </summary>
        private void DataDissectWorker()
        {
            try
            {
                while( true )
                {
                    // At most one entry is taken per 25 ms pass, so this thread handles about 40
                    // packets per second at most.
                    Thread.Sleep( 25 );

                    // The availability check and the fetch are separate calls, so the fetch can
                    // still return null; that case is skipped below.
                    if( this.udpReceiver.IsUdpVersandEntryAvailable() )
                    {
                        // The thread runs until Abort raises ThreadAbortException. The catch ends
                        // it quietly, and the runtime re-raises the exception after the catch,
                        // which stops the thread.
                        UdpVersandRawData data = this.udpReceiver.GetLastUdpVersandEntry();
                        if( data != null )
                        {
                            DissectRawData( data );
                        }
                    }
                }
            }
            catch( ThreadAbortException )
            {
                // thread exited
            }
        }

        /// <summary>
        /// Aufbereiten der empfangenen UDP Versand Daten
        /// </summary>
        /// <param name="data">empfangene UDP Versand Daten</param>
        private void DissectRawData( UdpVersandRawData data )
        {
            IUdpData parsedData = null;

            // The sender's host text becomes the key into selectedSources. Packets from unknown
            // senders are only logged as warnings and dropped.
            IPAddress addr = IPAddress.Parse( data.Host );
            if( this.selectedSources.ContainsKey( addr ) )
            {
                UdpVersandSource src = this.selectedSources[addr];

                // The parser uses the configured type and source of this sender. On failure the
                // packet is dropped and logged, with its bytes in BitConverter's hyphenated hex
                // form.
                if( false == UdpParser.ParseUdpPaket( src, data.Data, out parsedData ) )
                {
                    if( logger.IsErrorEnabled )
                    {
                        logger.ErrorFormat( "Das Paket konnt nicht geparst werden -> Typ:{0} Source:{1} Sender:{2}:{3} Zeitstempel:{4} Daten:{5}", src.Typ, src.Src, data.Host, data.Port, data.Time, BitConverter.ToString(data.Data));
                    }
                }
                else
                {
                    // separate ansichten fuer callerio net und callerio home/multi
                    if( src.Src == UdpSource.CallerioNetTerminalServer || src.Src == UdpSource.CallerioNetConverterLan )
                    {
                        // The two callerio net sources go to the net buffer and all others to the
                        // home buffer. The lock matches the one held by the UI thread when it
                        // reads or clears the buffer.
                        lock( this.entriesNet )
                        {
                            this.entriesNet.Add( new UdpEntry( data, parsedData ) );
                        }
                    }
                    else
                    {
                        lock( this.entriesHome )
                        {
                            this.entriesHome.Add( new UdpEntry( data, parsedData ) );
                        }
                    }
                }
            }
            else
            {
                if( logger.IsWarnEnabled )
                {
                    logger.WarnFormat( "Das UDP Paket von {0} {1}:{2} ist kein erlaubter UDP Paket Sender!", data.Time, data.Host, data.Port );
                }
            }
        }
        /// <summary>
        /// Hintergrundthread zur Anzeige aufbereiteten und in den Anzeige Puffer geschriebenen Versandpakete (bis zu Listenende abarbeiten)
        /// </summary>
        private void DataAddToListWorker()
        {
            try
            {
                // Each buffer's new entries are copied in one Invoke call. Invoke blocks this
                // thread until the UI thread has run the delegate.
                while( true )
                {
                    // With this sleep and the one below, each view is refreshed about every 100
                    // ms. Views and buffers are read on the UI thread, so a click that waits for a
                    // buffer's lock there never waits for a worker that waits for the UI thread.
                    Thread.Sleep( 50 );
                    Invoke( (MethodInvoker)delegate
                    {
                        lock( this.entriesNet )
                        {
                            // Rows already shown equal the view's row count, and only buffer
                            // entries beyond it are inserted. With 10 rows and 13 entries, entries
                            // 10, 11 and 12 are added. This relies on the view and buffer being
                            // cleared together.
                            int curCount = this.listViewResultCallerioNet.Items.Count;
                            int maxCount =this.entriesNet.Count;
                            if( maxCount > curCount )
                            {
                                for( int i = curCount; i < maxCount; i++ )
                                {
                                    UdpEntry data = (UdpEntry)this.entriesNet[i];
                                    // The buffer lock is held while rows are added, so the parsing
                                    // thread waits until the copy is done.
                                    InsertToList( data );
                                }
                            }
                        }
                    } );
                    Thread.Sleep( 50 );
                    Invoke( (MethodInvoker)delegate
                    {
                        lock( this.entriesHome )
                        {
                            // Same counting as for the net view, applied to the home view and its
                            // buffer.
                            int curCount = this.listViewResultCallerioHome.Items.Count;
                            int maxCount =this.entriesHome.Count;
                            if( maxCount > curCount )
                            {
                                for( int i = curCount; i < maxCount; i++ )
                                {
                                    UdpEntry data = (UdpEntry)this.entriesHome[i];
                                    InsertToList( data );
                                }
                            }
                        }
                    } );
                }
            }
            catch( ThreadAbortException )
            {
                // thread exited
            }
        }
        /// <summary>
        /// Auswahldialog für aktzeptierte UDP Sender - Adressen
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void ButtonSelectUdpSource_Click( object sender, EventArgs e )
        {
            // The dialog works on a copy of the current senders; they are replaced only on OK.
            SelectUdpSourceForm form = new SelectUdpSourceForm( new Dictionary<IPAddress, UdpVersandSource>( this.selectedSources ) );
            // The dialog is modal; the button is disabled while the receiver runs.
            DialogResult result = form.ShowDialog();
            if( result != DialogResult.OK )
            {
                // On cancel the old senders stay. Control states are refreshed anyway.
                SetControlsState();
                return;
            }

            // The dialog's result replaces the dictionary. It reaches the registry only on the
            // next Start.
            this.selectedSources = form.Sources;

            SetControlsState();

            return;
        }
        /// <summary>
        /// Ansichtenwechsel zur 'CallerioNET' bzw. 'anderen' UDP-Versandant Ansicht
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void TabControlUdpVersandViews_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Tab index 0 or 1 maps directly to the enum. The save and delete buttons then follow
            // the row count of the newly shown view.
            this.curSelTab = (ListViewTab)(this.tabControlUdpVersandViews.SelectedIndex);
            if( ListViewTab.CallerioNet == this.curSelTab )
            {
                this.buttonDeleteCurView.Enabled = this.buttonSave.Enabled = this.listViewResultCallerioNet.Items.Count != 0;
            }
            else
            {
                this.buttonDeleteCurView.Enabled = this.buttonSave.Enabled = this.listViewResultCallerioHome.Items.Count != 0;
            }
        }
        /// <summary>
        /// Einstellungen in Registry speichern
        /// </summary>
        /// <param name="addr">zu verwendente Netzwerkschnittstelle</param>
        /// <param name="port">UDP Empfangsport</param>
        /// <param name="selectedSources">gültige UDP Versand Sender Adressen</param>
        private void SaveSettings( IPAddress addr, Int32 port, Dictionary<IPAddress, UdpVersandSource> selectedSources )
        {
            // CreateSubKey opens the Settings key, creating it if missing.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\callerio\VelveLia\Settings" );
            // The address is stored as text and read back with IPAddress.TryParse.
            key.SetValue( RegValListen, addr.ToString(), RegistryValueKind.String );
            key.SetValue( RegValPort, port, RegistryValueKind.DWord );

            // Sources mit Einträgen
            key.DeleteSubKey( RegKeySources, false );
            // The Sources subkey is deleted just above (with no error if missing) and recreated
            // here, so senders removed in the dialog leave no stale values.
            RegistryKey subKeySrc = key.CreateSubKey( RegKeySources );
            foreach( KeyValuePair<IPAddress, UdpVersandSource> entry in selectedSources )
            {
                // Each sender is a binary value named by its address text. LoadSettings decodes it
                // with UdpVersandSource.FromBinary.
                subKeySrc.SetValue( entry.Key.ToString(), entry.Value.ToBinaray() );
            }

            // Diagnose Dir and MOde
            key.SetValue( RegValDiagDir, this.lastUsedDiagDir, RegistryValueKind.String );
            // The booleans are stored as DWord values and turned back into bool by
            // Convert.ToBoolean in LoadSettings.
            key.SetValue( RegValDiagSaveRaw, this.useSaveRawData, RegistryValueKind.DWord ); 
            key.SetValue( RegValDiagLogging, this.useDiagLogging, RegistryValueKind.DWord ); 
            subKeySrc.Close();
            key.Close();
        }
        /// <summary>
        /// Einstellungen aus Registry lesen
        /// </summary>
        private void LoadSettings()
        {
            // Without a settings key, the defaults set in the constructor stay. Opened writable,
            // so an unparsable address can be removed below.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\callerio\VelveLia\Settings", true );
            if( null == key ) return;

            // Port und Interface
            string addrStr = (string)key.GetValue( RegValListen, string.Empty );
            // The cast expects a DWord value. The port must lie within 1 to 65535, the range of
            // the control it is assigned to.
            int port = (Int32)key.GetValue( RegValPort, DefaultListenerPort );

            this.numericUpDownPort.Value = port;
            IPAddress addr;
            // An unparsable or missing stored address is removed. addr is then null, the check
            // below fails and the combo stays on 'any'.
            if( !IPAddress.TryParse( addrStr, out addr ) )
            {
                key.DeleteValue( RegValListen, false );
            }
            // Contains compares IPAddress values, so a stored address is selected only if this
            // machine still offers it.
            if( null != addr && this.comboIPAddr.Items.Contains( addr ) )
            {
                this.comboIPAddr.SelectedItem = addr;
            }

            // Sender
            RegistryKey subKeySrc = key.OpenSubKey( RegKeySources );
            // Without a Sources subkey the method returns here, so the diagnostic values below are
            // read only when that subkey exists.
            if( null == subKeySrc )
            {
                return;
            }

            string[] sources = subKeySrc.GetValueNames();
            for( int i = 0; i < sources.Length; i++ )
            {
                // Senders whose data FromBinary cannot decode are skipped.
                UdpVersandSource src = UdpVersandSource.FromBinary( (Byte[])subKeySrc.GetValue( sources[i] ) );
                if( null == src )
                {
                    continue;
                }

                // The key is the decoded address, not the value name. Dictionary.Add throws if two
                // stored values decode to the same address.
                this.selectedSources.Add( src.Address, src );
            }
      
            // Diagnose Dir und Aufzeichnung
            this.lastUsedDiagDir = (string)key.GetValue( RegValDiagDir, string.Empty );
            // Any nonzero stored DWord reads as true.
            this.useSaveRawData = Convert.ToBoolean( key.GetValue( RegValDiagSaveRaw , false ) );
            this.useDiagLogging = Convert.ToBoolean( key.GetValue( RegValDiagLogging, false ) );
        }
        /// <summary>
        /// aktuell sichtbare Liste löschen
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void ButtonDeleteCurView_Click( object sender, EventArgs e )
        {
            // Only the visible tab is cleared. Buffer and view are cleared under the same lock, so
            // the list worker never sees one without the other.
            if( this.curSelTab == ListViewTab.CallerioNet )
            {
                lock( this.entriesNet )
                {
                    this.entriesNet.Clear();
                    this.listViewResultCallerioNet.Items.Clear();
                    this.buttonDeleteCurView.Enabled = this.buttonSave.Enabled = false;
                }
            }
            else
            {
                lock( this.entriesHome )
                {
                    this.entriesHome.Clear();
                    this.listViewResultCallerioHome.Items.Clear();
                    this.buttonDeleteCurView.Enabled = this.buttonSave.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Checkbox Ereignis - Aktiviert bzw. verbietet die Speicherung der rohen UDP-Versand-Nachrichten
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void CheckBoxDiagSaveRawData_CheckedChanged( object sender, EventArgs e )
        {
            // UpdateDiagnosticControls writes the field back to the box. Since the value is equal,
            // that does not toggle it again.
            this.useSaveRawData = this.checkBoxDiagSaveRawData.Checked;
            UpdateDiagnosticControls();
        }
        /// <summary>
        /// Button Ereignis - Auswahldialog für das Diagnose-Arbeitsverzeichnis
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void ButtonDiagSelWorkingDir_Click( object sender, EventArgs e )
        {
            FolderBrowserDialog f = new FolderBrowserDialog();
            f.Description = "Arbeitsverzeichnis für Diagnose Aufzeichnungen";
            f.RootFolder = Environment.SpecialFolder.MyComputer;
            f.ShowNewFolderButton = true;
            // The dialog opens at the current directory. An empty one leaves the dialog's own
            // start folder.
            f.SelectedPath = this.lastUsedDiagDir;
            
            DialogResult result = f.ShowDialog();
            if( result != DialogResult.OK )
            {
                // On cancel the old directory stays and only the controls are refreshed.
                UpdateDiagnosticControls();
                return;
            }

            // The new directory takes effect for raw saving at the next Start. For logging it
            // takes effect when ConfigureLog4Net next runs.
            this.lastUsedDiagDir = f.SelectedPath;
            UpdateDiagnosticControls();
        }
        /// <summary>
        /// Diagnose Einstellungen im Gui Aktualisieren
        /// </summary>
        private void UpdateDiagnosticControls()
        {
            // While the receiver runs every diagnostic control is disabled, and the label and
            // boxes are not refreshed.
            if( this.isServerRunning )
            {
                this.checkBoxDiagSaveRawData.Enabled = false;
                this.checkDiagLogging.Enabled = false;
                this.buttonDiagSelWorkingDir.Enabled = false;
                return;
            }
            
            bool curDirValid = false;
            if( !string.IsNullOrEmpty( this.lastUsedDiagDir ) && Directory.Exists( this.lastUsedDiagDir ) )
            {
                curDirValid = true;
            }
            this.labelDiagWorkDir.Enabled = curDirValid;
            // The boxes below are set from the fields. That raises CheckedChanged only when a box
            // differs, and the logging handler returns early once field and box agree, so this
            // refresh does not reconfigure log4net.
            this.labelDiagWorkDir.Text = this.lastUsedDiagDir;

            // save raw data box
            this.checkBoxDiagSaveRawData.Checked = this.useSaveRawData;
            this.checkBoxDiagSaveRawData.Enabled = curDirValid;

            // save log4net data, too
            this.checkDiagLogging.Checked = this.useDiagLogging;
            // Both options need a valid directory. The select button below stays enabled whenever
            // the receiver is stopped.
            this.checkDiagLogging.Enabled = curDirValid;

            // last but not least the select button
            this.buttonDiagSelWorkingDir.Enabled = true;
        }
        /// <summary>
        /// Checkbox Ereignis - Aktiviert bzw. verbietet die logging (log4net) Unterstützung
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void CheckDiagLogging_CheckedChanged( object sender, EventArgs e )
        {
            // Returns when the field already matches the box. That happens when
            // UpdateDiagnosticControls sets the box from the field, which avoids calling
            // ConfigureLog4Net again.
            if( this.useDiagLogging == this.checkDiagLogging.Checked ) 
            {
                return;
            }
            this.useDiagLogging = this.checkDiagLogging.Checked;

            // update the gui
            UpdateDiagnosticControls();
        
            // and update the logging
            ConfigureLog4Net();
        }
        /// <summary>
        /// Konfigruation und Auswahl der Log4Net Unterstützung
        /// </summary>
        public void ConfigureLog4Net()
        {
            // Public, and driven only by useDiagLogging and lastUsedDiagDir: it adds a file
            // appender when logging is on and shuts log4net down when it is off.
            if( this.useDiagLogging )
            {
                // activate it
                string logFile = this.lastUsedDiagDir + @"\VelveLia.log";

                // Appends to VelveLia.log in the working directory, logging every level with time,
                // thread, level and logger name per line.
                FileAppender fileAppender = new FileAppender()
                                            {
                                                AppendToFile = true,
                                                File = logFile,
                                                Layout =       new PatternLayout( "%date [%thread] %level %logger - %message%newline" ),
                                                Threshold =    log4net.Core.Level.All
                                            };
                // MinimalLock opens the file only while writing, so other programs can read it in
                // between.
                fileAppender.LockingModel = new FileAppender.MinimalLock();
                fileAppender.Encoding = Encoding.Unicode;

                // ActivateOptions applies the settings above; it must run before the appender is
                // used.
                fileAppender.ActivateOptions();
                // BasicConfigurator attaches the appender to the root logger, so the logger of
                // this class also writes to it.
                BasicConfigurator.Configure( fileAppender );
                if( logger.IsInfoEnabled )
                {
                    logger.InfoFormat( "log4net:enabled target:{0}", logFile );
                }
            }
            else
            {
                // shutdown it
                if( logger.IsInfoEnabled )
                {
                    logger.InfoFormat( "log4net:disabled" );
                }

                // The main repository is shut down, then every repository returned by
                // GetAllRepositories, skipping null entries.
                log4net.LogManager.Shutdown();

                foreach( ILoggerRepository repository in log4net.LogManager.GetAllRepositories() )
                {
                    if( null == repository ) continue;
                    repository.Shutdown();
                }

                if( logger.IsInfoEnabled )
                {
                    // This message comes after the shutdown; its own text says it must not show up
                    // in the log.
                    logger.InfoFormat( "log4net:disabled (-->this line must not be logged)" );
                }
            }
       
            return;
        }
        /// <summary>
        /// Ereignis für das durch Doppelklick erzwungene löschen der Diagnose-Arbeitsverzeichnise
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void LabelDiagWorkDir_DoubleClick( object sender, EventArgs e )
        {
            // Double-clicking the label clears the directory and turns off both options.
            // ConfigureLog4Net then shuts logging down.
            this.lastUsedDiagDir = string.Empty;
            this.useSaveRawData = this.useDiagLogging = false;
            UpdateDiagnosticControls();
            ConfigureLog4Net();
        }
        /// <summary>
        /// Kontextmenü Eintrag zur Klick-Auswertung
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void ListViewResultCallerioNet_MouseClick( object sender, MouseEventArgs e )
        {
            // if right mouse button clicked
            if( e.Button != MouseButtons.Right ) return;
       
            // iterate over all elements
            foreach( ListViewItem lvi in this.listViewResultCallerioNet.Items )
            {
                // check if bounds contains click position
                if( lvi.Bounds.Contains( new Point( e.X, e.Y ) ) )
                {
                    // create menu item
                    MenuItem[] menuItems = new MenuItem[]
                    {
                        // add menu item with onclick handler                        
                        new MenuItem( "Rohdaten anzeigen", new System.EventHandler( ListViewResultCallerioNet_MenuItem_ShowRaw_Click ) )
                    };

                    // assign menu items
                    listViewResultCallerioNet.ContextMenu = new ContextMenu( menuItems );
                    // show menu at the position
                    listViewResultCallerioNet.ContextMenu.Show( listViewResultCallerioNet, new Point( e.X, e.Y ) );

                    // Only the first row containing the click point gets the menu. Right clicks
                    // outside every row show nothing.
                    return;
                }
            }
        }

        /// <summary>
        /// Kontextmenü 'Rohdaten anzeigen' Aktion
        /// </summary>
        /// <param name="sender">wird nicht verwendent</param>
        /// <param name="e">wird nicht verwendent</param>
        private void ListViewResultCallerioNet_MenuItem_ShowRaw_Click( object sender, EventArgs e )
        {
            // Exactly one selected row is required; MultiSelect is off for this view.
            if( this.listViewResultCallerioNet.SelectedIndices.Count != 1 )
            {
                return;
            }

            int index = this.listViewResultCallerioNet.SelectedIndices[0];
            if( -1 == index )
            {
                return;
            }

            // The row index is used as the buffer index, because rows and entriesNet grow in the
            // same order and are cleared together.
            UdpEntry entry = (UdpEntry)this.entriesNet[index];
            if( null == entry )
            {
                return;
            }
            
            // The modal window receives the parsed packet's ToString text and the received bytes.
            RawBytesForm form = new RawBytesForm( entry.ParsedData.ToString(), entry.RawData.Data );
            form.ShowDialog();
        }

        /// <summary>
        /// Verwendete Ressourcen freigeben
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen freigegeben werden sollen</param>
        protected override void Dispose( bool disposing )
        {
            // The components container is disposed only on explicit disposal. The base class then
            // disposes the form and its controls.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Erzeugt und platziert die Steuerelemente des Formulars
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MainForm ) );
            this.labelIPAddr = new Label();
            this.comboIPAddr = new ComboBox();
            this.labelPort = new Label();
            this.groupBoxUdpServer = new GroupBox();
            this.buttonStop = new Button();
            this.buttonStart = new Button();
            this.numericUpDownPort = new NumericUpDown();
            this.groupBoxImportExport = new GroupBox();
            this.buttonDeleteCurView = new Button();
            this.buttonSave = new Button();
            this.tabPageCallerioHome = new TabPage();
            this.listViewResultCallerioHome = new ListView();
            this.tabPageCallerioNet = new TabPage();
            this.listViewResultCallerioNet = new ListView();
            this.tabControlUdpVersandViews = new TabControl();
            this.buttonSelectUdpSource = new Button();
            this.groupBoxDiagnostic = new GroupBox();
            this.labelDiagWorkDir = new Label();
            this.checkDiagLogging = new CheckBox();
            this.buttonDiagSelWorkingDir = new Button();
            this.labelTitleDiagWorkDir = new Label();
            this.checkBoxDiagSaveRawData = new CheckBox();
            this.groupBoxUdpServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
            this.groupBoxImportExport.SuspendLayout();
            this.tabPageCallerioHome.SuspendLayout();
            this.tabPageCallerioNet.SuspendLayout();
            this.tabControlUdpVersandViews.SuspendLayout();
            this.groupBoxDiagnostic.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelIPAddr
            // 
            this.labelIPAddr.AutoSize = true;
            this.labelIPAddr.Location = new Point( 7, 18 );
            this.labelIPAddr.Name = "labelIPAddr";
            this.labelIPAddr.Size = new Size( 64, 13 );
            this.labelIPAddr.TabIndex = 0;
            this.labelIPAddr.Text = "Schnittstelle";
            this.labelIPAddr.TextAlign = ContentAlignment.MiddleRight;
            // 
            // comboIPAddr
            // 
            this.comboIPAddr.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboIPAddr.FormattingEnabled = true;
            this.comboIPAddr.Location = new Point( 77, 14 );
            this.comboIPAddr.Name = "comboIPAddr";
            this.comboIPAddr.Size = new Size( 97, 21 );
            this.comboIPAddr.TabIndex = 1;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new Point( 45, 46 );
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new Size( 26, 13 );
            this.labelPort.TabIndex = 2;
            this.labelPort.Text = "Port";
            this.labelPort.TextAlign = ContentAlignment.MiddleRight;
            // 
            // groupBoxUdpServer
            // 
            this.groupBoxUdpServer.Controls.Add( this.buttonStop );
            this.groupBoxUdpServer.Controls.Add( this.buttonStart );
            this.groupBoxUdpServer.Controls.Add( this.numericUpDownPort );
            this.groupBoxUdpServer.Controls.Add( this.labelIPAddr );
            this.groupBoxUdpServer.Controls.Add( this.labelPort );
            this.groupBoxUdpServer.Controls.Add( this.comboIPAddr );
            this.groupBoxUdpServer.Location = new Point( 13, 12 );
            this.groupBoxUdpServer.Name = "groupBoxUdpServer";
            this.groupBoxUdpServer.Size = new Size( 242, 73 );
            this.groupBoxUdpServer.TabIndex = 3;
            this.groupBoxUdpServer.TabStop = false;
            this.groupBoxUdpServer.Text = "UDP Versand Empfänger";
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new Point( 180, 41 );
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new Size( 54, 23 );
            this.buttonStop.TabIndex = 5;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler( this.ButtonStop_Click );
            // 
            // buttonStart
            // 
            this.buttonStart.Location = new Point( 180, 13 );
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new Size( 54, 23 );
            this.buttonStart.TabIndex = 4;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler( this.ButtonStart_Click );
            // 
            // numericUpDownPort
            // 
            this.numericUpDownPort.Location = new Point( 77, 42 );
            this.numericUpDownPort.Maximum = new decimal( new int[] { 65535, 0, 0, 0 } );
            this.numericUpDownPort.Minimum = new decimal( new int[] { 1, 0, 0, 0 } );
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.numericUpDownPort.Size = new Size( 56, 20 );
            this.numericUpDownPort.TabIndex = 3;
            this.numericUpDownPort.Value = new decimal( new int[] { 1, 0, 0, 0 } );
            // 
            // groupBoxImportExport
            // 
            this.groupBoxImportExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.groupBoxImportExport.Controls.Add( this.buttonDeleteCurView );
            this.groupBoxImportExport.Controls.Add( this.buttonSave );
            this.groupBoxImportExport.Location = new Point( 1043, 12 );
            this.groupBoxImportExport.Name = "groupBoxImportExport";
            this.groupBoxImportExport.Size = new Size( 247, 73 );
            this.groupBoxImportExport.TabIndex = 0;
            this.groupBoxImportExport.TabStop = false;
            this.groupBoxImportExport.Text = "Daten Verwalten";
            // 
            // buttonDeleteCurView
            // 
            this.buttonDeleteCurView.Location = new Point( 91, 25 );
            this.buttonDeleteCurView.Name = "buttonDeleteCurView";
            this.buttonDeleteCurView.Size = new Size( 145, 23 );
            this.buttonDeleteCurView.TabIndex = 1;
            this.buttonDeleteCurView.Text = "Aktuelle Ansicht Löschen";
            this.buttonDeleteCurView.UseVisualStyleBackColor = true;
            this.buttonDeleteCurView.Click += new System.EventHandler( this.ButtonDeleteCurView_Click );
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new Point( 10, 25 );
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size( 75, 23 );
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "Speichern ...";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler( this.ButtonSave_Click );
            // 
            // tabPageCallerioHome
            // 
            this.tabPageCallerioHome.Controls.Add( this.listViewResultCallerioHome );
            this.tabPageCallerioHome.Location = new Point( 4, 22 );
            this.tabPageCallerioHome.Name = "tabPageCallerioHome";
            this.tabPageCallerioHome.Padding = new Padding( 3 );
            this.tabPageCallerioHome.Size = new Size( 1273, 384 );
            this.tabPageCallerioHome.TabIndex = 1;
            this.tabPageCallerioHome.Text = "callerio home/multi";
            this.tabPageCallerioHome.UseVisualStyleBackColor = true;
            // 
            // listViewResultCallerioHome
            // 
            this.listViewResultCallerioHome.Dock = DockStyle.Fill;
            this.listViewResultCallerioHome.Location = new Point( 3, 3 );
            this.listViewResultCallerioHome.Name = "listViewResultCallerioHome";
            this.listViewResultCallerioHome.Size = new Size( 1267, 378 );
            this.listViewResultCallerioHome.TabIndex = 0;
            this.listViewResultCallerioHome.UseCompatibleStateImageBehavior = false;
            this.listViewResultCallerioHome.View = View.Details;
            // 
            // tabPageCallerioNet
            // 
            this.tabPageCallerioNet.Controls.Add( this.listViewResultCallerioNet );
            this.tabPageCallerioNet.Location = new Point( 4, 22 );
            this.tabPageCallerioNet.Name = "tabPageCallerioNet";
            this.tabPageCallerioNet.Padding = new Padding( 3 );
            this.tabPageCallerioNet.Size = new Size( 1273, 384 );
            this.tabPageCallerioNet.TabIndex = 0;
            this.tabPageCallerioNet.Text = "callerio net";
            this.tabPageCallerioNet.UseVisualStyleBackColor = true;
            // 
            // listViewResultCallerioNet
            // 
            this.listViewResultCallerioNet.Dock = DockStyle.Fill;
            this.listViewResultCallerioNet.Location = new Point( 3, 3 );
            this.listViewResultCallerioNet.MultiSelect = false;
            this.listViewResultCallerioNet.Name = "listViewResultCallerioNet";
            this.listViewResultCallerioNet.Size = new Size( 1267, 378 );
            this.listViewResultCallerioNet.TabIndex = 4;
            this.listViewResultCallerioNet.UseCompatibleStateImageBehavior = false;
            this.listViewResultCallerioNet.View = View.Details;
            this.listViewResultCallerioNet.MouseClick += new MouseEventHandler( this.ListViewResultCallerioNet_MouseClick );
            // 
            // tabControlUdpVersandViews
            // 
            this.tabControlUdpVersandViews.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControlUdpVersandViews.Controls.Add( this.tabPageCallerioNet );
            this.tabControlUdpVersandViews.Controls.Add( this.tabPageCallerioHome );
            this.tabControlUdpVersandViews.Location = new Point( 13, 132 );
            this.tabControlUdpVersandViews.Name = "tabControlUdpVersandViews";
            this.tabControlUdpVersandViews.SelectedIndex = 0;
            this.tabControlUdpVersandViews.Size = new Size( 1281, 410 );
            this.tabControlUdpVersandViews.TabIndex = 7;
            this.tabControlUdpVersandViews.SelectedIndexChanged += new System.EventHandler( this.TabControlUdpVersandViews_SelectedIndexChanged );
            // 
            // buttonSelectUdpSource
            // 
            this.buttonSelectUdpSource.Location = new Point( 147, 96 );
            this.buttonSelectUdpSource.Name = "buttonSelectUdpSource";
            this.buttonSelectUdpSource.Size = new Size( 100, 23 );
            this.buttonSelectUdpSource.TabIndex = 8;
            this.buttonSelectUdpSource.Text = "UDP-Sender ...";
            this.buttonSelectUdpSource.UseVisualStyleBackColor = true;
            this.buttonSelectUdpSource.Click += new System.EventHandler( this.ButtonSelectUdpSource_Click );
            // 
            // groupBoxDiagnostic
            // 
            this.groupBoxDiagnostic.Controls.Add( this.labelDiagWorkDir );
            this.groupBoxDiagnostic.Controls.Add( this.checkDiagLogging );
            this.groupBoxDiagnostic.Controls.Add( this.buttonDiagSelWorkingDir );
            this.groupBoxDiagnostic.Controls.Add( this.labelTitleDiagWorkDir );
            this.groupBoxDiagnostic.Controls.Add( this.checkBoxDiagSaveRawData );
            this.groupBoxDiagnostic.Location = new Point( 261, 12 );
            this.groupBoxDiagnostic.Name = "groupBoxDiagnostic";
            this.groupBoxDiagnostic.Size = new Size( 387, 114 );
            this.groupBoxDiagnostic.TabIndex = 9;
            this.groupBoxDiagnostic.TabStop = false;
            this.groupBoxDiagnostic.Text = "Diagnose";
            // 
            // labelDiagWorkDir
            // 
            this.labelDiagWorkDir.BorderStyle = BorderStyle.Fixed3D;
            this.labelDiagWorkDir.Location = new Point( 9, 36 );
            this.labelDiagWorkDir.Name = "labelDiagWorkDir";
            this.labelDiagWorkDir.Size = new Size( 342, 23 );
            this.labelDiagWorkDir.TabIndex = 5;
            this.labelDiagWorkDir.TextAlign = ContentAlignment.MiddleLeft;
            this.labelDiagWorkDir.DoubleClick += new System.EventHandler( this.LabelDiagWorkDir_DoubleClick );
            // 
            // checkDiagLogging
            // 
            this.checkDiagLogging.AutoSize = true;
            this.checkDiagLogging.Location = new Point( 81, 88 );
            this.checkDiagLogging.Name = "checkDiagLogging";
            this.checkDiagLogging.Size = new Size( 232, 17 );
            this.checkDiagLogging.TabIndex = 4;
            this.checkDiagLogging.Text = "Diagnose Aufzeichnung aktivieren [log4net]";
            this.checkDiagLogging.UseVisualStyleBackColor = true;
            this.checkDiagLogging.CheckedChanged += new System.EventHandler( this.CheckDiagLogging_CheckedChanged );
            // 
            // buttonDiagSelWorkingDir
            // 
            this.buttonDiagSelWorkingDir.Location = new Point( 357, 36 );
            this.buttonDiagSelWorkingDir.Name = "buttonDiagSelWorkingDir";
            this.buttonDiagSelWorkingDir.Size = new Size( 24, 23 );
            this.buttonDiagSelWorkingDir.TabIndex = 3;
            this.buttonDiagSelWorkingDir.Text = "...";
            this.buttonDiagSelWorkingDir.UseVisualStyleBackColor = true;
            this.buttonDiagSelWorkingDir.Click += new System.EventHandler( this.ButtonDiagSelWorkingDir_Click );
            // 
            // labelTitleDiagWorkDir
            // 
            this.labelTitleDiagWorkDir.AutoSize = true;
            this.labelTitleDiagWorkDir.Location = new Point( 6, 18 );
            this.labelTitleDiagWorkDir.Name = "labelTitleDiagWorkDir";
            this.labelTitleDiagWorkDir.Size = new Size( 92, 13 );
            this.labelTitleDiagWorkDir.TabIndex = 2;
            this.labelTitleDiagWorkDir.Text = "Arbeitsverzeichnis";
            // 
            // checkBoxDiagSaveRawData
            // 
            this.checkBoxDiagSaveRawData.AutoSize = true;
            this.checkBoxDiagSaveRawData.Location = new Point( 81, 65 );
            this.checkBoxDiagSaveRawData.Name = "checkBoxDiagSaveRawData";
            this.checkBoxDiagSaveRawData.Size = new Size( 193, 17 );
            this.checkBoxDiagSaveRawData.TabIndex = 0;
            this.checkBoxDiagSaveRawData.Text = "UDP-Paket Daten speichern [binär]";
            this.checkBoxDiagSaveRawData.UseVisualStyleBackColor = true;
            this.checkBoxDiagSaveRawData.CheckedChanged += new System.EventHandler( this.CheckBoxDiagSaveRawData_CheckedChanged );
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size( 1306, 554 );
            this.Controls.Add( this.groupBoxDiagnostic );
            this.Controls.Add( this.buttonSelectUdpSource );
            this.Controls.Add( this.tabControlUdpVersandViews );
            this.Controls.Add( this.groupBoxImportExport );
            this.Controls.Add( this.groupBoxUdpServer );
            this.Icon = (Icon)resources.GetObject( "$this.Icon" );
            this.Name = "MainForm";
            this.Text = "callerio net UDP-Versand Empfänger";
            this.FormClosing += new FormClosingEventHandler( this.MainForm_FormClosing );
            this.groupBoxUdpServer.ResumeLayout( false );
            this.groupBoxUdpServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
            this.groupBoxImportExport.ResumeLayout( false );
            this.tabPageCallerioHome.ResumeLayout( false );
            this.tabPageCallerioNet.ResumeLayout( false );
            this.tabControlUdpVersandViews.ResumeLayout( false );
            this.groupBoxDiagnostic.ResumeLayout( false );
            this.groupBoxDiagnostic.PerformLayout();
            this.ResumeLayout( false );
        }

    }
}
