/*
 * A modal dialog in which the user writes a notification about a bug report and mails it to the
 * report's reporters. The recipient list is worked out once in the constructor through
 * ReportersMail.Addresses and shown in the To line, and Send mails MessageText to that same list.
 * The dialog answers Ok only after a successful send, so a failure keeps it open for another try.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Inside.Domain.Bug;
using Gtk;
using Insider.ViewModels.Bug;
using NLog;

namespace ClientManager
{
	public class SendBugMessageDlg : Dialog
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();
		private readonly BugReport report;
		private readonly IList<string> addresses;
		private readonly TextView textMessage;

		public SendBugMessageDlg(BugReport report)
		{
			// A null report throws at once, before any widget is built.
			this.report = report ?? throw new ArgumentNullException(nameof(report));
			Title = $"Уведомление по ошибке №{report.Id}";
			Modal = true;
			SetDefaultSize(500, 300);
			addresses = ReportersMail.Addresses(new[] { report });
			var labelTo = new Label("Кому: " + String.Join(", ", addresses)) { Xalign = 0F, Wrap = true };
			VBox.PackStart(labelTo, false, false, 6);
			var scrolled = new ScrolledWindow { ShadowType = ShadowType.In };
			textMessage = new TextView { WrapMode = WrapMode.WordChar };
			scrolled.Add(textMessage);
			VBox.PackStart(scrolled, true, true, 6);
			var buttonSend = new Button("Отправить");
			buttonSend.Clicked += OnButtonSendClicked;
			// Packed by hand rather than through AddButton, so clicking it emits no response on
			// its own; the handler decides whether the dialog closes.
			ActionArea.PackStart(buttonSend, false, false, 0);
			AddButton(Stock.Cancel, ResponseType.Cancel);
			VBox.ShowAll();
			ActionArea.ShowAll();
		}

		public string MessageText {
			get => textMessage.Buffer.Text;
			set => textMessage.Buffer.Text = value;
		}

		bool Send(out string result)
		{
			// With no recipients, ReportersMail.Send is never called and the reason goes back as
			// the result.
			if(addresses.Count == 0) {
				result = "У ошибки нет адресов для отправки.";
				return false;
			}
			try {
				ReportersMail.Send(addresses, $"Ошибка №{report.Id}", MessageText);
			}
			catch(Exception ex) {
				logger.Error(ex, "Не удалось отправить уведомление.");
				result = "Не удалось отправить письмо: " + ex.Message;
				return false;
			}
			result = "Отправлено: " + String.Join(", ", addresses);
			return true;
		}

		void OnButtonSendClicked(object sender, EventArgs e)
		{
			var sent = Send(out string result);
			var message = new MessageDialog(this, DialogFlags.Modal, sent ? MessageType.Info : MessageType.Warning, ButtonsType.Ok, false, "{0}", result);
			message.Run();
			message.Destroy();
			if(sent)
				Respond(ResponseType.Ok);
		}
	}
}
