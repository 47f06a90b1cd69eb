using NHibernate;
using NHibernate.Criterion;
using QS.Journal.Search;

namespace Insider.Journal.ViewModels
{
	public static class SearchExtensions
	{
		/// <summary>
		/// Every word of the search must occur in one of the given columns, which may be computed in SQL.
		/// </summary>
		public static ICriterion InProjections(this SearchViewModel search, params IProjection[] projections)
		{
			var conjunction = Restrictions.Conjunction();
			foreach(var word in search.SearchValues) {
				var disjunction = Restrictions.Disjunction();
				foreach(var projection in projections)
					disjunction.Add(Restrictions.Like(Projections.Cast(NHibernateUtil.String, projection), word, MatchMode.Anywhere));
				conjunction.Add(disjunction);
			}
			return conjunction;
		}
	}
}
