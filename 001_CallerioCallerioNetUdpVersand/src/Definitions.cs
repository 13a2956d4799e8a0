/*
 * Declares the fixed codes and constants of this namespace: action, event, finger, relay, input,
 * key and user-status codes, UDP source and type selectors, user-defined field indices, minimum
 * packet lengths and a separator character. Nothing here runs. Every member has an explicit
 * number, so renumbering one changes the integer that its name converts to.
 */
namespace Callerio.CallerioNet.UdpVersand
{
    /// <summary>
    /// Values are explicit, so an int cast to ActionCode is matched by number, not by declaration
    /// order; since None is 0, default(ActionCode) is None.
    /// </summary>
    public enum ActionCode
    {
        None = 0,
        Enter = 1,
        Leave = 2,
        Refused = 3,
        Unknown = 4,
        AlarmDevOn = 5,
        AlarmDevOff = 6,
        /// <summary>
        /// The alarm levels run consecutively, so level n is 7 + n (AlarmLevel2 = 9). The user
        /// modes follow the same pattern from 11, so UserMode3 = 14.
        /// </summary>
        AlarmLevel0 = 7,
        AlarmLevel1 = 8,
        AlarmLevel2 = 9,
        AlarmLevel3 = 10,
        UserMode0 = 11,
        UserMode1 = 12,
        UserMode2 = 13,
        UserMode3 = 14,
        Reboot = 15,
        LockOperatedWithPinCodeOrTag = 16,
        LockOperatedByFinger = 17,
        /// <summary>
        /// The values jump from 17 to 19; 18 is not defined. A new code must not reuse 19.
        /// </summary>
        Reject = 19,
    };

    /// <summary>
    /// These are const fields, so their values are copied into each assembly that uses them when it
    /// compiles. Changing one takes effect there only after that assembly is rebuilt.
    /// </summary>
    public static class DefaultValues
    {
        // UDP Separator
        public const char Separator = '_';

        // Netz-Variablen
        // Paket mit weniger Bytes werden verwurfen
        public const int PaketLenMinCallerioNetTsRare = 72;
        /// <summary>
        /// Written as its own literal 72 instead of being derived from the terminal-server minimum,
        /// so the two can drift apart if only one is edited.
        /// </summary>
        public const int PaketLenMinCallerioNetCvRare = 72;
        public const int PaketLenCallerioNetCvNet = 32;

        // Fingerposition, zu der keine Information ueber eine Quality vorhanden ist.
        public const uint DefaultUfrFingerUnknown = 10;
        public const char DefaultUfrFingerUnknownCvNet = '-';

        // CallerioHome
        public const int PaketLenCallerioHomeRare = PaketLenMinCallerioNetTsRare;

        /// <summary>
        /// The Rare length above aliases the terminal-server minimum and follows any change to it,
        /// while the Home and Multi lengths are fixed literals.
        /// </summary>
        public const int PaketLenCallerioHomeHome = 27;
        public const int PaketLenCallerioHomeMulti = 46;
    }

    /// <summary>
    /// Zero is Unknown, so an unset field of this type reads as Unknown. The reject reasons fill
    /// the unbroken block 2 to 6.
    /// </summary>
    public enum CallerioHomeAktion
    {
        Unknown = 0,
        OpenDoor = 1,
        RejectUnknownFinger = 2,
        RejectTimeWindowA = 3,
        RejectTimeWindowB = 4,
        RejectInactive = 5,
        RejectOnlyEverUser = 6,
        FsSeNotLinked = 7,
        DigitalInput = 8
    };

    /// <summary>
    /// Unknown takes the zero default, and Input1 to Input4 carry their own index as their value;
    /// the key IDs below follow the same scheme.
    /// </summary>
    public enum CallerioHomeInputID
    {
        Unknown = 0,
        Input1 = 1,
        Input2 = 2,
        Input3 = 3,
        Input4 = 4
    };

    public enum CallerioHomeKeyID
    {
        Unknown = 0,
        Key1 = 1,
        Key2 = 2,
        Key3 = 3,
        Key4 = 4
    };

    /// <summary>
    /// Relay1 to Relay4 equal their relay number. DoppelRelay takes 5, the next value after the
    /// single relays, and RelayUnknown is the zero default.
    /// </summary>
    public enum CallerioHomeRelayID
    {
        RelayUnknown = 0,
        Relay1 = 1,
        Relay2 = 2,
        Relay3 = 3,
        Relay4 = 4,
        DoppelRelay = 5,
    };

    public enum CallerioHomeUserStatus
    {
        Unknown = 0,
        Disabled = 1,
        Enabled = 2,
    };

    /// <summary>
    /// Built-in events occupy 1 to 59 and user-defined ones start at 1000, so 60 to 999 have no
    /// name.
    /// </summary>
    public enum EventId
    {
        None = 0,

