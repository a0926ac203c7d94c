/*
 * Implements IDataErrorInfo by keeping a map from property name to error messages, filled by rules
 * registered through AddValidationFor. Every PropertyChanged event except the one for HasErrors
 * revalidates that property and then raises HasErrors. Skipping HasErrors stops that notification
 * from triggering validation again. ValidateAll rebuilds the whole map from every registered rule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels {
    public abstract class ValidationViewModelBase : ViewModelBase, IDataErrorInfo {
        /// <summary>
        /// This field is not readonly because ValidateAll replaces the dictionary instead of
        /// clearing it.
        /// </summary>
        private Dictionary<string, List<string>> errorMessages = new Dictionary<string, List<string>>();
        private readonly List<PropertyValidation> validations = new List<PropertyValidation>();


        /// <summary>
        /// For errors under Name and Port, the text ends with both names separated by commas, and
        /// TrimEnd removes the trailing ", ".
        /// </summary>
        public string Error {
            get {
                if(!this.HasErrors)
                    return null;

                string result = "The following properties still has errors: ";
                foreach (string s in errorMessages.Keys) {
                    result += $"{s}, ";
                }
                return result.TrimEnd(new[] {' ', ','});
            }
        }

        /// <summary>
        /// Only the first message for the property is returned, and null means no error to a
        /// binding that reads IDataErrorInfo.
        /// </summary>
        public string this[string propertyName] {
            get {
                List<string> errors = GetErrors(propertyName);
                if(errors.Count > 0)
                    return errors[0];
                return null;
            }
        }

        public bool HasErrors {
            get { return this.errorMessages.Count > 0; }
        }
        
        protected ValidationViewModelBase() {
            this.PropertyChanged += (s, e) => {
                if(e.PropertyName != this.CallerName(() => HasErrors))
                    this.ValidateProperty(e.PropertyName);
            };
        }

        /// <summary>
        /// A known property returns the stored list itself, and an unknown one returns a fresh
        /// empty list.
        /// </summary>
        public List<string> GetErrors(string propertyName) {
            if (errorMessages.ContainsKey(propertyName))
                return errorMessages[propertyName];

            return new List<string>();
        }

        internal void ValidateAll() {
            errorMessages = new Dictionary<string, List<string>>();

            validations.ForEach(this.PerformValidation);
        }

        /// <summary>
        /// The property name is read from the lambda, and the new rule is returned to the caller.
        /// </summary>
        protected PropertyValidation AddValidationFor(Expression<Func<object>> expression) {
            return AddValidationFor(this.GetPropertyName(expression));
        }
        protected PropertyValidation AddValidationFor(string propertyName) {
            var v = new PropertyValidation(propertyName);
            this.validations.Add(v);
            return v;
        }

        /// <summary>
        /// Earlier messages for this property are dropped first so errors that are already fixed
        /// disappear, and then only the rules for this name run.
        /// </summary>
        private void ValidateProperty(string propertyName) {
            errorMessages.Remove(propertyName);

            validations.Where(v => v.PropertyName == propertyName).ToList().ForEach(this.PerformValidation);

            OnPropertyChanged(() => HasErrors);
        }

        private void PerformValidation(PropertyValidation validation) {
            if(!validation.IsValid) {
                this.AddErrorMessageForProperty(validation.PropertyName, validation.ErrorMessage);
            }
        }

        /// <summary>
        /// Messages are appended in the order the rules were registered, so the indexer shows the
        /// one from the earliest failing rule.
        /// </summary>
        private void AddErrorMessageForProperty(string propertyName, string errorMessage) {
            if (errorMessages.ContainsKey(propertyName))
                errorMessages[propertyName].Add(errorMessage);
            else
                errorMessages.Add(propertyName, new List<string> {errorMessage});
        }
    }
}
