using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;

namespace TorvoVel.Exception
{
    /// <summary>
    /// Validates objects against their validation attributes.
    /// </summary>
    public static class WelbelioExceptionService
    {
        /// <summary>
        /// Validate an object against its ValidationAttributes, and throw exception if there are any errors.
        /// eg. 
        /// * user has name longer than the max assigned to it
        /// * user has age=0
        /// </summary>
        /// <param name="axcObject"></param>
        public static void Validate(object axcObject)
        {
            // Collects every attribute failure into one message instead of stopping at the first.
            Type type;
            StringBuilder exceptionMessage = new StringBuilder();
            // Throws ArgumentNullException for a null object before any validation.
            ValidationContext context = new ValidationContext(axcObject, serviceProvider: null, items: null);
            List<ValidationResult> validationResults = new List<ValidationResult>();

            // validateAllProperties makes every attribute be checked, not only Required.
            if (!Validator.TryValidateObject(axcObject, context, validationResults, validateAllProperties: true))
            {
                type = axcObject.GetType();

                exceptionMessage.AppendFormat("Walidacja {0}='{1}': ", axcObject.GetType().Name.ToString(), axcObject.ToString());
                // Each failure reports its message, first member name and that property's current
                // value; a result with no matching property shows an empty value.
                validationResults.ForEach(x => exceptionMessage.Append(string.Format("{0} ({1}='{2}'); ", x.ErrorMessage, x.MemberNames.FirstOrDefault(), x.MemberNames.FirstOrDefault() == null || type.GetProperty(x.MemberNames.FirstOrDefault()) == null ? null : type.GetProperty(x.MemberNames.FirstOrDefault()).GetValue(axcObject, null))));
            }

            // Plain Exception, so callers cannot catch it by a specific type.
            if (exceptionMessage.Length > 0)
                throw new System.Exception(exceptionMessage.ToString());
        }
    }
}
