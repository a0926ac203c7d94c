using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace ALTALIX.Diver.GateSConfigurator.ViewModels
{
    /// <summary>
    /// INotifyPropertyChanged base; properties are named by string or by a lambda such as
    /// () => this.Address.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(GetPropertyName(property));
        }

        /// <summary>
        /// The name of the member the lambda reads, e.g. "CurrentStep" for () => mvm.CurrentStep.
        /// </summary>
        protected string CallerName<T>(Expression<Func<T>> property)
        {
            return GetPropertyName(property);
        }

        protected string GetPropertyName<T>(Expression<Func<T>> property)
        {
            Expression body = property.Body;
            // A value-type property read as object is wrapped in a conversion.
            if (body is UnaryExpression unary)
                body = unary.Operand;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
