// Stand-in for the QS framework's entity naming attribute (no registry serves it).
using System;
using System.Reflection;

namespace QS.DomainModel.Entity
{
	public enum GrammaticalGender
	{
		Masculine,
		Feminine,
		Neuter
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AppellativeAttribute : Attribute
	{
		public string Nominative { get; set; }
		public string NominativePlural { get; set; }
		public GrammaticalGender Gender { get; set; }
	}

	public interface IDomainObject
	{
		int Id { get; set; }
	}

	public static class DomainHelper
	{
		public static AppellativeAttribute GetSubjectNames(Type type) => type.GetCustomAttribute<AppellativeAttribute>();

		public static string GetTitle(object entity)
		{
			var title = entity?.GetType().GetProperty("Title");
			return title?.GetValue(entity)?.ToString() ?? entity?.ToString();
		}

		public static bool EqualDomainObjects(object first, object second)
		{
			if(first is IDomainObject a && second is IDomainObject b)
				return (a.GetType() == b.GetType() || NHibernate.NHibernateUtil.GetClass(a) == NHibernate.NHibernateUtil.GetClass(b))
					&& (a.Id == 0 && b.Id == 0 ? ReferenceEquals(a, b) : a.Id == b.Id);
			return Equals(first, second);
		}

		public static bool IsSame(this IDomainObject first, IDomainObject second) => EqualDomainObjects(first, second);
	}
}
