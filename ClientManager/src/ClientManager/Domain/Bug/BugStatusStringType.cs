/*
 * Lets NHibernate store and load BugStatus values as their enum names.
 */
using NHibernate.Type;

namespace ClientManager.Domain.Bug
{
    public class BugStatusStringType : EnumStringType
    {
        public BugStatusStringType() : base(typeof(BugStatus))
        {
        }
    }
}
