// Stand-in for the QS framework's validation contracts (no registry serves it).
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace QS.Validation
{
	public class ValidationRequest
	{
		public object Entity { get; }
		public ValidationContext Context { get; }

		public ValidationRequest(object entity, ValidationContext context = null)
		{
			Entity = entity;
			Context = context ?? new ValidationContext(entity);
		}
	}

	public interface IValidator
	{
		bool Validate(IEnumerable<ValidationRequest> requests);
	}
}
