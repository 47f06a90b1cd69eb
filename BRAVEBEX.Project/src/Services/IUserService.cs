/*
 * Supplies the user that this run of the program acts for.
 */
using BRAVEBEX.Project.Domain;

namespace BRAVEBEX.Project.Services
{
	public interface IUserService
	{
		UserBase GetCurrentUser();
	}
}
