/*
 * Builds the telemetry summary, one row per action name. LoadItems filters Telemetry rows in SQL
 * by product and by a last-update day range, applies the version range in memory, then sums each
 * row's counters per action. Because summing happens in memory, every Telemetry row that passes
 * the SQL filter is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Inside.Domain.Usage;
using BRAVEBEX.Project.Journal;
using QS.DomainModel.UoW;
using QS.Navigation;

namespace Insider.Journal.ViewModels.Usage
{
	public class TelemetrySummaryJournalViewModel : JournalViewModelBase<TelemetrySummaryJournalNode>
	{
		public TelemetrySummaryJournalViewModel(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
			Title = "Телеметрия";
			Filter = new TelemetrySummaryFilterViewModel(UoW);
			JournalFilter = Filter;
		}

		public TelemetrySummaryFilterViewModel Filter { get; }

		/// <summary>
		/// Sums the action counters of the rows that pass the filter; the version range applies once a product is chosen.
		/// </summary>
		protected override IEnumerable<TelemetrySummaryJournalNode> LoadItems(IUnitOfWork uow)
		{
			var query = uow.Session.QueryOver<Telemetry>();
			if(Filter.Product != null) {
				var product = Filter.Product;
				query.Where(x => x.Product == product);
			}
			if(Filter.BeginTime != null) {
				var begin = Filter.BeginTime.Value.Date;
				query.Where(x => x.LastUpdate >= begin);
			}
			if(Filter.EndTime != null) {
				var end = Filter.EndTime.Value.Date.AddDays(1);
				query.Where(x => x.LastUpdate < end);
			}
			IEnumerable<Telemetry> rows = query.List();
			// Without a product the version bounds are ignored. With a product, a row whose
			// Version does not parse fails any bound that is set and is dropped.
			if(Filter.Product != null) {
				var start = Filter.StartVersion;
				var end = Filter.EndVersion;
				if(start != null)
					rows = rows.Where(r => TelemetrySummaryFilterViewModel.ParseVersion(r.Version) is Version v && v >= start);
				if(end != null)
					rows = rows.Where(r => TelemetrySummaryFilterViewModel.ParseVersion(r.Version) is Version v && v <= end);
			}
			var nodes = new Dictionary<string, TelemetrySummaryJournalNode>();
			// Rows with a blank Counter are skipped before CounterDic is read. Each entry adds its
			// value to TotalCount and counts its row once in SessionUsed. For example, two rows
			// with Open 3 and Open 5 give TotalCount 8 and SessionUsed 2.
			foreach(var row in rows.Where(r => !String.IsNullOrWhiteSpace(r.Counter)))
				foreach(var counter in row.CounterDic) {
					if(!nodes.TryGetValue(counter.Key, out var node))
						nodes[counter.Key] = node = new TelemetrySummaryJournalNode { Action = counter.Key };
					node.TotalCount += counter.Value;
					node.SessionUsed++;
					if(!String.IsNullOrEmpty(row.IpAddress))
						node.UniqIP.Add(row.IpAddress);
				}
			// Search words are matched in memory: an action passes only if it contains every word,
			// ignoring case in the current culture. With no words, every action passes.
			var words = Search.SearchValues;
			return nodes.Values
				.Where(n => words.All(w => n.Action.IndexOf(w, StringComparison.CurrentCultureIgnoreCase) >= 0))
				.OrderByDescending(n => n.TotalCount);
		}
	}

	public class TelemetrySummaryJournalNode
	{
		public string Action { get; set; }
		public int TotalCount { get; set; }
		public int SessionUsed { get; set; }
		public HashSet<string> UniqIP { get; } = new HashSet<string>();

		/// <summary>
		/// Example: TotalCount 8 over SessionUsed 3 gives 2.67.
		/// </summary>
		public double AvgCount => SessionUsed == 0 ? 0 : Math.Round((double)TotalCount / SessionUsed, 2);
	}
}
