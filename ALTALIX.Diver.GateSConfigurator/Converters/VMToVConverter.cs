/*
 * Turns a view model instance into a matching WPF view, for use in bindings. The view's type name
 * is built from the view model's type name, resolved with Type.GetType and created with Activator.
 * The new view gets the view model as its DataContext. The local flag is fixed at false, so the
 * plain name-replace convention is the one that runs. Null comes back when the value is null, no
 * type is found or the instance is not a FrameworkElement. ConvertBack is not supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;
using System.Windows;

namespace ALTALIX.Diver.GateSConfigurator.Converters
{
  public class VMToVConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      bool useExplicitConvention = false;
      if (value == null)
        return null;

      string viewClrTypeName;

      if (useExplicitConvention)
      {  //will use explicit convention object to determine view
        var viewModelTypeName = value.GetType().Name;
        if (!viewModelTypeName.EndsWith("ViewModel"))
          return null;

        // For example "SimSettingsViewModel" becomes "SimSettings", and that later gives
        // "SimSettingsView".
        var strippedName = viewModelTypeName.Substring(0, viewModelTypeName.IndexOf("ViewModel"));
        var viewModelNameSpace = value.GetType().Namespace;
        if (!viewModelNameSpace.EndsWith(".ViewModels"))
          return null;

        var strippedNameSpace = viewModelNameSpace.Substring(0, viewModelNameSpace.IndexOf(".ViewModels"));
        var viewTypeName = strippedName + "View";
        viewClrTypeName = strippedNameSpace + ".Views." + viewTypeName;
      }
      else
      { //will take any view within the same namespace matching the name of the view model
        // Replace changes every occurrence, so "X.ViewModels.SimSettingsViewModel" becomes
        // "X.Views.SimSettingsView".
        viewClrTypeName = value.GetType().FullName.Replace("ViewModel", "View");
      }

      // Resolve View type 
      var viewType = Type.GetType(viewClrTypeName);
      if (viewType == null)
        return null; //could not identify the view.
      // The view type needs a public parameterless constructor, or Activator.CreateInstance throws
      // instead of returning null.
      var view = Activator.CreateInstance(viewType);
      if (!(view is FrameworkElement))
        return null;

      ((FrameworkElement)view).DataContext = value;

      return view;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
