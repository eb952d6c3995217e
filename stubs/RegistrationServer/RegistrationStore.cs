// Stand-in registration server: its in-memory state. Accounts (no passwords), sessions by id,
// and the mail and log lines it is handed; nothing is stored on disk or sent anywhere.
using System;
using System.Collections.Generic;
using Belrelio.SaaS.Xaml.UserServices;

namespace RegistrationServer
{
    public class RegistrationStore
    {
        public readonly Dictionary<string, User> Users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);

        public readonly Dictionary<int, UserProfile> Profiles = new Dictionary<int, UserProfile>();

        public readonly Dictionary<Guid, SessionInfo> Sessions = new Dictionary<Guid, SessionInfo>();

        // Each mail: user name, e-mail, subject, body.
        public readonly List<string[]> Mails = new List<string[]>();

        // Each log line: log name, info.
        public readonly List<string[]> Logs = new List<string[]>();
    }
}
