/*
 * Hosts the step list of a binding. MicroActions dropped in with the "Action" format become
 * ColoredUAction rows in the observable actions collection behind the list. Arguments dragged from
 * the operator list with the "Argument" format are bound onto a step argument when their types
 * match. A step argument can instead be bound to a constant through its combo box. Rows can be
 * reordered or deleted, and one of them is kept as the single checked primary. Owners hear of
 * drops, deletes and reorders through the three events, and Load rebuilds the rows from saved
 * steps.
 */
using Library;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Correlator {
    /// <summary>
    /// Interaction logic for BindingList.xaml
    /// </summary>
    public partial class BindingList : UserControl {
        public delegate void ActionEventDelegate(UAction action);
        /// <summary>
        /// Raised with the new step's UAction once it has been appended to actions.
        /// </summary>
        public event ActionEventDelegate OnActionDrop;
        /// <summary>
        /// Raised before the row is removed, with the step that is being deleted.
        /// </summary>
        public event ActionEventDelegate OnActionDelete;
        public delegate void ReOrderEventDelegate(IEnumerable<UAction> uactions);
        /// <summary>
        /// Raised after each move, with every step in its new order, first to last.
        /// </summary>
        public event ReOrderEventDelegate OnReOrder;

        TypeCollection collection;
        /// <summary>
        /// Serves as list.ItemsSource, so adding, removing or moving items here updates the view;
        /// the row order is the step order that OnReOrder reports.
        /// </summary>
        public ObservableCollection<ColoredUAction> actions;

        public BindingList() {
            InitializeComponent();
            actions = new ObservableCollection<ColoredUAction>();
            this.list.ItemsSource = actions;
        }
        public void Set(TypeCollection collection) {
            this.collection = collection;
        }

        private void list_DragEnter(object sender, DragEventArgs e) {
            // The step list refuses data without the "Action" format, and refuses drags whose
            // source is the list itself.
            if(!e.Data.GetDataPresent("Action") || sender == e.Source) {
                e.Effects = DragDropEffects.None;
            }
        }

        private void ListView_DragEnter(object sender, DragEventArgs e) {
            // Argument lists inside the rows accept only "Argument" drags that come from outside
            // themselves.
            if (!e.Data.GetDataPresent("Argument") || sender == e.Source) {
                e.Effects = DragDropEffects.None;
            }
        }

        private void list_Drop(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent("Action")) {
                ColoredUAction action = new ColoredUAction(e.Data.GetData("Action") as MicroAction);
                actions.Add(action);
                if (OnActionDrop != null) OnActionDrop(action.uaction);
                // The first step dropped into an empty list becomes primary, but this is set only
                // after the OnActionDrop handlers have run.
                if(actions.Count == 1) {
                    action.primary = true;
                }
            }
        }

        private void Unbind(object sender, RoutedEventArgs e) {

        }

        /// <summary>
        /// Rebuilds all rows from saved steps. Arguments bound to an operator index take the color
        /// of that argument in macro.
        /// </summary>
        internal void Load(ColoredAction macro, List<UAction> steps) {
            actions.Clear();
            foreach(UAction step in steps){
                actions.Add(new ColoredUAction(macro, step));
            }
        }

        private void Delete(object sender, RoutedEventArgs e) {
            // The menu item leads to its enclosing ListViewItem, whose DataContext is the row;
            // owners are told before the row leaves actions.
            ColoredUAction action = (e.OriginalSource as MenuItem).GetListViewItem().DataContext as ColoredUAction;
            if (OnActionDelete != null) OnActionDelete(action.uaction);
            this.actions.Remove(action);
        }

        /// <summary>
        /// Completes a drag that started in OperatorList by binding the dragged operator argument
        /// onto the step argument under the drop point.
        /// </summary>
        private void ListView_Drop(object sender, DragEventArgs e) {
            TextBlock block = e.OriginalSource as TextBlock;
            if (e.Data.GetDataPresent("Argument") && block != null) {
                // Child 1 of the text block's parent is the constant combo box (see
                // Constant_Click). While it is hidden, the argument has no constant and may take a
                // binding.
                if(block.Sibling(1).GetValue(TextBlock.VisibilityProperty).Equals(Visibility.Hidden)) {
                    BindingElement element = e.Data.GetData("Argument") as BindingElement;
                    element.SetTarget(block);
                    // source.data and target.data are the Arguments behind the two text blocks. On
                    // a match, the target takes the source's color and the step argument is bound
                    // to the source's position; dropping the operator's third argument binds index
                    // 2.
                    if (element.source.data.Matches(element.target.data)) {
                        element.Color();
                        element.target.action[element.target.index].Binding(element.source.index);
                    } else {
                        MessageBox.Show("Types do not match", "Error");
                    }
                } else {
                    MessageBox.Show("If you want to change the argument type, you must delete the action.");
                }
            }
        }

        /// <summary>
        /// Works like the other Load, but every row gets a header built only from a name string.
        /// </summary>
        internal void Load(string input, List<UAction> steps) {
            actions.Clear();
            foreach (UAction step in steps) {
                actions.Add(new ColoredUAction(new ColoredAction(input), step));
            }
        }

        private void Primary_Checked(object sender, RoutedEventArgs e) {
            // Clears primary on every row except the one whose box was checked. The refresh is
            // needed because ColoredUAction raises no change notifications, so the checkboxes
            // re-read their values only then.
            foreach(ColoredUAction action in list.Items) {
                if (!action.Equals((e.OriginalSource as CheckBox).GetListViewItem().DataContext as ColoredUAction)) {
                    action.primary = false;
                }
            }
            list.Items.Refresh();
        }

        /// <summary>
        /// Switches an argument to a constant. The combo box (child 1) is shown with its first
        /// constant selected, the button is hidden, the label (child 0) turns light green, and the
        /// step argument at the combo's row position is bound to that constant's text.
        /// </summary>
        private void Constant_Click(object sender, RoutedEventArgs e) {
            ComboBox box = (e.OriginalSource as Button).Sibling(1) as ComboBox;
            box.Visibility = Visibility.Visible;
            box.SelectedIndex = 0;
            (e.OriginalSource as Button).Visibility = Visibility.Hidden;
            (box.Sibling(0) as TextBlock).SetValue(TextBlock.BackgroundProperty, Brushes.LightGreen);
            (box.GetListViewItem().DataContext as ColoredUAction)?.uaction[box.GetIndex()].Binding(box.SelectedValue.ToString());
        }

        private void Push_Up(object sender, RoutedEventArgs e) {
            // index is the row's position, so the first row cannot move up. Removing first leaves
            // index - 1 still pointing at the predecessor for the insert.
            int index = (e.OriginalSource as Button).GetIndex();
            if(index > 0) {
                var item = actions[index];
                actions.Remove(item);
                actions.Insert(index - 1, item);
                if (OnReOrder != null) OnReOrder(actions.ToList().Select(z => z.uaction));
            }
        }

        private void Push_Down(object sender, RoutedEventArgs e) {
            int index = (e.OriginalSource as Button).GetIndex();
            // The last row cannot move down. A second copy is inserted two places ahead and the
            // original is then removed: with index 0, [A,B,C] becomes [A,B,A,C] and then [B,A,C].
            if (index < actions.Count -1) {
                var item = actions[index];
                actions.Insert(index + 2, item);
                actions.RemoveAt(index);
                if (OnReOrder != null) OnReOrder(actions.ToList().Select(z => z.uaction));
            }
        }

        private void ConstantSelected(object sender, SelectionChangedEventArgs e) {
            ComboBox box = e.OriginalSource as ComboBox;
            // A cleared selection falls back to the first entry, so SelectedValue has a value
            // before the argument is rebound.
            if(box.SelectedIndex == -1) {
                box.SelectedIndex = 0;
            }
            (box.GetListView().DataContext as ColoredUAction)?.uaction[box.GetIndex()].Binding(box.SelectedValue.ToString());
        }

        /// <summary>
        /// Checks the box again at once, so the primary row changes only when another row is
        /// checked.
        /// </summary>
        private void Primary_Unchecked(object sender, RoutedEventArgs e) {
            (e.OriginalSource as CheckBox).IsChecked = true;
        }
    }
}