        // Bei neuen Events hier immer hochzuzaehlen, auch wenn sie ans Ende der enum kommen.
        DefaultEventFingerOpenDoor                           = 1,
        DefaultEventFingerOpenDoorPermanent                  = 2,
        DefaultEventFingerCloseDoorPermanent                 = 3,
        DefaultEventFingerAlarmUnitOn                        = 4,
        DefaultEventFingerAlarmUnitOff                       = 5,
        DefaultEventFingerOpenPort3                          = 6,
        DefaultEventFingerOpenPort4                          = 7,
        DefaultEventSwitchPort2                              = 8,
        DefaultEventSwitchPort3                              = 9,
        DefaultEventSwitchPort4                              = 10,
        /// <summary>
        /// Per-port groups are numbered in port order, so each value is a fixed offset plus the
        /// port number: SwitchVariablePort n = 10 + n and FlipFlopPort n = 14 + n.
        /// </summary>
        DefaultEventSwitchVariablePort1                      = 11,
        DefaultEventSwitchVariablePort2                      = 12,
        DefaultEventSwitchVariablePort3                      = 13,
        DefaultEventSwitchVariablePort4                      = 14,
        DefaultEventFlipFlopPort1                            = 15,
        DefaultEventFlipFlopPort2                            = 16,
        DefaultEventFlipFlopPort3                            = 17,
        DefaultEventFlipFlopPort4                            = 18,
        DefaultEventRejectUnknownFinger                      = 19,
        DefaultEventRejectKnownFinger                        = 20,
        DefaultEventFingerOpenDoorLocalRelay                 = 21,
        DefaultEventVariableSwitchPort1AndVariableSwitchPort2 = 22,
        DefaultEventFingerOpenDoorPermanentLocalRelay        = 23,
        DefaultEventFingerCloseDoorPermanentLocalRelay       = 24,
        DefaultEventFingerSwitchLocalPort1                   = 25,
        /// <summary>
        /// The VSE switch ports 1 to 28 span 26 to 53, so port n is 25 + n; for example, port 10 is
        /// 35.
        /// </summary>
        DefaultEventVSESwitchPort1                           = 26,
        DefaultEventVSESwitchPort2                           = 27, 
        DefaultEventVSESwitchPort3                           = 28, 
        DefaultEventVSESwitchPort4                           = 29, 
        DefaultEventVSESwitchPort5                           = 30,
        DefaultEventVSESwitchPort6                           = 31, 
        DefaultEventVSESwitchPort7                           = 32, 
        DefaultEventVSESwitchPort8                           = 33, 
        DefaultEventVSESwitchPort9                           = 34,
        DefaultEventVSESwitchPort10                          = 35, 
        DefaultEventVSESwitchPort11                          = 36, 
        DefaultEventVSESwitchPort12                          = 37, 
        DefaultEventVSESwitchPort13                          = 38,
        DefaultEventVSESwitchPort14                          = 39, 
        DefaultEventVSESwitchPort15                          = 40, 
        DefaultEventVSESwitchPort16                          = 41, 
        DefaultEventVSESwitchPort17                          = 42,
        DefaultEventVSESwitchPort18                          = 43, 
        DefaultEventVSESwitchPort19                          = 44, 
        DefaultEventVSESwitchPort20                          = 45, 
        DefaultEventVSESwitchPort21                          = 46,
        DefaultEventVSESwitchPort22                          = 47, 
        DefaultEventVSESwitchPort23                          = 48, 
        DefaultEventVSESwitchPort24                          = 49, 
        DefaultEventVSESwitchPort25                          = 50,
        DefaultEventVSESwitchPort26                          = 51, 
        DefaultEventVSESwitchPort27                          = 52, 
        DefaultEventVSESwitchPort28                          = 53, 
        DefaultEventFingerClosePort3                         = 54,
        DefaultEventFingerClosePort4                         = 55,
        /// <summary>
        /// The SH ports follow the offset 55 + n, so SwitchPort4SH is 59.
        /// </summary>
        DefaultEventSwitchPort1SH                            = 56,
        DefaultEventSwitchPort2SH                            = 57,
        DefaultEventSwitchPort3SH                            = 58,
        DefaultEventSwitchPort4SH                            = 59,
        /// <summary>
        /// Shares 59 with DefaultEventSwitchPort4SH; when two names have one value, ToString and
        /// Enum.GetName do not guarantee which name comes back. It matches the highest built-in
        /// event only while none above 59 exists.
        /// </summary>
        DefaultEventMaxCount                                 = 59,

        UserDefEventMin = 1000,
        /// <summary>
        /// As int.MaxValue, the user range covers every int from 1000 up, and no member can go
        /// above it.
        /// </summary>
        UserDefEventMax = int.MaxValue,
    };

    /// <summary>
    /// L1 to L5 are 1 to 5 and R1 to R5 are 6 to 10, so Rn = Ln + 5. Pincode and Rfid sit at 13 and
    /// 16, which leaves 11, 12, 14 and 15 unnamed.
    /// </summary>
    public enum FingerId
    {
        Unknown = 0,
        L1 = 1,
        L2 = 2,
        L3 = 3,
        L4 = 4,
        L5 = 5,
        R1 = 6,
        R2 = 7,
        R3 = 8,
        R4 = 9,
        R5 = 10,
        Pincode = 13,
        Rfid = 16,
    }

    /// <summary>
    /// No member is 0, so default(UdpSource) has no name and Enum.IsDefined returns false for it;
    /// UdpTyp below behaves the same.
    /// </summary>
    public enum UdpSource
    {
        CallerioNetTerminalServer = 1,
        CallerioNetConverterLan = 2,
        CallerioHomeConverterLan = 3,
    };

    public enum UdpTyp
    {
        Net = 1,
        Rare = 2,
        Home = 3,
        Multi = 4,
        RareUserDef = 5,
    };

    /// <summary>
    /// Unknown is 0 and the fields run without gaps from Version = 1 to PersonalIDNum = 11.
    /// </summary>
    public enum UserDefField
    {
        Unknown = 0,
        Version = 1,
        Command = 2,
        DeviceID = 3,
        DeviceSerial = 4,
        UserID = 5,
        FingerID = 6,
        Event = 7,
        Time = 8,
        UserName = 9,
        PersonalID = 10,
        PersonalIDNum = 11
    };
}
