/*
 * Resolves the current user by the login fixed at construction, reading it in a short-lived unit
 * of work on each call. It throws InvalidOperationException when the users table has no such
 * login.
 */
using System;
using QS.DomainModel.UoW;
using BRAVEBEX.Project.Domain;
using BRAVEBEX.Project.Repositories;

namespace BRAVEBEX.Project.Services
{
	public class UserService : IUserService
	{
		readonly IUnitOfWorkFactory unitOfWorkFactory;
		readonly string login;

		public UserService(IUnitOfWorkFactory unitOfWorkFactory, string login)
		{
			this.unitOfWorkFactory = unitOfWorkFactory;
			this.login = login;
		}

		public UserBase GetCurrentUser()
		{
			using(var uow = unitOfWorkFactory.CreateWithoutRoot()) {
				return UserRepository.GetUserByLogin(uow, login)
					?? throw new InvalidOperationException($"В таблице пользователей нет пользователя с логином «{login}».");
			}
		}
	}
}
