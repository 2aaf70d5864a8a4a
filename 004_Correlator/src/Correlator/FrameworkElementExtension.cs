/*
 * Visual-tree helpers that take a control inside an item template to its row, its list, its
 * position in the list, or a child of the same parent.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Correlator {
    public static class FrameworkElementExtension {
        public static ListViewItem GetListViewItem(this FrameworkElement control) {
            // Climbs the TemplatedParent links and returns null when no ListViewItem is above the
            // control.
            FrameworkElement parent = control.TemplatedParent as FrameworkElement;
            while (parent != null && !(parent is ListViewItem)) {
                parent = parent.TemplatedParent as FrameworkElement;
            }
            return parent as ListViewItem;
        }

        public static DependencyObject Sibling(this FrameworkElement control, int index) {
            // index is an absolute position among the parent's visual children, not an offset, so
            // it can return the control itself.
            return VisualTreeHelper.GetChild(VisualTreeHelper.GetParent(control), index);
        }

        public static ListView GetListView(this ListViewItem item) {
            return ItemsControl.ItemsControlFromItemContainer(item) as ListView;
        }

        public static ListView GetListView(this FrameworkElement control) {
            return ItemsControl.ItemsControlFromItemContainer(control.GetListViewItem()) as ListView;
        }

        public static int GetIndex(this FrameworkElement control) {
            // The position of the control's row within its ListView.
            return control.GetListView().ItemContainerGenerator.IndexFromContainer(control.GetListViewItem());
        }

        public static List<T> ToList<T>(this System.Collections.ObjectModel.ObservableCollection<T> collection) {
            // Copies the items into a new list, a snapshot that later changes to the collection do
            // not affect.
            List<T> list = new List<T>();
            foreach (T item in collection) {
                list.Add(item);
            }
            return list;
        }
    }
}
