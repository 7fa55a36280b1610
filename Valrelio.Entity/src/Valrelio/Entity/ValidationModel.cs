/*
 * Serves as the base for models checked by DataAnnotations attributes. Validate runs the
 * attributes on the object's properties and throws on failure.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Valrelio.Entity
{
    /// <summary>
    ///     验证模型的基类，默认不验证任何属性。
    ///     要实现验证属性，需要在具体模型类型上添加 <see cref="ValidationAttribute" />。
    /// </summary>
    public abstract class ValidationModel
    {
        /// <summary>
        ///     执行验证操作。
        /// </summary>
        /// <exception cref="TALVARIO.Util.InvalidInputException">验证失败时错误提示信息。</exception>
        public virtual void Validate()
        {
            var results = new List<ValidationResult>();
            var context = new ValidationContext(this, null, null);
            // Passing true runs every attribute, such as range checks. With false, only Required
            // would be checked.
            var validated = Validator.TryValidateObject(this, context, results, true);
            if (!validated)
            {
                // Only the first collected message is thrown, so when several rules fail the
                // caller sees one of them.
                throw new TALVARIO.Util.InvalidInputException(results[0].ErrorMessage);
            }
        }
    }
}
