/*
 * Looks up one Database entity by its BaseGuid through the NHibernate session of the unit of work
 * held by the injected provider.
 */
using System;
using System.Linq;
using QS.DomainModel.UoW;
using BRAVEBEX.Inside.Domain.Cloud;

namespace BRAVEBEX.Cloud.Repositories
{
	public class DatabaseRepository
	{
		readonly UnitOfWorkProvider unitOfWorkProvider;

		public DatabaseRepository(UnitOfWorkProvider unitOfWorkProvider) {
			this.unitOfWorkProvider = unitOfWorkProvider ?? throw new ArgumentNullException(nameof(unitOfWorkProvider));
		}

		/// <summary>
		/// SingleOrDefault returns null when no row has this guid and throws if several rows share
		/// it.
		/// </summary>
		public Database GetByGuid(Guid guid) {
			return unitOfWorkProvider.UoW.Session.Query<Database>().SingleOrDefault(d => d.BaseGuid == guid);
		}
	}
}
