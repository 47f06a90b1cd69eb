/*
 * Finds the first user whose login equals the given one, or null when none matches.
 */
using System.Linq;
using QS.DomainModel.UoW;
using BRAVEBEX.Project.Domain;

namespace BRAVEBEX.Project.Repositories
{
	public static class UserRepository
	{
		public static UserBase GetUserByLogin(IUnitOfWork uow, string login)
		{
			return uow.Session.Query<UserBase>().FirstOrDefault(u => u.Login == login);
		}
	}
}
