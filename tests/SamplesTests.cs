/*
 * Drives the sample's main form the way a user would, through the Ui reflection helpers, and
 * checks both the controls' state and the answer lines the form lists. Each test reaches the state
 * it needs through Connect, Login or LoggedOn, because the command combo box stays disabled until
 * a logon succeeds. Run and Refused both note the answer list's item count before executing, so
 * the lines they return belong to that one command only. Run waits for the command's response
 * line, while Refused asserts that nothing was listed and returns the message box texts that a
 * Dialogs instance captured. The last two tests call the SDK's static methods directly, without
 * the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Callerio.CallerioNet.Sdk;
using Xunit;
using SamplesForm = Callerio.CallerioNet.Sdk.Samples.MainForm;

namespace Callerio.Tests
{
    /// <summary>
    /// The SDK sample's window against the master server stand-in, driven as a user
    /// drives it. The stand-in's store lives as long as the test run, so each test uses names of
    /// its own.
    /// </summary>
    public class SamplesTests : IDisposable
    {
        /// <summary>
        /// Suffixes of the form's text box names. Execute prefixes each one with "textBox" and
        /// writes every box on each call, so values from an earlier command never carry into the
        /// next.
        /// </summary>
        private static readonly string[] Boxes = { "Displayname", "Firstname", "Lastname", "Desc", "Oid", "Path", "NewName", "Pid", "Company" };
        private readonly SamplesForm form;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own form.
        /// </summary>
        public SamplesTests()
        {
            this.form = new SamplesForm();
            this.form.Show();
            // Lets the messages queued by Show be processed before any test reads a control.
            Ui.Pump(50);
        }

        /// <summary>
        /// xUnit calls this after each test, closing that test's form.
        /// </summary>
        public void Dispose()
        {
            this.form.Close();
        }

        /// <summary>
        /// Read anew on every access, from the form's private field via reflection.
        /// </summary>
        private ListView Answers
        {
            get
            {
                return Ui.Get<ListView>(this.form, "listViewAnswer");
            }
        }

        /// <summary>
        /// The same handler toggles: on a connected form it disconnects, as ConnectAndDisconnect
        /// shows.
        /// </summary>
        private void Connect()
        {
            Ui.Click(this.form, "ButtonConnect_Click");
        }

        /// <summary>
        /// The login button's handler toggles too: pressed while logged on, it logs off instead.
        /// </summary>
        private void Login(string user = "admin", string pwd = "admin")
        {
            Ui.Get<TextBox>(this.form, "textBoxUsername").Text = user;
            Ui.Get<TextBox>(this.form, "textBoxPwd").Text = pwd;
            Ui.Click(this.form, "ButtonLogin_Click");
        }

        /// <summary>
        /// Every command test starts here. The assertion stops the test at once if connecting or
        /// logging in did not take.
        /// </summary>
        private void LoggedOn()
        {
            Connect();
            Login();
            Assert.True(Ui.Get<bool>(this.form, "loggedOn"));
        }

        /// <summary>
        /// Fills the command's text boxes ("Path=Firma", the others empty), picks the command and
        /// presses Execute.
        /// </summary>
        private void Execute(Command cmd, params string[] boxes)
        {
            foreach (string box in Boxes)
            {
                // A box given twice keeps its first value, and a given name that is not in Boxes
                // is ignored. Example: for "Path=B6/Lager", box Path matches and Substring(4 + 1)
                // yields "B6/Lager".
                string given = boxes.FirstOrDefault(b => b.StartsWith(box + "="));
                Ui.Get<TextBox>(this.form, "textBox" + box).Text = null == given ? string.Empty : given.Substring(box.Length + 1);
            }
            // Works because the combo box items are Command values, as
            // StartListsTheCommandsReadUserToSendData asserts.
            Ui.Get<ComboBox>(this.form, "comboBoxCommands").SelectedItem = cmd;
            // Fails the test rather than invoking the handler of a button a user could not press.
            Assert.True(Ui.Get<Button>(this.form, "buttonExecute").Enabled);
            Ui.Click(this.form, "ButtonExecute_Click");
        }

        /// <summary>
        /// Executes the command and returns the lines listed for it once the poller has read its
        /// answer, including what the server sends right after it.
        /// </summary>
        private List<string> Run(Command cmd, params string[] boxes)
        {
            // Items already listed are skipped, so lines from earlier commands never reach the
            // result.
            int before = Answers.Items.Count;
            Execute(cmd, boxes);
            // Waits up to Until's default of 5000 ms for this command's response line, e.g. one
            // starting "Command: AddUser -> ".
            Ui.Until(() => Lines(before).Any(l => l.StartsWith("Command: " + cmd + " -> ")));
            // Further lines, such as the user fields after a ReadUser or a notification after an
            // AddUser, can arrive after the response line. This pause gives the poller a few ticks
            // to list them.
            Ui.Pump(150);
            return Lines(before);
        }

        private List<string> Lines(int from)
        {
            // Column 1 holds the answer text; column 0 is not read.
            return Answers.Items.Cast<ListViewItem>().Skip(from).Select(i => i.SubItems[1].Text).ToList();
        }

        /// <summary>
        /// The message boxes that executing the command shows; nothing may be sent to the server.
        /// </summary>
        private List<string> Refused(Command cmd, params string[] boxes)
        {
            int before = Answers.Items.Count;
            // Created before Execute so that a message box opened synchronously by the handler
            // gets closed by the Dialogs timer inside the modal loop; otherwise the click would
            // block.
            using (Dialogs dialogs = new Dialogs())
            {
                Execute(cmd, boxes);
                // Gives a command that was sent despite a refusal time to list lines, so the Empty
                // check below can catch it.
                Ui.Pump(200);
                Assert.Empty(Lines(before));
                // Read inside the using block, before Dispose stops the timer.
                return dialogs.Messages;
            }
        }

        [Fact]
        public void StartListsTheCommandsReadUserToSendData()
        {
            ComboBox commands = Ui.Get<ComboBox>(this.form, "comboBoxCommands");

            // Example: the 22 consecutive enum values starting at ReadUser, in order, so adding or
            // moving a value in Command changes what this expects.
            Assert.Equal(Enumerable.Range((int)Command.ReadUser, 22).Select(i => (Command)i), commands.Items.Cast<Command>());
            Assert.Equal(Command.SendData, commands.Items.Cast<Command>().Last());
            // Before connecting, no command can be picked and only Connect is usable.
            Assert.False(commands.Enabled);
            Assert.True(Ui.Get<Button>(this.form, "buttonConnect").Enabled);
            Assert.False(Ui.Get<Button>(this.form, "buttonLogin").Enabled);
        }

        [Fact]
        public void ConnectAndDisconnect()
        {
            Button connect = Ui.Get<Button>(this.form, "buttonConnect");

            Connect();
            Assert.True(Ui.Get<bool>(this.form, "connected"));
            Assert.Equal("Disconnect", connect.Text);
            Assert.True(Ui.Get<TextBox>(this.form, "textBoxUsername").Enabled);

            // A second press of the same handler disconnects and disables the login fields again.
            Connect();
            Assert.False(Ui.Get<bool>(this.form, "connected"));
            Assert.Equal("Connect", connect.Text);
            Assert.False(Ui.Get<TextBox>(this.form, "textBoxUsername").Enabled);
        }

        [Fact]
        public void LoginNeedsTheRightCredentialsAndLogoffEndsTheSession()
        {
            Connect();
            using (Dialogs dialogs = new Dialogs())
            {
                // A wrong password shows exactly one message box and leaves the form logged off.
                Login("admin", "wrong");
                Assert.Equal(new[] { "Login to callerio net failed (check credentials)." }, dialogs.Messages);
            }
            Assert.False(Ui.Get<bool>(this.form, "loggedOn"));

            Login();
            Assert.True(Ui.Get<bool>(this.form, "loggedOn"));
            Assert.Equal("Logoff", Ui.Get<Button>(this.form, "buttonLogin").Text);
            Assert.True(Ui.Get<ComboBox>(this.form, "comboBoxCommands").Enabled);

            Ui.Click(this.form, "ButtonLogin_Click");
            Assert.False(Ui.Get<bool>(this.form, "loggedOn"));
            // Logging off sets the poller field to null rather than only stopping the timer.
            Assert.Null(Ui.Get<Timer>(this.form, "sdkPoller"));
            Assert.Equal("Login", Ui.Get<Button>(this.form, "buttonLogin").Text);
        }

        [Fact]
        public void AddReadModifyAndDeleteAUser()
        {
            LoggedOn();

            // The add's answer repeats the stored user fields after the response line.
            Assert.Equal(new[] { "Command: AddUser -> Response: Success", "Name: 'B4 Max'", "Firstname: 'Max'", "Lastname: 'Bfour'", "Description: 'Lager'" },
                Run(Command.AddUser, "Displayname=B4 Max", "Firstname=Max", "Lastname=Bfour", "Desc=Lager"));
            // The user is found by first and last name alone.
            Assert.Equal(new[] { "Command: ReadUser -> Response: Success", "Name: 'B4 Max'", "Firstname: 'Max'", "Lastname: 'Bfour'", "Description: 'Lager'" },
                Run(Command.ReadUser, "Firstname=Max", "Lastname=Bfour"));
            Assert.Equal(new[] { "Command: ModifyUser -> Response: Success" }, Run(Command.ModifyUser, "Displayname=B4 Max", "Desc=Büro"));
            Assert.Contains("Description: 'Büro'", Run(Command.ReadUser, "Displayname=B4 Max"));
            Assert.Equal(new[] { "Command: DeleteUser -> Response: Success" }, Run(Command.DeleteUser, "Displayname=B4 Max"));
            Assert.Equal(new[] { "Command: ReadUser -> Response: Missing" }, Run(Command.ReadUser, "Displayname=B4 Max"));
            // With no display name, the add is still sent and the server answers Missing rather
            // than the form refusing it.
            Assert.Equal(new[] { "Command: AddUser -> Response: Missing" }, Run(Command.AddUser, "Desc=nameless"));
        }

        [Fact]
        public void UserLookupNeedsACriterionAndANumericObjectId()
        {
            LoggedOn();

            // Each refusal shows two boxes: the specific reason first, then the general one.
            Assert.Equal(new[] { "None of the possible user search criterias are valid.", "Invalid search criterias." }, Refused(Command.ReadUser));
            Assert.Equal(new[] { "The search criteria Object-ID:'12a' is not a valid number.", "Invalid search criterias." }, Refused(Command.DeleteUser, "Oid=12a"));
            // A numeric id that matches no user passes the form's check and is answered Missing.
            Assert.Equal(new[] { "Command: ReadUser -> Response: Missing" }, Run(Command.ReadUser, "Oid=999999"));
        }

        [Fact]
        public void UsersJoinAndLeaveGroupsAndTheCommonGroup()
        {
            LoggedOn();
            Run(Command.AddUser, "Displayname=B5 Anna");
            Run(Command.AddUser, "Displayname=B5 Ben");
            Run(Command.AddGroup, "Path=B5");

            Assert.Equal(new[] { "Command: AddUserToGroup -> Response: Success" }, Run(Command.AddUserToGroup, "Displayname=B5 Anna", "Path=B5"));
            Run(Command.AddUserToGroup, "Displayname=B5 Ben", "Path=B5");
            // Two member ids separated by a space; their values depend on the store, so only the
            // pattern is checked.
            Assert.Matches(@"^UsersInGroup: '\d+ \d+'$", Run(Command.ReadGroup, "Path=B5").Last());
            Assert.Equal(new[] { "Command: RemoveUserFromGroup -> Response: Success" }, Run(Command.RemoveUserFromGroup, "Displayname=B5 Anna", "Path=B5"));
            Run(Command.RemoveUserFromGroup, "Displayname=B5 Ben", "Path=B5");
            // The text listed for a group without members.
            Assert.Equal("UsersInGroup: 'Keine Mitglieder'", Run(Command.ReadGroup, "Path=B5").Last());
            Assert.Equal(new[] { "Command: AddUserToGroup -> Response: Missing" }, Run(Command.AddUserToGroup, "Displayname=B5 Anna", "Path=B5/none"));

            // Without a path, the group command is refused before anything is sent.
            Assert.Equal(new[] { "Invalid path argument (null or empty)." }, Refused(Command.RemoveUserFromGroup, "Displayname=B5 Anna"));
            Assert.Equal(new[] { "Command: AddUserToCommonGroup -> Response: Success" }, Run(Command.AddUserToCommonGroup, "Displayname=B5 Anna"));
            Assert.Equal(new[] { "Command: RemoveUserFromCommonGroup -> Response: Success" }, Run(Command.RemoveUserFromCommonGroup, "Displayname=B5 Anna"));
            // An unknown display name is answered Missing for the common group too.
            Assert.Equal(new[] { "Command: AddUserToCommonGroup -> Response: Missing" }, Run(Command.AddUserToCommonGroup, "Displayname=B5 nobody"));
        }

        [Fact]
        public void AddListReadRenameAndDeleteGroups()
        {
            LoggedOn();
            Assert.Equal(new[] { "Command: AddGroup -> Response: Success" }, Run(Command.AddGroup, "Path=B6"));
            Run(Command.AddGroup, "Path=B6/Lager");
            Run(Command.AddGroup, "Path=B6/Buero");
            // Adding an existing path is answered Exists, not Success.
            Assert.Equal(new[] { "Command: AddGroup -> Response: Exists" }, Run(Command.AddGroup, "Path=B6"));

            // With a path, the child groups' names are listed, indented by eight spaces, in the
            // order the assertion expects.
            Assert.Equal(new[] { "Command: ReadGroups -> Response: Success", "Usergroups:", "        'Lager'", "        'Buero'" }, Run(Command.ReadGroups, "Path=B6"));
            // Without a path, the listed groups include those from other tests, so only B6's
            // presence is checked.
            Assert.Contains(Run(Command.ReadGroups), l => l.EndsWith("'B6'"));
            // A group without children yields the response line alone.
            Assert.Equal(new[] { "Command: ReadGroups -> Response: Success" }, Run(Command.ReadGroups, "Path=B6/Lager"));
            Assert.Equal(new[] { "Command: ReadGroup -> Response: Success", "Usergroup: 'B6/Lager'", "UsersInGroup: 'Keine Mitglieder'" }, Run(Command.ReadGroup, "Path=B6/Lager"));

            Assert.Equal(new[] { "Command: RenameGroup -> Response: Success" }, Run(Command.RenameGroup, "Path=B6/Lager", "NewName=Halle"));
            Assert.Contains("Usergroup: 'B6/Halle'", Run(Command.ReadGroup, "Path=B6/Halle"));
            // Renaming to a sibling's name is answered Exists.
            Assert.Equal(new[] { "Command: RenameGroup -> Response: Exists" }, Run(Command.RenameGroup, "Path=B6/Halle", "NewName=Buero"));
            // An empty NewName is refused locally.
            Assert.Equal(new[] { "Invalid parameter for renaming a user group." }, Refused(Command.RenameGroup, "Path=B6/Halle"));
            // ReadGroup with every box empty is refused before sending.
            Assert.Equal(new[] { "Invalid path criteria." }, Refused(Command.ReadGroup));

            Assert.Equal(new[] { "Command: DeleteGroup -> Response: Success" }, Run(Command.DeleteGroup, "Path=B6/Halle"));
            Assert.Equal(new[] { "Command: ReadGroup -> Response: Missing" }, Run(Command.ReadGroup, "Path=B6/Halle"));
            Assert.Equal(new[] { "Command: DeleteGroup -> Response: Missing" }, Run(Command.DeleteGroup, "Path=B6/Halle"));
        }

        [Fact]
        public void TimezoneCommandsAreAnswered()
        {
            LoggedOn();

            // Each timezone command yields only its response line.
            Assert.Equal(new[] { "Command: AddTimezone -> Response: Missing" }, Run(Command.AddTimezone));
            Assert.Equal(new[] { "Command: ReadTimezone -> Response: Missing" }, Run(Command.ReadTimezone));
            Assert.Equal(new[] { "Command: ReadTimezones -> Response: Success" }, Run(Command.ReadTimezones));
        }

        [Fact]
        public void NotificationsListWhatTheServerSends()
        {
            LoggedOn();

            Assert.Equal(new[] { "Command: EnableRcvNotify -> Response: Success" }, Run(Command.EnableRcvNotify));
            // Notifications are enabled, so the add's lines include the server's notification.
            List<string> lines = Run(Command.AddUser, "Displayname=B8 Carl");
            // The notification's response line sits at index 2 and its member list at index 3.
            Assert.Equal("Command: NotifyUser -> Response: Success", lines[2]);
            Assert.Matches(@"^UsersInGroup: '\d+'$", lines[3]);
            // Disabled before the delete, so the DeleteUser answer carries no notification lines.
            Assert.Equal(new[] { "Command: DisableRcvNotify -> Response: Success" }, Run(Command.DisableRcvNotify));
            Assert.Equal(new[] { "Command: DeleteUser -> Response: Success" }, Run(Command.DeleteUser, "Displayname=B8 Carl"));

            // Sent as commands themselves, each is answered with its response line alone.
            foreach (Command cmd in new[] { Command.NotifyUser, Command.NotifyTerminal, Command.NotifySave })
            {
                Assert.Equal(new[] { "Command: " + cmd + " -> Response: Success" }, Run(cmd));
            }
        }

        [Fact]
        public void SendData()
        {
            LoggedOn();

            Assert.Equal(new[] { "Command: SendData -> Response: Success" }, Run(Command.SendData));
        }

        /// <summary>
        /// The state of a form before connecting; both ways of ending the session must return the
        /// form to it.
        /// </summary>
        private void AssertCleanState()
        {
            Assert.False(Ui.Get<bool>(this.form, "loggedOn"));
            Assert.False(Ui.Get<bool>(this.form, "connected"));
            Assert.Null(Ui.Get<Timer>(this.form, "sdkPoller"));
            Assert.Equal("Connect", Ui.Get<Button>(this.form, "buttonConnect").Text);
            Assert.Equal("Login", Ui.Get<Button>(this.form, "buttonLogin").Text);
            Assert.False(Ui.Get<ComboBox>(this.form, "comboBoxCommands").Enabled);
        }

        [Fact]
        public void DisconnectAndALostConnectionBothEndTheSessionCleanly()
        {
            LoggedOn();
            // Once logged on, the poller reads the SDK every 50 ms.
            Assert.Equal(50, Ui.Get<Timer>(this.form, "sdkPoller").Interval);

            using (Dialogs dialogs = new Dialogs())
            {
                // Pressing Disconnect while logged on ends the session with no message box.
                Connect();
                Ui.Pump(200);
                Assert.Empty(dialogs.Messages);
            }
            AssertCleanState();

            LoggedOn();
            using (Dialogs dialogs = new Dialogs())
            {
                // The connection drops under the session.
                CallerioNetSdkWrapper.Disconnect();
                // A later poller tick notices the dropped connection and shows one message box,
                // which Dialogs closes.
                Ui.Until(() => dialogs.Messages.Count == 1);
                // Lets the shutdown that follows the closed box finish before the state is
                // checked.
                Ui.Pump(100);
                Assert.Equal(new[] { "SdkPoller_Tick: Lost connection to the callerio net system. Doing clean communication shutdown." }, dialogs.Messages);
            }
            AssertCleanState();
        }

        [Fact]
        public void ByteReadFailsForAFieldThatTheMessageDoesNotHold()
        {
            byte value;
            // The call returns false; the out value is not checked.
            Assert.False(CallerioNetSdk.SdkGetByteValue(Field.Email, out value));
        }

        [Fact]
        public void ServerAnswerFromIntMapsTheReadResultAndRejectsOthers()
        {
            // Example: -1, 0, 1 and 2 map in order to NoData, Error, Cmd and Respone.
            Assert.Equal(new List<Answer> { Answer.NoData, Answer.Error, Answer.Cmd, Answer.Respone }, new[] { -1, 0, 1, 2 }.Select(CallerioNetSdk.ServerAnswerFromInt));
            // Any other value, here 3, throws instead of being mapped.
            Assert.Throws<ArgumentOutOfRangeException>(() => CallerioNetSdk.ServerAnswerFromInt(3));
        }
    }
}
