using System;
using System.Linq;

namespace Callerio.CallerioNet.Sdk
{
    /// <summary>
    /// Each code is one byte, so values must stay within 0 to 255. New commands must not reuse an
    /// existing code.
    /// </summary>
    public enum Command : byte
    {
        Logon = 0,                  //Logon user
        Logoff = 1,                  //Logoff user
        ReadUser = 0x02,                 //Read User by ID
        AddUser = 0x03,                 //Create new user
        ModifyUser = 0x04,                 //Set User properties
        DeleteUser = 0x05,                 //Delete user
        AddUserToGroup = 0x06,                 //Adds a user to a group
        RemoveUserFromGroup = 0x07,                 //Remove a user from a group
        AddUserToCommonGroup = 0x08,		  //Adds a user to Common Group
        RemoveUserFromCommonGroup = 0x09,		  //Remove a user from a Common Group
        ReadGroups = 0x0a,				  //Read all groups
        ReadGroup = 0x0b,				  //Read users in group
        AddGroup = 0x0c,				  //Add group
        DeleteGroup = 0x0d,				  //Delete group
        RenameGroup = 0x0e,				  //Rename group
        AddTimezone = 0x0f,				  //Add a timezone
        ReadTimezone = 0x10,				  //Read a timezone
        ReadTimezones = 0x11,				  //Read all timezones
        EnableRcvNotify = 0x12,				  //Enable Notification
        DisableRcvNotify = 0x13,				  //Disable Notification
        NotifyUser = 0x14,				  //Enable/Disable Notification for User
        NotifyTerminal = 0x15,				  //Enable/Disable Notification for Terminal Events
        NotifySave = 0x16,				  //Save Notification flags to DB
        SendData = 0x17,                 //Sends data resource to the controller
        GetChangeCount = 0x18

    }

    /// <summary>
    /// The values are implicit and count on from the explicit ones. Inserting or reordering a
    /// member shifts every identifier after it.
    /// </summary>
    public enum Field
    {
        Cmd,
        Answer,
        LogonName,
        LogonPwd,
        Version = 4,
        Company,
        ObjectID,
        Name,
        Firstname,
        Lastname,
        /// <summary>
        /// The explicit 11 leaves value 10 unused, since Lastname ends at 9. Everything after this
        /// member numbers on from 11, so State is 12 and Fingermask is 13.
        /// </summary>
        Description = 11,
        State,
        Fingermask,
        /// <summary>
        /// Finger0 through Finger9 and TimeFinger0 through TimeFinger9 are consecutive, so a finger
        /// index 0 to 9 can be added to Finger0 or TimeFinger0.
        /// </summary>
        Finger0,
        Finger1,
        Finger2,
        Finger3,
        Finger4,
        Finger5,
        Finger6,
        Finger7,
        Finger8,
        Finger9,
        TimeFinger0,
        TimeFinger1,
        TimeFinger2,
        TimeFinger3,
        TimeFinger4,
        TimeFinger5,
        TimeFinger6,
        TimeFinger7,
        TimeFinger8,
        TimeFinger9,
        ValidFrom,
        ValidTo,
        Photo,
        PersonalID,
        Email,
        Phone,
        Phone2,
        Address,
        Title,
        Position,
        Department,
        Supervisor,
        Assistant,
        Userdef1,
        Userdef2,
        Userdef3,
        Userdef4,
        Userdef5,
        Userdef6,
        Userdef7,
        Userdef8,
        Userdef9,
        Userdef10,
        Wiegand,
        Rfid,
        Usergroup,
        Usergroup2,
        Usergroups,
        UsersInGroup,
        Timezone,
        Timezones,
        TimezoneData,
        ChangeCount,
        TemplateType
    }
    /// <summary>
    /// Unlike Command and Error, this enum is int-based, which lets NoData hold -1 as a value
    /// outside the answer kinds 0 to 2.
    /// </summary>
    public enum Answer
    {
        NoData = -1,
        Error = 0,
        Cmd = 1,
        Respone = 2

    }

    /// <summary>
    /// Result codes are one byte, and Success is 0.
    /// </summary>
    public enum Error : byte
    {
        Success = 0,                 /* Operation completed */
        Failure = 1,                 /* General error */
        NoLogin = 2,                 /* No login */
        Exists = 3,                 /* Exists */
        Missing = 4,                 /* Missing */
        NotAllowed = 5,                 /* Not allowed */
        Unknown = 6,			      /* Unknown command */
        InvalidDataVersion = 7			  /* Invalid data version */
    }
}
