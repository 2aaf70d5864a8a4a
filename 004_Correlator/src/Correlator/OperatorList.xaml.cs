/*
 * Acts as the drag source for argument bindings. Pressing on an argument's text block and moving
 * past the system drag distance starts a drag that carries a BindingElement under the "Argument"
 * format. BindingList completes the drag by setting the target. BindingArgument reads its index,
 * type and owning list live from the text block's place in the visual tree.
 */
using Library;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Correlator {
    /// <summary>
    /// Interaction logic for OperatorList.xaml
    /// </summary>
    public partial class OperatorList : UserControl {

        private Point startPoint;

        public OperatorList() {
            InitializeComponent();
        }

        /// <summary>
        /// The selected value of the agents box, as text.
        /// </summary>
        public string playerConstant { get { return agents.SelectedValue.ToString(); } }

        private void ListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Records the press point in window coordinates for PreviewMouseMove, and clears the
            // selection.
            startPoint = e.GetPosition(null);
            list.SelectedItem = null;
        }

        private void ListView_DragLeave(object sender, DragEventArgs e) {
            // Turns the drag effect to None when the data has no "Argument" format.
            if (!e.Data.GetDataPresent("Argument")) {
                e.Effects = DragDropEffects.None;
            }
        }

        private void ListView_PreviewMouseMove(object sender, MouseEventArgs e) {
            Point mousePos = e.GetPosition(null);
            Vector diff = startPoint - mousePos;

            if (e.LeftButton == MouseButtonState.Pressed &&
                (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)) {
                TextBlock text = e.OriginalSource as TextBlock;
                if (text != null) {
                    BindingElement element = new BindingElement(text);
                    DataObject dragData = new DataObject("Argument", element);
                    // DoDragDrop blocks until the data is dropped or the drag is cancelled; the
                    // list that holds the text block is the drag source.
                    DragDrop.DoDragDrop(element.source.list, dragData, DragDropEffects.Move);
                }
            }
        }
    }

    /// <summary>
    /// Pairs the text block captured at drag start with the one it is dropped on.
    /// </summary>
    public class BindingElement {
        public BindingArgument source { get; private set; }

        public TargetBindingArgument target { get; private set; }

        public BindingElement(TextBlock text) {
            source = new BindingArgument(text);
        }

        public void SetTarget(TextBlock targetText){
            target = new TargetBindingArgument(targetText);
        }

        internal void Color() {
            // Gives the target the source's background color.
            target.background = source.background;
        }
    }
    
    public class BindingArgument {
        /// <summary>
        /// Recomputed on each read from the text block's current row position.
        /// </summary>
        public int index { get { return text.GetIndex(); } }
        public TextBlock text { get; private set; }
        public SolidColorBrush background { get { return (SolidColorBrush)text.Background; } set { text.Background = value; } }
        protected Argument argument;
        /// <summary>
        /// Read once from the row's ColoredArgument, then cached.
        /// </summary>
        public Argument data { get { return argument ?? (argument = (text.GetListViewItem().DataContext as ColoredArgument).argument); } }
        public ListView list { get { return text.GetListView(); } }

        public BindingArgument(TextBlock text) {
            this.text = text;
        }
    }

    public class TargetBindingArgument : BindingArgument {
        /// <summary>
        /// The argument list's DataContext is the step row's ColoredUAction.
        /// </summary>
        public UAction action { get { return (list.DataContext as ColoredUAction).uaction; } }

        public TargetBindingArgument(TextBlock text) : base(text) {
            
        }
    }
}
