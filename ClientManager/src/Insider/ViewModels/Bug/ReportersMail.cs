/*
 * Gathers the addresses of bug reporters and mails one message to each, using the smtp section of
 * the application configuration. Send builds one SmtpClient and sends to every address in turn, so
 * a failing send stops the rest.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text.RegularExpressions;
using BRAVEBEX.Inside.Domain.Bug;

namespace Insider.ViewModels.Bug
{
	public static class ReportersMail
	{
		public static IList<string> Addresses(IEnumerable<BugReport> reports)
		{
			// Message senders join the split list. Blanks are dropped, and duplicates that differ
			// only in case keep their first spelling, so "Ann, ann" yields one entry.
			return reports
				.SelectMany(r => Regex.Split(r.ReportersEmails ?? String.Empty, @"[,;\s]+")
					.Concat(r.Messages?.Select(m => m.Email) ?? Enumerable.Empty<string>()))
				.Where(a => !String.IsNullOrWhiteSpace(a))
				.Select(a => a.Trim())
				.Distinct(StringComparer.OrdinalIgnoreCase)
				.ToList();
		}

		/// <summary>
		/// Mono's SmtpClient reads only the host, port and sender from the config, so the delivery
		/// method and pickup directory are applied here.
		/// </summary>
		public static void Send(IEnumerable<string> addresses, string subject, string body)
		{
			var settings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
			using(var smtp = new SmtpClient()) {
				smtp.DeliveryMethod = settings.DeliveryMethod;
				smtp.PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
				foreach(var address in addresses)
					smtp.Send(new MailMessage(settings.From, address, subject, body));
			}
		}
	}
}
