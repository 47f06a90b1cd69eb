using System.Reflection;

[assembly: AssemblyTitle("ClientManager")]
[assembly: AssemblyProduct("clientmanager")]
[assembly: AssemblyDescription("Учёт клиентов и серийных номеров, продуктов и версий, облачных учётных записей, баз данных и сессий, разбор отчётов об ошибках и телеметрии.")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("ClientManager.Tests")]
