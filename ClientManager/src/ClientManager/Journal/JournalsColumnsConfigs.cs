/*
 * Registers column layouts for Gtk tree views, one per journal view model type, so each journal
 * knows which node properties to show and how to render them. The single static method makes a
 * Register call for each journal. Each call pairs a view model type with a lambda that builds a
 * FluentColumnsConfig over that journal's node type. Because the configuration is built inside a
 * lambda, it is not created at registration time but whenever the factory invokes it.
 * RegisterColumns has to run before a registered journal looks up its column configuration.
 */
using System;
using Gamma.ColumnConfig;
using Gamma.GtkWidgets;
using Insider.Journal.ViewModels.Bug;
using Insider.Journal.ViewModels.Cloud;
using Insider.Journal.ViewModels.CRM;
using Insider.Journal.ViewModels.Production;
using Insider.Journal.ViewModels.Usage;
using BRAVEBEX.Inside.Domain.Bug;
using QS.Journal.GtkUI;
using QS.Utilities.Enums;

namespace ClientManager.Journal
{
	/// <summary>
	/// Holds no fields; its only job is the static registration below.
	/// </summary>
	public class JournalsColumnsConfigs
	{
		/// <summary>
		/// Has nothing to set up, because registration needs no instance and goes through the
		/// static RegisterColumns.
		/// </summary>
		public JournalsColumnsConfigs ()
		{
		}

