/*
 * Runs a desktop sample client for the SDK: the user connects, logs on, picks a command, fills in
 * input boxes and executes it, and replies are read back on a timer. The two flags connected and
 * loggedOn are the shared state, and _SetControlsState and _SetExecControlsState turn them into
 * enabled controls, so Execute works only once both are set and a command is chosen.
 * ButtonExecute_Click writes the request fields and the command into the SDK and calls Write. Each
 * timer tick calls Read and passes Respone and Cmd answers to handlers that print the command, the
 * error and chosen fields into the list view through FieldContentToString. _Destroy undoes logon
 * and then connect, and runs on Disconnect, on form close and when a read reports an error.
 */
using Callerio.CallerioNet.Sdk;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Windows.Forms;

namespace Callerio.CallerioNet.Sdk.Samples
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// One static logger is shared by every instance; it records a warning when the connection
        /// is lost and an error when an answer carries a non-success result.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(MainForm));
        /// <summary>
        /// Set only after Connect returns nonzero and cleared only by _Destroy; every control state
        /// is computed from this flag and loggedOn.
        /// </summary>
        private bool connected = false;
        /// <summary>
        /// True only between a Logon that returned nonzero and a later successful Logoff or
        /// _Destroy; the polling timer is started exactly when this becomes true.
        /// </summary>
        private bool loggedOn = false;
        /// <summary>
        /// Null whenever no polling runs; it is created by _StartupPolling and stopped and reset to
        /// null by _DestroyPolling.
        /// </summary>
        private Timer sdkPoller;

        /// <summary>
        /// InitializeComponent must run first because it creates every control used below, and
        /// _SetControlsState runs last so the form opens with both flags false and only Connect
        /// enabled.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            this.CenterToScreen();

            // Fills the command list by counting up from ReadUser to the last command before
            // GetChangeCount. This assumes every integer in that range is a valid Command. If
            // ReadUser is not the lowest value, or the enum gains or loses members, the list shows
            // raw numbers or leaves commands out.
            for (Command cmd = Command.ReadUser; cmd < Command.GetChangeCount; cmd++)
            {
                // Items are stored as boxed Command values, which lets ButtonExecute_Click cast
                // SelectedItem straight back to Command.
                comboBoxCommands.Items.Add(cmd);
            }

            // initially no command active
            comboBoxCommands.SelectedIndex = -1;

            // The two widths add up to 130 + 315 = 445 pixels, which fits inside the 451 pixel
            // wide list view. The first column holds a timestamp only on header lines.
            listViewAnswer.Columns.Add("Time", 130);
            listViewAnswer.Columns.Add("Response", 315);

            // With both flags false this disables Login, the credential boxes and every command
            // control.
            _SetControlsState();
        }

        /// <summary>
        /// Tears down in reverse order of setup: logoff and stop polling first, then disconnect.
        /// Both flags are cleared whatever Logoff or Disconnect return, so the form always ends up
        /// disconnected. A second call finds both flags false and only refreshes the controls.
        /// </summary>
        private void _Destroy()
        {
            if (this.loggedOn)
            {
                // The wrapper reports failure as 0; a failed logoff only shows a message and the
                // teardown goes on.
                if (CallerioNetSdkWrapper.Logoff() == 0)
                {
                    // FALSE message box no owner
                    MessageBox.Show("Logoff failed.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                // The timer is stopped here whether or not Logoff succeeded, so no tick reads
                // after this point.
                this._DestroyPolling();
            }
            this.loggedOn = false;

            if (this.connected)
            {
                // The return value of Disconnect is not checked; the flag is cleared below in any
                // case.
                CallerioNetSdkWrapper.Disconnect();
            }
            this.connected = false;
            // Brings the Connect button text back to "Connect" and disables login and command
            // controls to match the cleared flags.
            this._SetControlsState();
        }

        /// <summary>
        /// Called only after a logon that succeeded. Timer resolves to System.Windows.Forms.Timer
        /// here, so Tick runs on the UI thread and the handlers can touch controls directly. At 50
        /// ms it fires up to 20 times a second, and each tick handles at most one answer.
        /// </summary>
        private void _StartupPolling()
        {
            // configure the service poller
            this.sdkPoller = new Timer
            {
                Interval = 50
            };
            // The handler is attached before Start so that the very first tick is already handled.
            this.sdkPoller.Tick += SdkPoller_Tick;
            this.sdkPoller.Start();
        }

        /// <summary>
        /// The null check makes repeated calls harmless, which matters because the error path in
        /// SdkPoller_Tick stops polling and then calls _Destroy, which stops it again.
        /// </summary>
        private void _DestroyPolling()
        {
            if (null != this.sdkPoller)
            {
                this.sdkPoller.Stop();
                // Detaching the handler before dropping the timer means it no longer points back
                // at this form's method.
                this.sdkPoller.Tick -= SdkPoller_Tick;
                // Null marks polling as stopped for every later call.
                this.sdkPoller = null;
            }
        }

        /// <summary>
        /// Each tick reads one raw value from the wrapper, maps it to an Answer and branches on it;
        /// any other Answer value falls through all branches and is ignored.
        /// </summary>
        private void SdkPoller_Tick(object sender, EventArgs e)
        {
            // get the next available answer from sdk
            Answer answerType = CallerioNetSdk.ServerAnswerFromInt(CallerioNetSdkWrapper.Read());

            // NoData is the usual result while the server has nothing to send.
            if (Answer.NoData == answerType)
            {
                // skip further processing and wait for the next tick
                return;
            }
            else if (Answer.Error == answerType)
            {
                // The timer is stopped before the message box below, because a modal message box
                // keeps running the message loop and would keep delivering ticks. _Destroy then
                // logs off and disconnects, and its own _DestroyPolling call finds the timer
                // already null.
                this._DestroyPolling();
                this._Destroy();

                if (logger.IsWarnEnabled)
                {
                    // The IsWarnEnabled check skips the call entirely when the warning level is
                    // off.
                    logger.Warn("SdkPoller_Tick: Lost connection to the callerio net system. Doing clean communication shutdown.");
                }

                // The box is shown after teardown, so while it is open the form already shows the
                // disconnected state.
                MessageBox.Show("SdkPoller_Tick: Lost connection to the callerio net system. Doing clean communication shutdown.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (Answer.Respone == answerType)
            {
                // Respone, spelled as in the enum, marks a reply to a command this form wrote.
                this._HandleServerAnswer();
            }
            else if (Answer.Cmd == answerType)
            {
                // Cmd answers go to _HandleServerCmd, whose switch also covers the notify
                // commands.
                this._HandleServerCmd();
            }
        }

        /// <summary>
        /// Reads the command and error from the SDK's current message; if either cannot be read the
        /// message is dropped with no output. Otherwise it prints one timestamped header line and,
        /// on success, the fields chosen for that command. Commands missing from the switch print
        /// only the header.
        /// </summary>
        private void _HandleServerAnswer()
        {
            Command curCmd;
            if (!CallerioNetSdk.SdkGetCommand(out curCmd))
            {
                return;
            }

            Error error;
            if (!CallerioNetSdk.SdkGetError(out error))
            {
                return;
            }

            // add new result line
            _AddResultLine(string.Format("Command: {0} -> Response: {1}", curCmd, error), true);

            List<string> values;
            FieldContentToString(Field.Answer, out values);

            // Field lines are printed only on Success; any other error gives just the header line
            // plus a log entry.
            if (Error.Success == error)
            {
                switch (curCmd)
                {
                    case Command.ReadUser:
                    // ReadUser and AddUser print the same fields, with ObjectID first.
                    case Command.AddUser:
                        {
                            // Name, Firstname, Lastname, Description
                            this._AddFieldLine(Field.ObjectID);
                            this._AddFieldLine(Field.Name);
                            this._AddFieldLine(Field.Firstname);
                            this._AddFieldLine(Field.Lastname);
                            this._AddFieldLine(Field.Description);
                        }
                        break;
                    // Usergroups is an array field, so each group is printed on its own indented
                    // line under one header.
                    case Command.ReadGroups:
                        {
                            this._AddFieldLine(Field.Usergroups);
                        }
                        break;
                    // UsersInGroup arrives as an array of ids, which FieldContentToString joins
                    // into one space separated line.
                    case Command.ReadGroup:
                        {
                            this._AddFieldLine(Field.ObjectID);
                            this._AddFieldLine(Field.Usergroup);
                            this._AddFieldLine(Field.Usergroup2);
                            this._AddFieldLine(Field.Description);
                            this._AddFieldLine(Field.UsersInGroup);
                        }
                        break;
                    // Each timezone entry is printed on its own indented line.
                    case Command.ReadTimezones:
                        {
                            this._AddFieldLine(Field.Timezones);
                        }
                        break;
                }
            }
            else
            {
                if (logger.IsErrorEnabled)
                {
                    // The IsErrorEnabled check avoids formatting the message when the error level
                    // is off.
                    logger.ErrorFormat("_HandleServerAnswer: Command:{0} Result:{1}", curCmd, error);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as _HandleServerAnswer for messages marked Cmd: read command and
        /// error, print a header, and print fields only on Success. The switch adds NotifyUser and
        /// the notify on and off commands.
        /// </summary>
        private void _HandleServerCmd()
        {
            Command curCmd;
            if (!CallerioNetSdk.SdkGetCommand(out curCmd))
            {
                return;
            }

            Error error;
            if (!CallerioNetSdk.SdkGetError(out error))
            {
                return;
            }

            // add new result line
            _AddResultLine(string.Format("Command: {0} -> Response: {1}", curCmd, error), true);

            List<string> values;
            FieldContentToString(Field.Answer, out values);
            if (Error.Success == error)
            {
                switch (curCmd)
                {
                    case Command.ReadUser:
                    case Command.AddUser:
                        {
                            this._AddFieldLine(Field.ObjectID);
                            this._AddFieldLine(Field.Name);
                            this._AddFieldLine(Field.Firstname);
                            this._AddFieldLine(Field.Lastname);
                            this._AddFieldLine(Field.Description);
                        }
                        break;
                    case Command.ReadGroups:
                        {
                            this._AddFieldLine(Field.Usergroups);
                        }
                        break;
                    case Command.ReadGroup:
                        {
                            this._AddFieldLine(Field.ObjectID);
                            this._AddFieldLine(Field.Usergroup);
                            this._AddFieldLine(Field.Usergroup2);
                            this._AddFieldLine(Field.Description);
                            this._AddFieldLine(Field.UsersInGroup);
                        }
                        break;
                    case Command.ReadTimezones:
                        {
                            this._AddFieldLine(Field.Timezones);
                        }
                        break;
                    case Command.NotifyUser:
                        {
                            // NotifyUser shows its member ids on a single line built by
                            // FieldContentToString.
                            this._AddFieldLine(Field.UsersInGroup);
                        }
                        break;
                    case Command.EnableRcvNotify:
                    case Command.DisableRcvNotify:
                    case Command.NotifyTerminal:
                    // These cases are listed only to show that they print the header alone;
                    // leaving them out of the switch would give the same output.
                    case Command.NotifySave:
                        {
                            // no response fields
                        }
                        break;
                }
            }
            else
            {
                if (logger.IsErrorEnabled)
                {
                    logger.ErrorFormat("_HandleServerAnswer: Command:{0} Result:{1}", curCmd, error);
                }
            }
        }

        /// <summary>
        /// Recomputes the enabled state and button texts from the flags and credential boxes. It
        /// runs after every state change and on every edit of the username or password. Connect is
        /// always enabled because the same button also disconnects.
        /// </summary>
        private void _SetControlsState()
        {
            this.buttonConnect.Enabled = true;
            // Login needs a connection; below it is narrowed further to both credential boxes
            // being non-empty.
            this.buttonLogin.Enabled = this.connected;
            this.textBoxUsername.Enabled = this.textBoxPwd.Enabled = this.connected;
            if (this.connected)
            {
                this.buttonConnect.Text = "Disconnect";
                // Example: connected, username "a", password empty gives true || false...
                // IsNullOrEmpty("") is true, so the negation is false and Login stays disabled.
                // The check also applies while logged on, so clearing either box disables the
                // Logoff button too.
                this.buttonLogin.Enabled = !(string.IsNullOrEmpty(this.textBoxUsername.Text) || string.IsNullOrEmpty(this.textBoxPwd.Text));
            }
            else
            {
                this.buttonConnect.Text = "Connect";
            }

            if (this.loggedOn)
            {
                // ButtonLogin_Click reads loggedOn to decide whether this button logs on or off,
                // so the text has to follow that flag.
                this.buttonLogin.Text = "Logoff";
            }
            else
            {
                this.buttonLogin.Text = "Login";
            }

            // Called last so the command controls always match the flags set just above.
            this._SetExecControlsState();
        }

        /// <summary>
        /// Enables the command inputs only when the form is both connected and logged on; Execute
        /// also needs a chosen command.
        /// </summary>
        private void _SetExecControlsState()
        {
            // Example: connected but not logged on gives false, so every command control is
            // disabled.
            bool isActiveState = this.connected && this.loggedOn;
            this.comboBoxCommands.Enabled = isActiveState;
            this.buttonExecute.Enabled = isActiveState;
            this.textBoxDisplayname.Enabled = isActiveState;
            this.textBoxFirstname.Enabled = isActiveState;
            this.textBoxLastname.Enabled = isActiveState;
            this.textBoxDesc.Enabled = isActiveState;
            this.textBoxOid.Enabled = isActiveState;
            this.textBoxPath.Enabled = isActiveState;
            this.textBoxNewName.Enabled = isActiveState;
            this.textBoxPid.Enabled = isActiveState;
            this.textBoxCompany.Enabled = isActiveState;

            if (isActiveState)
            {
                // -1 means no command is chosen, which the constructor sets at start; keeping
                // Execute disabled then stops ButtonExecute_Click from casting a null
                // SelectedItem.
                this.buttonExecute.Enabled = (-1 == this.comboBoxCommands.SelectedIndex) ? false : true;
            }
            else
            {
                this.buttonExecute.Enabled = false;
            }
        }

        /// <summary>
        /// Works as a toggle: when connected it tears everything down; otherwise it first checks
        /// that the named Windows service is running and only then calls Connect.
        /// </summary>
        private void ButtonConnect_Click(object sender, EventArgs e)
        {
            if (this.connected)
            {
                // log off, stop polling and disconnect from the service
                this._Destroy();
            }
            else
            {
                // check if service is running
                var service = new ServiceController("ekeynetmasterserver");
                // Reading Status throws InvalidOperationException when the service cannot be found
                // or queried, and that case is caught below. The finally block disposes the
                // controller on every path, including both early returns.
                try
                {
                    if (ServiceControllerStatus.Running != service.Status)
                    {
                        // FALSE message box no owner
                        MessageBox.Show("Unable to connect. The service callerio net master server is not running on this computer.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                }
                catch (InvalidOperationException op)
                {
                    // FALSE message box no owner
                    MessageBox.Show(string.Format("Unable to connect. -> [{0}]", op.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                finally
                {
                    service.Dispose();
                }

                // connect to the service
                if (0 != CallerioNetSdkWrapper.Connect())
                {
                    // The flag is set only here, only when Connect returns nonzero.
                    this.connected = true;
                }
                else
                {
                    // FALSE message box no owner
                    MessageBox.Show("Establishing connection to the callerio net system with the callerio net sdk failed.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }

            // Runs on every path except the two early returns in the service check, where the
            // flags are unchanged anyway.
            this._SetControlsState();
        }

        /// <summary>
        /// Closing the form logs off and disconnects any session still open.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this._Destroy();
        }

        /// <summary>
        /// Works as a toggle between logon and logoff. Without a connection it does nothing; the
        /// button is disabled then in any case.
        /// </summary>
        private void ButtonLogin_Click(object sender, EventArgs e)
        {
            if (!this.connected)
            {
                return;
            }

            if (this.loggedOn)
            {
                // If Logoff returns 0, loggedOn stays true, polling keeps running and no message
                // is shown.
                if (0 != CallerioNetSdkWrapper.Logoff())
                {
                    this.loggedOn = false;
                    this._DestroyPolling();
                }
            }
            else
            {
                // The credentials are passed exactly as typed. On success polling starts so the
                // replies to later commands are read.
                if (0 != CallerioNetSdkWrapper.Logon(textBoxUsername.Text, textBoxPwd.Text))
                {
                    this.loggedOn = true;
                    // Polling starts only after loggedOn is set.
                    this._StartupPolling();
                }
                else
                {
                    // FALSE message box no owner
                    MessageBox.Show("Login to callerio net failed (check credentials).", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }

            this._SetControlsState();
        }

        private void TextBoxUsername_TextChanged(object sender, EventArgs e)
        {
            // Re-evaluates Login so it follows whether both credential boxes are filled.
            this._SetControlsState();
        }

        private void TextBoxPwd_TextChanged(object sender, EventArgs e)
        {
            // Same as for the username: both boxes decide whether Login is enabled.
            this._SetControlsState();
        }

        private void ComboBoxCommands_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only Execute depends on the selection, so the logon controls are not recomputed.
            this._SetExecControlsState();
        }

        /// <summary>
        /// Requires a chosen command, which _SetExecControlsState ensures. It sets the input fields
        /// needed by that command through the SdkSet calls, then sets the command field and calls
        /// Write. The reply arrives later through SdkPoller_Tick. A failed check returns before the
        /// command is set and before Write, so nothing is sent.
        /// </summary>
        private void ButtonExecute_Click(object sender, EventArgs e)
        {
            Command sdkCmd = (Command)this.comboBoxCommands.SelectedItem;

            // inputs
            string displayname = this.textBoxDisplayname.Text;
            string firstname = this.textBoxFirstname.Text;
            string lastname = this.textBoxLastname.Text;
            string userdesc = this.textBoxDesc.Text;
            string oid = this.textBoxOid.Text;
            string ugPath = this.textBoxPath.Text;
            string newName = this.textBoxNewName.Text;
            string pid = this.textBoxPid.Text;
            string company = this.textBoxCompany.Text; 

            // dispatch to command type pre execution
            switch (sdkCmd)
            {
                // _SetUserLookupFields already shows a specific message before it returns false,
                // so the user sees that one first and then this general one.
                case Command.ReadUser:
                    {
                        // requires oid or displayName or firstname+lastname or personal id
                        if (!(this._SetUserLookupFields(oid, displayname, firstname, lastname, pid)))
                        {
                            // FALSE message box no owner
                            MessageBox.Show("Invalid search criterias.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                    break;
                // AddUser has no required input: only non-empty boxes are sent, and with every box
                // empty only the command itself goes out.
                case Command.AddUser:
                    {
                        // optional fields
                        {
                            if (!string.IsNullOrEmpty(firstname))
                            {
                                CallerioNetSdk.SdkSetString(Field.Firstname, firstname);
                            }

                            if (!string.IsNullOrEmpty(lastname))
                            {
                                CallerioNetSdk.SdkSetString(Field.Lastname, lastname);
                            }

                            if (!string.IsNullOrEmpty(displayname))
                            {
                                CallerioNetSdk.SdkSetString(Field.Name, displayname);
                            }

                            if (!string.IsNullOrEmpty(userdesc))
                            {
                                CallerioNetSdk.SdkSetString(Field.Description, userdesc);
                            }
                        }
                    }
                    break;
                // The lookup fields pick the user; the description is the only value sent to
                // change.
                case Command.ModifyUser:
                    {
                        // requires oid or displayName or firstname+lastname  or personal id
                        if (!(this._SetUserLookupFields(oid, displayname, firstname, lastname, pid)))
                        {
                            // FALSE message box no owner
                            MessageBox.Show("Invalid search criterias.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        // optional fields - description only atm
                        {
                            if (!string.IsNullOrEmpty(userdesc))
                            {
                                CallerioNetSdk.SdkSetString(Field.Description, userdesc);
                            }
                        }
                    }
                    break;
                case Command.DeleteUser:
                    {
                        // requires oid or displayName or firstname+lastname  or personal id
                        if (!(this._SetUserLookupFields(oid, displayname, firstname, lastname, pid)))
                        {
                            // FALSE message box no owner
                            MessageBox.Show("Invalid search criterias.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                    break;
                // Both commands need a user picked by the lookup fields and a group path sent in
                // Usergroup; the user fields are set before the path is checked.
                case Command.AddUserToGroup:
                case Command.RemoveUserFromGroup:
                    {
                        // requires object id or displayName or firstname+lastname  or personal id
                        if (!(this._SetUserLookupFields(oid, displayname, firstname, lastname, pid)))
                        {
                            // FALSE message box no owner
                            MessageBox.Show("Invalid search criterias.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        // requires usergroup path
                        {
                            if (string.IsNullOrEmpty(ugPath))
                            {
                                // FALSE message box no owner
                                MessageBox.Show("Invalid path argument (null or empty).", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }
                            CallerioNetSdk.SdkSetString(Field.Usergroup, ugPath);
                        }
                    }
                    break;
                case Command.AddUserToCommonGroup:
                    {
                        // requires object id or displayName or firstname+lastname or personal id
                        if (!(this._SetUserLookupFields(oid, displayname, firstname, lastname, pid)))
                        {
                            // FALSE message box no owner
                            MessageBox.Show("Invalid search criterias.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                    break;
                case Command.RemoveUserFromCommonGroup:
                    {
                        // requires object id or displayName or firstname+lastname  or personal id
                        if (!(this._SetUserLookupFields(oid, displayname, firstname, lastname, pid)))
                        {
                            // FALSE message box no owner
                            MessageBox.Show("Invalid search criterias.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                    break;
                // The path is optional; with an empty box only the command is sent.
                case Command.ReadGroups:
                    {
                        // optional path field
                        //      no path -> all Y1 groups
                        //      path -> all Y2 groups +
                        if (!string.IsNullOrEmpty(ugPath))
                        {
                            CallerioNetSdk.SdkSetString(Field.Usergroup, ugPath);
                        }
                    }
                    break;
                // These three commands need only the group path, sent in Usergroup.
                case Command.ReadGroup:
                case Command.AddGroup:
                case Command.DeleteGroup:
                    {
                        // requires usergroup path
                        if (string.IsNullOrEmpty(ugPath))
                        {
                            // FALSE message box no owner
                            MessageBox.Show("Invalid path criteria.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        CallerioNetSdk.SdkSetString(Field.Usergroup, ugPath);
                    }
                    break;
                // The current path goes in Usergroup and the new name in Usergroup2; both must be
                // non-empty or nothing is sent.
                case Command.RenameGroup:
                    {
                        // requires usergroup path and new name
                        if (string.IsNullOrEmpty(ugPath) || string.IsNullOrEmpty(newName))
                        {
                            // FALSE message box no owner
                            MessageBox.Show("Invalid parameter for renaming a user group.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        CallerioNetSdk.SdkSetString(Field.Usergroup, ugPath);
                        CallerioNetSdk.SdkSetString(Field.Usergroup2, newName);
                    }
                    break;
                // The commands from here to the end of the switch send no input from the form,
                // only the command field below.
                case Command.AddTimezone:
                    break;
                case Command.ReadTimezone:
                    break;
                case Command.ReadTimezones: 
                {
                    // no parameters available
                } break;
                case Command.EnableRcvNotify:
                    {
                        // no extra fields
                    }
                    break;
                case Command.DisableRcvNotify:
                    {
                        // no extra fields
                    }
                    break;
                case Command.NotifyUser:
                    break;
                case Command.NotifyTerminal:
                    break;
                case Command.NotifySave:
                    break;
                case Command.SendData:
                    break;
                case Command.GetChangeCount: 
                {
                    // no extra fields
                } break;
            }

            // The command field is set after the data fields, and Write then sends the whole
            // request.
            Field curCmd = Field.Cmd;
            if (!CallerioNetSdk.SdkSetCommand(curCmd, sdkCmd))
            {
                // FALSE message box no owner
                MessageBox.Show(string.Format("Error setting field -> [{0}: Value:{1}]", curCmd, sdkCmd), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Write returns 0 on failure; the command is not retried.
            if (0 == CallerioNetSdkWrapper.Write())
            {
                // FALSE message box no owner
                MessageBox.Show(string.Format("Error Writing data -> [{0}: Value:{1}]", curCmd, sdkCmd), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
        }

        /// <summary>
        /// This and the eight handlers below are wired up by the designer but do nothing; only the
        /// username and password edits change control state.
        /// </summary>
        private void TextBoxDisplayname_TextChanged(object sender, EventArgs e)
        {
        }

        private void TextBoxFirstname_TextChanged(object sender, EventArgs e)
        {
        }

        private void TextBoxLastname_TextChanged(object sender, EventArgs e)
        {
        }

        private void TextBoxDesc_TextChanged(object sender, EventArgs e)
        {
        }

        private void TextBoxOid_TextChanged(object sender, EventArgs e)
        {
        }

        private void TextBoxPath_TextChanged(object sender, EventArgs e)
        {
        }

        private void TextBoxNewName_TextChanged(object sender, EventArgs e)
        {
        }

        private void TextBoxPid_TextChanged(object sender, EventArgs e)
        {
        }

        private void TextBoxCompany_TextChanged(object sender, EventArgs e)
        {
        }

        /**
         *  Add result line to list view
         */
        private void _AddResultLine(string result, bool addTimeStamp)
        {
            // The timestamp uses DateTime.ToString with the current culture. Lines without a
            // timestamp leave the first column empty, so field lines sit under their timestamped
            // header.
            DateTime time = DateTime.Now;

            ListViewItem item = new ListViewItem(addTimeStamp ? time.ToString() : string.Empty);
            item.SubItems.Add(result);
            listViewAnswer.Items.Add(item);
            // Scrolls to the newest line; Count - 1 is always valid here because an item was just
            // added.
            listViewAnswer.EnsureVisible(listViewAnswer.Items.Count - 1);
        }

        /// <summary>
        /// Prints one field's values. A single value gives "Name: 'x'". Values ["a","b"] give a
        /// "Usergroups:" line followed by indented lines 'a' and 'b'. Empty strings are skipped and
        /// not counted in n. single counts all entries, empty ones included, so ["", "a"] prints
        /// the header plus an indented 'a', and [""] prints nothing.
        /// </summary>
        private void _AddFieldLine(Field f)
        {
            string fieldStr = f.ToString();

            List<string> values;
            FieldContentToString(f, out values);
            int n = 0;
            bool single = (1 == values.Count) ? true : false;
            foreach (string res in values)
            {
                if (!string.IsNullOrEmpty(res))
                {
                    if (0 == n)
                    {
                        if (single)
                        {
                            this._AddResultLine(string.Format("{0}: '{1}'", fieldStr, res), false);
                        }
                        else // multiple
                        {
                            this._AddResultLine(string.Format("{0}:", fieldStr), false);
                            this._AddResultLine(string.Format("        '{0}'", res), false);
                        }
                    }
                    else
                    {
                        this._AddResultLine(string.Format("        '{0}'", res), false);
                    }

                    n++;
                }
            }
        }

        /// <summary>
        /// Needs at least one criterion: an object id, a name, both first and last name, or a
        /// personal id. Every non-empty criterion is sent, not only the first. On the first failure
        /// it shows a message and returns false, and fields set before that stay set in the SDK.
        /// </summary>
        private bool _SetUserLookupFields(string oid, string name, string fn, string ln, string pid)
        {
            // Example: only the first name filled in counts as no criterion, because the pair
            // check needs both names.
            if (string.IsNullOrEmpty(oid) && string.IsNullOrEmpty(name) && (string.IsNullOrEmpty(fn) || string.IsNullOrEmpty(ln)) && string.IsNullOrEmpty(pid))
            {
                // FALSE message box no owner
                MessageBox.Show("None of the possible user search criterias are valid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            if (!string.IsNullOrEmpty(oid))
            {
                int v = 0;
                // TryParse rejects text such as "12a" and values outside the Int32 range, such as
                // "2147483648".
                if (!int.TryParse(oid, out v))
                {
                    // FALSE message box no owner
                    MessageBox.Show(string.Format("The search criteria Object-ID:'{0}' is not a valid number.", oid), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                if (!CallerioNetSdk.SdkSetInt32(Field.ObjectID, v))
                {
                    // FALSE message box no owner
                    MessageBox.Show(string.Format("Unable to set the Object-ID:'{0}'.", oid), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(name))
            {
                if (!CallerioNetSdk.SdkSetString(Field.Name, name))
                {
                    // FALSE message box no owner
                    MessageBox.Show(string.Format("Unable to set the Name:'{0}'.", name), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }

            // First and last name count only as a pair. If only one of them is filled in, it is
            // skipped without any message; the empty check above then needs another criterion.
            if (!string.IsNullOrEmpty(fn) && !string.IsNullOrEmpty(ln))
            {
                if (!CallerioNetSdk.SdkSetString(Field.Firstname, fn))
                {
                    // FALSE message box no owner
                    MessageBox.Show(string.Format("Unable to set the Firstname:'{0}'.", fn), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }

                if (!CallerioNetSdk.SdkSetString(Field.Lastname, ln))
                {
                    // FALSE message box no owner
                    MessageBox.Show(string.Format("Unable to set the Lastname:'{0}'.", ln), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }

            // The personal id is sent as text, with no number check.
            if (!string.IsNullOrEmpty(pid))
            {
                if (!CallerioNetSdk.SdkSetString(Field.PersonalID, pid))
                {
                    // FALSE message box no owner
                    MessageBox.Show(string.Format("Unable to set the Personal-ID:'{0}'.", pid), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads one field of the SDK's current message as strings. The list is never null. Scalar
        /// fields give one entry, or none when the read fails; array fields give one entry per
        /// element or one "Error reading" line on failure. Fields not listed in the switch leave
        /// the list empty.
        /// </summary>
        public static void FieldContentToString(Field f, out List<string> values)
        {
            values = new List<string>();

            switch (f)
            {
                case Field.Cmd:
                    {
                        {
                            Command cmd;
                            // A failed read breaks out of the switch and leaves the list empty.
                            if (!(CallerioNetSdk.SdkGetCommand(out cmd)))
                                break;
                            values.Add(cmd.ToString());
                        }
                        break;
                    }
                case Field.Answer:
                    {
                        Error error;
                        if (!(CallerioNetSdk.SdkGetError(out error)))
                            break;
                        values.Add(error.ToString());
                        break;
                    }
                case Field.Usergroups:
                case Field.Timezones:
                    {
                        {
                            List<string> entries;
                            // Each array entry becomes its own value, so _AddFieldLine prints a
                            // header line and one indented line per entry.
                            if (CallerioNetSdk.SdkGetStringArrayValue(f, out entries))
                            {
                                values.AddRange(entries);
                            }
                            else
                            {
                                values.Add(string.Format("Error reading {0}", f.ToString()));
                            }
                            break;
                        }
                    }
                case Field.LogonName:
                case Field.LogonPwd:
                case Field.Company:
                case Field.Name:
                case Field.Firstname:
                case Field.Lastname:
                case Field.Description:
                case Field.PersonalID:
                case Field.Email:
                case Field.Phone:
                case Field.Phone2:
                case Field.Address:
                case Field.Title:
                case Field.Position:
                case Field.Department:
                case Field.Supervisor:
                case Field.Assistant:
                case Field.Userdef1:
                case Field.Userdef2:
                case Field.Userdef3:
                case Field.Userdef4:
                case Field.Userdef5:
                case Field.Userdef6:
                case Field.Userdef7:
                case Field.Userdef8:
                case Field.Userdef9:
                case Field.Userdef10:
                case Field.Usergroup:
                case Field.Usergroup2:
                case Field.Timezone:
                    {
                        string text;
                        // A failed read leaves the list empty, so _AddFieldLine prints no line for
                        // this field.
                        if (!(CallerioNetSdk.SdkGetStringValue(f, out text)))
                            break;
                        values.Add(text);
                        break;
                    }
                case Field.UsersInGroup:
                    {
                        uint[] memberIds;
                        // Every member id is joined into one space separated string. Example: ids
                        // [3, 7, 12] give "3 7 12". An empty array gives the fixed text below
                        // instead.
                        if (CallerioNetSdk.SdkGetUIntArrayValue(f, out memberIds))
                        {
                            // count number of members
                            string contentSingle = string.Empty;
                            // Count() is LINQ over the array and gives the same number as Length.
                            if (memberIds.Count() == 0)
                            {
                                contentSingle = "Keine Mitglieder";
                            }
                            else
                            {
                                foreach (uint v in memberIds)
                                {
                                    // space separated list
                                    if (string.IsNullOrEmpty(contentSingle))
                                    {
                                        contentSingle += string.Format("{0}", v);
                                    }
                                    else
                                    {
                                        contentSingle += string.Format(" {0}", v);
                                    }
                                }
                            }
                            values.Add(contentSingle);
                        }
                        else
                        {
                            values.Add(string.Format("Error reading {0}", f.ToString()));
                        }
                        break;
                    }
                // Any field not listed above leaves the list empty, and _AddFieldLine then prints
                // nothing for it.
                default:
                    break;
            }
        }
    }
}
