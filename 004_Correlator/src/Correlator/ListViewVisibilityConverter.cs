/*
 * A binding converter that shows an element only when the bound sequence has at least one item,
 * and hides it, keeping its layout space, when the sequence is empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Correlator {
    public class ListViewVisibilityConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture){
            // The cast relies on covariance, so it holds for sequences of reference-type items.
            return ((IEnumerable<object>)value).Count() > 0 ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Returns the value unchanged.
            return value;
        }
    }
}
