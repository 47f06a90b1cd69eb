// Stand-in for the QS framework's handlers of known errors (no registry serves it).
using System;
using MySqlConnector;
using NHibernate;
using QS.Dialog;

namespace QS.ErrorReporting.Handlers
{
	static class ExceptionChain
	{
		public static T Find<T>(Exception exception) where T : Exception
		{
			for(var e = exception; e != null; e = e.InnerException)
				if(e is T found)
					return found;
			return null;
		}
	}

	public class MySqlException1055OnlyFullGroupBy : IErrorHandler
	{
		readonly IInteractiveMessage interactive;

		public MySqlException1055OnlyFullGroupBy(IInteractiveMessage interactive) => this.interactive = interactive;

		public bool Take(Exception exception)
		{
			if(ExceptionChain.Find<MySqlException>(exception)?.ErrorCode != MySqlErrorCode.WrongFieldWithGroup)
				return false;
			interactive.ShowMessage(ImportanceLevel.Error, "На сервере базы данных включён режим ONLY_FULL_GROUP_BY (ошибка MySQL 1055), с которым программа не работает. "
				+ "Попросите администратора убрать его из sql_mode сервера.", "Неверная настройка сервера");
			return true;
		}
	}

	public class MySqlException1366IncorrectStringValue : IErrorHandler
	{
		readonly IInteractiveMessage interactive;

		public MySqlException1366IncorrectStringValue(IInteractiveMessage interactive) => this.interactive = interactive;

		public bool Take(Exception exception)
		{
			if(ExceptionChain.Find<MySqlException>(exception)?.ErrorCode != MySqlErrorCode.TruncatedWrongValueForField)
				return false;
			interactive.ShowMessage(ImportanceLevel.Error, "База данных не может сохранить введённый текст: в нём есть символы, которых нет в кодировке таблицы (ошибка MySQL 1366). "
				+ "Уберите такие символы (например, эмодзи) или попросите администратора перевести базу в кодировку utf8mb4.", "Недопустимые символы");
			return true;
		}
	}

	public class NHibernateFlushAfterException : IErrorHandler
	{
		readonly IInteractiveMessage interactive;

		public NHibernateFlushAfterException(IInteractiveMessage interactive) => this.interactive = interactive;

		public bool Take(Exception exception)
		{
			if(ExceptionChain.Find<AssertionFailure>(exception)?.Message.Contains("don't flush the Session after an exception occurs") != true)
				return false;
			interactive.ShowMessage(ImportanceLevel.Error, "Сохранение невозможно, так как в этом диалоге уже произошла ошибка. "
				+ "Закройте диалог без сохранения и откройте его снова.", "Повторная ошибка сохранения");
			return true;
		}
	}

	public class ConnectionIsLost : IErrorHandler
	{
		readonly IInteractiveMessage interactive;

		public ConnectionIsLost(IInteractiveMessage interactive) => this.interactive = interactive;

		public bool Take(Exception exception)
		{
			var code = ExceptionChain.Find<MySqlException>(exception)?.ErrorCode;
			if(code != MySqlErrorCode.UnableToConnectToHost && code != MySqlErrorCode.ServerShutdown)
				return false;
			interactive.ShowMessage(ImportanceLevel.Error, "Соединение с сервером базы данных потеряно. "
				+ "Проверьте сеть и доступность сервера, затем повторите действие или перезапустите программу.", "Нет связи с сервером");
			return true;
		}
	}
}
