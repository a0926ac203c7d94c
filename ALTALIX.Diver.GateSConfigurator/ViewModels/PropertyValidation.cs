using System;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
    /// <summary>
    /// One rule for a property: invalid while the When condition holds, with the Show message.
    /// </summary>
    public class PropertyValidation
    {
        private Func<bool> invalidWhen;

        public string PropertyName { get; private set; }
        public string ErrorMessage { get; private set; }

        public bool IsValid
        {
            get { return invalidWhen == null || !invalidWhen(); }
        }

        public PropertyValidation(string propertyName)
        {
            PropertyName = propertyName;
        }

        public PropertyValidation When(Func<bool> condition)
        {
            invalidWhen = condition;
            return this;
        }

        public PropertyValidation Show(string errorMessage)
        {
            ErrorMessage = errorMessage;
            return this;
        }
    }
}