		/// <summary>
		/// Each Register call is keyed by the view model type, so every journal gets its own
		/// layout. Columns appear in the order they are chained, and each chain ends with Finish to
		/// produce the configuration.
		/// </summary>
		public static void RegisterColumns() 
		{
			// Both dates use the "d" format, which is the current culture's short date with no
			// time. In the last column, ToolTipText comes before AddTextRenderer, so hovering
			// shows the stack trace while the cell text shows the comments.
			TreeViewColumnsConfigFactory.Register<BugReportJournalViewModel>(() => FluentColumnsConfig<BugReportJournalNode>.Create()
				.AddColumn("Номер").AddTextRenderer(node => node.Id.ToString()).SearchHighlight()
				.AddColumn("Создан").AddTextRenderer(node => node.DateCreated.ToString("d"))
				.AddColumn("Изменён").AddTextRenderer(node => node.LastUpdate.ToString("d"))
				.AddColumn("Продукт").AddTextRenderer(node => node.Product)
				.AddColumn("Редакция").AddTextRenderer(node => node.Edition)
				.AddColumn("Версия").AddTextRenderer(node => node.VersionShort).SearchHighlight()
				.AddColumn("Обращений").AddTextRenderer(node => node.Count.ToString())
				.AddColumn("Статус").AddEnumRenderer(node => node.StatusEnum)
				.AddColumn("Исправлено в версии").AddTextRenderer(node => node.FixedInVersion)
				.AddColumn("Комментарий").ToolTipText(x => x.StackTrace)
				.AddTextRenderer(node => node.Comments).SearchHighlight()
				.Finish());
			// The paid-until text gets its foreground from PaidColor on the node. RowCells then
			// applies a setter to every text cell in the row: disabled accounts turn gray, and
			// others get null, which leaves the renderer's default color.
			TreeViewColumnsConfigFactory.Register<AccountJournalViewModel>(() => FluentColumnsConfig<AccountJournalNode>.Create()
				.AddColumn("Код").AddTextRenderer(node => node.Id.ToString()).SearchHighlight()
				.AddColumn("Логин").AddTextRenderer(node => node.Login).SearchHighlight()
				.AddColumn("Название").AddTextRenderer(node => node.Name).SearchHighlight()
				.AddColumn("E-mail").AddTextRenderer(node => node.Email).SearchHighlight()
				.AddColumn("Клиент").AddTextRenderer(node => node.Client)
				.AddColumn("Оплачено до").AddTextRenderer(x => x.PaidUntilText)
					.AddSetter((c, n) => c.Foreground = n.PaidColor)
				.RowCells().AddSetter<Gtk.CellRendererText>((c, n) => c.Foreground = n.Disabled ? "gray" : null)
				.Finish());
			// A null LastLogin renders as an empty string rather than a date. Otherwise "g" gives
			// the culture's short date plus short time. That cell's color comes from
			// LastLoginColor on the node.
			TreeViewColumnsConfigFactory.Register<CloudUserJournalViewModel>(() => FluentColumnsConfig<CloudUserJournalNode>.Create()
				.AddColumn("Код").AddTextRenderer(node => node.Id.ToString()).SearchHighlight()
				.AddColumn("Учётка").AddTextRenderer(node => node.Account)
				.AddColumn("Организация").AddTextRenderer(node => node.Client).SearchHighlight()
				.AddColumn("Логин").AddTextRenderer(node => node.Login).SearchHighlight()
				.AddColumn("Имя пользователя").AddTextRenderer(node => node.Name).SearchHighlight()
				.AddColumn("Последний вход").AddTextRenderer(node => node.LastLogin.HasValue ? node.LastLogin.Value.ToString("g") : "")
					.AddSetter((c, n) => c.Foreground = n.LastLoginColor)
				.AddColumn("Должность").AddTextRenderer(node => node.Post).SearchHighlight()
				.AddColumn("Телефон").AddTextRenderer(node => node.Phone)
				.AddColumn("E-mail").AddTextRenderer(node => node.Email).SearchHighlight()
				.AddColumn("Комментарий").AddTextRenderer(node => node.Comment).SearchHighlight()
				.Finish());
			// The title column uses a read-only renderer, unlike its neighbours. The Guid is
			// passed through string.Format instead of having a method called on it, so a null
			// value shows as empty text.
			TreeViewColumnsConfigFactory.Register<DatabaseJournalViewModel>(() => FluentColumnsConfig<DatabaseJournalNode>.Create()
				.AddColumn("Код").AddTextRenderer(node => node.Id.ToString()).SearchHighlight()
				.AddColumn("Учетка").AddTextRenderer(node => node.Account)
				.AddColumn("Название").AddReadOnlyTextRenderer(x => x.BaseTitle).SearchHighlight()
				.AddColumn("Имя").AddTextRenderer(node => node.BaseName).SearchHighlight()
				.AddColumn("Сервер").AddTextRenderer(node => node.Server)
				.AddColumn("Реальное имя").AddTextRenderer(node => node.RealName).SearchHighlight()
				.AddColumn("Guid").AddTextRenderer(node => string.Format("{0}", node.Guid)).SearchHighlight()
				.Finish());
			// The Closed flag is shown as a checkbox, and Editing(false) keeps the user from
			// toggling it from the list. The start and end times come as ready-made text
			// properties, so this code does no date formatting.
			TreeViewColumnsConfigFactory.Register<SessionsJournalViewModel>(() => FluentColumnsConfig<SessionsJournalNode>.Create() 		   		   	
				.AddColumn("Код").AddTextRenderer(node => node.Id.ToString())
				.AddColumn("Пользователь").AddTextRenderer(node => node.UserName)
				.AddColumn("Учетка").AddTextRenderer(node => node.Account)
				.AddColumn("Имя базы").AddTextRenderer(node => node.Database)
				.AddColumn("Время Начала").AddTextRenderer(node => node.StartTimeText)
				.AddColumn("Время завершения").AddTextRenderer(node => node.EndTimeText)
				.AddColumn("Завершена").AddToggleRenderer(node => node.Closed).Editing(false)
				.AddColumn("").Finish());
			// Only the code and address columns are chained with SearchHighlight; the comment
			// column is not.
			TreeViewColumnsConfigFactory.Register<SqlServerJournalViewModel>(() => FluentColumnsConfig<SqlServerJournalNode>.Create()
				.AddColumn("Код").AddTextRenderer(node => node.Id.ToString()).SearchHighlight()
				.AddColumn("Адрес").AddTextRenderer(node => node.Address).SearchHighlight()
				.AddColumn("Комментарий").AddTextRenderer(node => node.Comment)
				.Finish());
			// The name column is the only resizable one, and its text wraps at a width of 550, so
			// long names take more lines instead of widening the view.
			TreeViewColumnsConfigFactory.Register<ClientJournalViewModel>(() => FluentColumnsConfig<ClientJournalNode>.Create()
				.AddColumn("Код").AddTextRenderer(node => node.Id.ToString()).SearchHighlight()
				.AddColumn("Город").AddTextRenderer(node => node.City).SearchHighlight()
				.AddColumn("Название").Resizable().AddTextRenderer(node => node.Name).WrapWidth(550).SearchHighlight()
				.AddColumn("E-mail").AddTextRenderer(node => node.Email).SearchHighlight()
				.AddColumn("E-mail уведомлений").AddTextRenderer(node => node.EmailNotify).SearchHighlight()
				.Finish());
			// The ActiveUntilText column has its own color setter from ActiveUntilColor, and
			// RowCells also sets every text cell in the row to RowColor. The user and employee
			// counts use read-only renderers and display preformatted text.
			TreeViewColumnsConfigFactory.Register<SerialNumberJournalViewModel>(() => FluentColumnsConfig<SerialNumberJournalNode>.Create()
				.AddColumn("Код").AddTextRenderer(node => node.Id.ToString()).SearchHighlight()
				.AddColumn("Выданный номер").AddTextRenderer(node => node.Number).SearchHighlight()
				.AddColumn("Отозван").AddTextRenderer(node => node.RecallText).SearchHighlight()
				.AddColumn("Обновления до").AddTextRenderer(node => node.ActiveUntilText).AddSetter((c, n) => c.Foreground = n.ActiveUntilColor)
				.AddColumn("Срок действия").AddTextRenderer(node => node.SerialExpiryText)
				.AddColumn("Редакция").AddTextRenderer(node => node.Edition)
				.AddColumn("Пользователей").AddReadOnlyTextRenderer(node => node.UsersText)
				.AddColumn("Карточек").AddReadOnlyTextRenderer(node => node.EmployeesText)
				.AddColumn("Название клиента").AddTextRenderer(node => node.Name).SearchHighlight()
				.AddColumn("Комментарий").AddTextRenderer(node => node.Comment).SearchHighlight()
				.RowCells().AddSetter<Gtk.CellRendererText>((c, n) => c.Foreground = n.RowColor)
				.Finish());
			// The notification target column is displayed without search highlighting, unlike the
			// three columns before it.
			TreeViewColumnsConfigFactory.Register<ProductJournalViewModel>(() => FluentColumnsConfig<ProductJournalNode>.Create()
				.AddColumn("Код").AddTextRenderer(node => node.Id.ToString()).SearchHighlight()
				.AddColumn("Внутреннее имя").AddTextRenderer(node => node.InternalName).SearchHighlight()
				.AddColumn("Название").AddTextRenderer(node => node.Name).SearchHighlight()
				.AddColumn("Уведомления").AddTextRenderer(node => node.TelegramForNotify)
				.Finish());
			// The channel enum is shown as its short title through GetEnumShortTitle and centered
			// with XAlign 0.5. The date uses the long date format. Each of the three statistics
			// columns builds a per-row tooltip that includes FullVersion, so a version "1.2"
			// explains its counts for 1.2. Disabled rows turn gray, the same way as in the account
			// journal.
			TreeViewColumnsConfigFactory.Register<ProductVersionJournalViewModel>(() => FluentColumnsConfig<ProductVersionJournalNode>.Create()
				.AddColumn("Код").AddTextRenderer(node => node.Id.ToString()).SearchHighlight()
				.AddColumn("Продукт").AddTextRenderer(node => node.Product)
				.AddColumn("Канал").AddReadOnlyTextRenderer(n => n.Channel.GetEnumShortTitle()).XAlign(0.5f)
				.AddColumn("Модификация").AddTextRenderer(node => node.Modification).SearchHighlight()
				.AddColumn("Версия").AddTextRenderer(node => node.FullVersion).SearchHighlight()
				.AddColumn("Дата выхода").AddTextRenderer(node => node.Date.ToLongDateString())
				.AddColumn("Зап.").ToolTipText(n => $"Количество запросов к сервису обновлений от версии {n.FullVersion}")
					.AddReadOnlyTextRenderer(node => node.RequestsCount.ToString())
				.AddColumn("IP").ToolTipText(n => $"Уникальных IP в запросах сервису обновлений от версии {n.FullVersion}")
					.AddReadOnlyTextRenderer(node => node.UniqueIps.ToString())
				.AddColumn("Сер.").ToolTipText(n => $"Уникальных серийных номеров в запросах сервису обновлений от версии {n.FullVersion}")
					.AddReadOnlyTextRenderer(node => node.UniqueSerials.ToString())
				.AddColumn("Комментарий").AddTextRenderer(node => node.Comment)
				.RowCells().AddSetter<Gtk.CellRendererText>((c, n) => c.Foreground = n.Disabled ? "gray" : null)
				.Finish());
			// This layout has no Id column. Only the action text is chained with SearchHighlight,
			// and the unique IP figure is the Count of the UniqIP collection, not a stored number.
			// AvgCount is shown with its default ToString formatting, with no rounding here.
			TreeViewColumnsConfigFactory.Register<TelemetrySummaryJournalViewModel>(() => FluentColumnsConfig<TelemetrySummaryJournalNode>.Create()
				.AddColumn("Действие").AddTextRenderer(node => node.Action).SearchHighlight()
				.AddColumn("Всего").AddTextRenderer(node => node.TotalCount.ToString())
				.AddColumn("Сеансов").AddTextRenderer(node => node.SessionUsed.ToString())
				.AddColumn("Среднее на сеанс").AddTextRenderer(node => node.AvgCount.ToString())
				.AddColumn("Уникальных IP").AddTextRenderer(node => node.UniqIP.Count.ToString())
				.Finish());
		}
	}
}
