namespace BRAVEBEX.Project.Versioning
{
	/// <summary>
	/// Read-only view of the connected database; BaseGuid is nullable because a database may have
	/// no identifier set, so callers must handle null.
	/// </summary>
	public interface IDataBaseInfo
	{
		/// <summary>
		/// Имя базы данных, устанавливается при развертывании
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Является ли база данных демонстрационной.
		/// Значение может использоваться для определения видимости
		/// информации о демонстрационных функциях, продаже, аренде
		/// данной програмы.
		/// </summary>
		bool IsDemo { get; }

		/// <summary>
		/// Глобальный уникальный идентифиятор базы данных
		/// </summary>
		System.Guid? BaseGuid { get; }
	}
}
