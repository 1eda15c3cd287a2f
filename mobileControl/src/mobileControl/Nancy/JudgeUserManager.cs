using System;
using System.Collections.Concurrent;
using System.Linq;
using mobileControl.Model;
using Nancy.Security;
using NancyServer;

namespace mobileControl.Nancy
{
    /// <summary>
    /// The HTTP server's users: the judges of the loaded competitions, with their sign as user name
    /// and their PIN as password.
    /// </summary>
    public class JudgeUserManager : INancyUserManager
    {
        private readonly DataModel context;
        private readonly ConcurrentDictionary<Guid, IUserIdentity> users = new ConcurrentDictionary<Guid, IUserIdentity>();

        public JudgeUserManager(DataModel context)
        {
            this.context = context;
        }

        /// <summary>
        /// Issues a new identifier for a judge whose sign and PIN match, else Guid.Empty.
        /// </summary>
        public Guid ValidateUser(string user, string password)
        {
            var judge = context.Windows.Values.SelectMany(w => w.Competition.Judges)
                               .FirstOrDefault(j => j.Sign == user && j.Pin == password);
            if (judge == null)
            {
                return Guid.Empty;
            }

            var guid = Guid.NewGuid();
            users[guid] = new JudgeIdentity(judge.Sign);
            return guid;
        }

        /// <summary>
        /// The judge ValidateUser issued the identifier for, else null.
        /// </summary>
        public IUserIdentity GetUserIdentity(Guid guid)
        {
            IUserIdentity identity;
            return users.TryGetValue(guid, out identity) ? identity : null;
        }
    }
}
