/*
 * Lists serial numbers, newest id first, with the client's name and recall state. Each number is
 * then decoded to fill in edition, user count, employee count and expiry. The query is searchable
 * by id, number, recall text, client name and comment. The decoding runs in memory after the rows
 * are loaded, using one list of all product editions and one decoder reused for every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Inside.Domain.CRM;
using BRAVEBEX.Inside.Domain.Production;
using BRAVEBEX.Project.Journal;
using ClientManager.Tools.Serial;
using Insider.ViewModels.CRM;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using QS.DomainModel.UoW;
using QS.Navigation;

namespace Insider.Journal.ViewModels.CRM
{
	public class SerialNumberJournalViewModel : EntityJournalViewModelBase<SerialNumber, SerialNumberViewModel, SerialNumberJournalNode>
	{
		public SerialNumberJournalViewModel(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
		}

		protected override IQueryOver<SerialNumber> ItemsQuery(IUnitOfWork uow)
		{
			SerialNumber serialAlias = null;
			Client clientAlias = null;
			SerialNumberJournalNode resultAlias = null;
			// Turns the recall flag into the same text that the RecallText column shows, so
			// searching for that text finds recalled numbers.
			var recallText = Projections.Conditional(Restrictions.Eq(Projections.Property(() => serialAlias.Recall), true),
				Projections.Constant(SerialNumberJournalNode.RecalledText), Projections.Constant(String.Empty));
			return uow.Session.QueryOver(() => serialAlias)
				.JoinAlias(() => serialAlias.Client, () => clientAlias, JoinType.LeftOuterJoin)
				.Where(GetSearchCriterion(Projections.Property(() => serialAlias.Id), Projections.Property(() => serialAlias.Number),
					recallText, Projections.Property(() => clientAlias.Name), Projections.Property(() => serialAlias.Comment)))
				.SelectList(list => list
					.Select(() => serialAlias.Id).WithAlias(() => resultAlias.Id)
					.Select(() => serialAlias.Number).WithAlias(() => resultAlias.Number)
					.Select(() => serialAlias.Recall).WithAlias(() => resultAlias.Recall)
					.Select(() => serialAlias.ActiveUntil).WithAlias(() => resultAlias.ActiveUntil)
					.Select(() => clientAlias.Name).WithAlias(() => resultAlias.Name)
					.Select(() => serialAlias.Comment).WithAlias(() => resultAlias.Comment))
				.OrderBy(() => serialAlias.Id).Desc
				.TransformUsing(Transformers.AliasToBean<SerialNumberJournalNode>());
		}

		protected override IEnumerable<SerialNumberJournalNode> LoadItems(IUnitOfWork uow)
		{
			var nodes = base.LoadItems(uow).ToList();
			// All editions are loaded in one query and then matched in memory for each row.
			var editions = uow.Session.QueryOver<ProductEdition>().List();
			var decoder = new PrivateSNDecoder();
			foreach(var node in nodes) {
				decoder.Number = node.Number;
				// Numbers the decoder cannot read keep Edition, UsersText, EmployeesText and
				// SerialExpiryText null.
				if(!decoder.IsValid)
					continue;
				// The edition is matched by product id and code number. When nothing matches, the
				// bare edition number is shown.
				node.Edition = editions.FirstOrDefault(e => e.Product?.Id == decoder.ProductId && e.CodeNumber == decoder.EditionId)?.Name
					?? decoder.EditionId.ToString();
				node.UsersText = decoder.Users.ToString();
				// Employees are shown only for numbers of code version 3; other versions get an
				// empty string.
				node.EmployeesText = decoder.CodeVersion == 3 ? decoder.Employees.ToString() : String.Empty;
				// A number without an expiry date shows a fixed text instead of a date.
				node.SerialExpiryText = decoder.ExpiryDate?.ToString("d") ?? "бессрочно";
			}
			return nodes;
		}
	}

	public class SerialNumberJournalNode
	{
		public const string RecalledText = "Да";

		public int Id { get; set; }
		public string Number { get; set; }
		public bool Recall { get; set; }
		public DateTime? ActiveUntil { get; set; }
		public string Name { get; set; }
		public string Comment { get; set; }
		public string Edition { get; set; }
		public string UsersText { get; set; }
		public string EmployeesText { get; set; }
		public string SerialExpiryText { get; set; }

		public string RecallText => Recall ? RecalledText : String.Empty;
		public string ActiveUntilText => ActiveUntil?.ToString("d");
		public string ActiveUntilColor => DueColors.ByDate(ActiveUntil);
		/// <summary>
		/// Recalled rows are drawn grey; other rows keep the default colour, given as null.
		/// </summary>
		public string RowColor => Recall ? "gray" : null;
	}
}
