/*
 * Lets derived models check their data-annotation attributes by calling Validate.
 */
using TALVARIO.Util;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BELRIVEL.Entity
{
    public abstract class ValidationModel
    {
        public virtual void Validate()
        {
            var results = new List<ValidationResult>();
            var context = new ValidationContext(this, null, null);

            // The true argument checks every property attribute, not only Required ones. Only the
            // first failure's message is thrown, as an InvalidInputException.
            if (!Validator.TryValidateObject(this, context, results, true))
            {
                throw new TALVARIO.Util.InvalidInputException(results[0].ErrorMessage);
            }
        }
    }
}
