// Stand-in for Silverlight's controls and SDK controls (System.Windows.Controls): the elements that
// the project's XAML and C# use, with the properties they set. Items controls make their items
// from ItemsSource and keep up with its changes; nothing is laid out or drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}

namespace System.Windows
{
    public class DataTemplate
    {
        internal XElement Xaml;
        internal object Component;

        public DependencyObject LoadContent()
        {
            return (DependencyObject)new XamlLoader(Component).Build(Xaml, null);
        }
    }

    public class HierarchicalDataTemplate : DataTemplate
    {
        public Binding ItemsSource { get; set; }
    }
}

namespace System.Windows.Controls
{
    public enum Orientation
    {
        Vertical,
        Horizontal
    }

    public class Control : FrameworkElement
    {
        public HorizontalAlignment HorizontalContentAlignment { get; set; }
    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get { return content; }
            set { SetChild(ref content, value); }
        }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return content is UIElement ? new[] { (UIElement)content } : Enumerable.Empty<UIElement>(); }
        }
    }

    public class UserControl : ContentControl
    {
    }

    public class ContentPresenter : ContentControl
    {
    }

    public class Button : ContentControl
    {
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }

        public event RoutedEventHandler Click;

        /// <summary>
        /// Host hook: a click from the plug-in; Click runs, then the command when it can execute.
        /// </summary>
        public void RaiseClick()
        {
            Application.Guard(() =>
            {
                if (Click != null)
                {
                    Click(this, new RoutedEventArgs { OriginalSource = this });
                }
                // The command is asked only at click time. Silverlight's ButtonBase also follows
                // CanExecuteChanged and stays disabled while CanExecute is false, which this stub
                // does not do.
                if (Command != null && Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            });
        }
    }

    public class ChildWindow : ContentControl
    {
        /// <summary>
        /// Host hook: the windows that the plug-in shows over the page.
        /// </summary>
        public static readonly List<ChildWindow> OpenWindows = new List<ChildWindow>();

        private bool? dialogResult;

        /// <summary>
        /// Setting it closes the window.
        /// </summary>
        public bool? DialogResult
        {
            get { return dialogResult; }
            // Setting DialogResult here only takes the window out of OpenWindows. Silverlight's
            // ChildWindow also raises Closing and Closed, events this stub does not declare.
            set
            {
                dialogResult = value;
                OpenWindows.Remove(this);
            }
        }

        public void Show()
        {
            OpenWindows.Add(this);
            RaiseLoaded();
        }
    }

    public class TabItem : ContentControl
    {
        private object header;

        public object Header
        {
            get { return header; }
            set { SetChild(ref header, value); }
        }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return (header is UIElement ? new[] { (UIElement)header } : Enumerable.Empty<UIElement>()).Concat(base.LogicalChildren); }
        }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; private set; }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return Children; }
        }
    }

    public class UIElementCollection : Collection<UIElement>
    {
        private readonly FrameworkElement owner;

        internal UIElementCollection(FrameworkElement owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Only insertion attaches a child. Here, removing a child leaves its Parent set, and a
        /// child set by index is never attached. Silverlight's UIElementCollection updates the
        /// parent in both cases.
        /// </summary>
        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            owner.Replace(null, item);
        }
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class TextBox : Control
    {
        /// <summary>
        /// Text is a plain property that never raises Changed, so a TwoWay binding on it never
        /// writes back here. In Silverlight, TextBox.Text writes back when the box loses focus.
        /// </summary>
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
        public Uri Source { get; set; }
    }

    public class Border : FrameworkElement
    {
        public Thickness BorderThickness { get; set; }
    }

    public class ItemsControl : Control
    {
        private IEnumerable itemsSource;
        private DataTemplate itemTemplate;
        internal List<UIElement> Containers = new List<UIElement>();

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                if (itemsSource == value)
                {
                    return;
                }
                if (itemsSource is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged)itemsSource).CollectionChanged -= ItemsSource_CollectionChanged;
                }
                itemsSource = value;
                if (itemsSource is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged)itemsSource).CollectionChanged += ItemsSource_CollectionChanged;
                }
                Regenerate();
            }
        }

        public DataTemplate ItemTemplate
        {
            get { return itemTemplate; }
            set
            {
                itemTemplate = value;
                Regenerate();
            }
        }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return Containers; }
        }

        /// <summary>
        /// An item that is an element is its own container; any other item gets the template's
        /// content with the item as its DataContext.
        /// </summary>
        internal virtual UIElement CreateContainer(object item)
        {
            if (item is UIElement)
            {
                return (UIElement)item;
            }
            // The template's content itself becomes the container here, while Silverlight's
            // ItemsControl wraps each item in a ContentPresenter.
            var container = (FrameworkElement)ItemTemplate.LoadContent();
            container.DataContext = item;
            return container;
        }

        internal virtual void OnItemsChanged()
        {
        }

        private void ItemsSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any collection change rebuilds every container here. Silverlight's ItemsControl adds
            // or removes only the affected ones.
            Regenerate();
        }

        private void Regenerate()
        {
            foreach (UIElement container in Containers)
            {
                Replace(container, null);
            }
            Containers = itemsSource == null ? new List<UIElement>() : itemsSource.Cast<object>().Select(CreateContainer).ToList();
            foreach (UIElement container in Containers)
            {
                Replace(null, container);
            }
            OnItemsChanged();
        }
    }

    public class TabControl : ItemsControl
    {
        private object selectedItem;

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (selectedItem == value)
                {
                    return;
                }
                selectedItem = value;
                // Changing the selection only notifies bindings here. Silverlight's TabControl
                // also raises SelectionChanged, which this stub does not declare.
                Notify("SelectedItem");
            }
        }

        /// <summary>
        /// When the selected tab goes, the first one left is selected.
        /// </summary>
        internal override void OnItemsChanged()
        {
            if (!Containers.Contains(selectedItem as UIElement))
            {
                SelectedItem = Containers.FirstOrDefault();
            }
        }
    }

    public class TreeView : ItemsControl
    {
        private TreeViewItem selected;

        public event RoutedPropertyChangedEventHandler<object> SelectedItemChanged;

        internal override UIElement CreateContainer(object item)
        {
            return TreeViewItem.For(item, ItemTemplate);
        }

        internal void Select(TreeViewItem item)
        {
            if (selected != null && selected != item)
            {
                selected.IsSelected = false;
            }
            selected = item;
            Application.Guard(() =>
            {
                if (SelectedItemChanged != null)
                {
                    SelectedItemChanged(this, new RoutedPropertyChangedEventArgs<object>(item.DataContext) { OriginalSource = this });
                }
            });
        }
    }

    public class TreeViewItem : ItemsControl
    {
        private object header;
        private bool isSelected;

        public object Header
        {
            get { return header; }
            set { SetChild(ref header, value); }
        }

        /// <summary>
        /// Selecting a node raises its tree's SelectedItemChanged with the node's item.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value)
                {
                    return;
                }
                isSelected = value;
                if (value)
                {
                    DependencyObject tree = Parent;
                    while (!(tree is TreeView))
                    {
                        tree = ((FrameworkElement)tree).Parent;
                    }
                    ((TreeView)tree).Select(this);
                }
            }
        }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return (header is UIElement ? new[] { (UIElement)header } : Enumerable.Empty<UIElement>()).Concat(Containers); }
        }

        internal override UIElement CreateContainer(object item)
        {
            return For(item, ItemTemplate);
        }

        /// <summary>
        /// A node for the item: the template's content as its header, and its own items from the
        /// HierarchicalDataTemplate's ItemsSource.
        /// </summary>
        internal static TreeViewItem For(object item, DataTemplate template)
        {
            var node = new TreeViewItem { DataContext = item, ItemTemplate = template };
            node.Header = template == null ? item : template.LoadContent();
            var hierarchical = template as HierarchicalDataTemplate;
            if (hierarchical != null && hierarchical.ItemsSource != null)
            {
                node.SetBinding("ItemsSource", hierarchical.ItemsSource);
            }
            return node;
        }
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        internal SelectionChangedEventArgs(IList addedItems)
        {
            AddedItems = addedItems;
        }

        /// <summary>
        /// Only the added items are carried. Silverlight's SelectionChangedEventArgs also has
        /// RemovedItems.
        /// </summary>
        public IList AddedItems { get; private set; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class DataGrid : Control
    {
        public DataGrid()
        {
            SelectedItems = new SelectedItemCollection(this);
        }

        /// <summary>
        /// ItemsSource is only stored and no rows are made from it, whereas Silverlight's DataGrid
        /// generates a row for each item.
        /// </summary>
        public IEnumerable ItemsSource { get; set; }

        public IList SelectedItems { get; private set; }

        /// <summary>
        /// Selecting a row raises SelectionChanged with it; selecting the selected row does nothing.
        /// </summary>
        public object SelectedItem
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0] : null; }
            set { ((SelectedItemCollection)SelectedItems).Select(value); }
        }

        public event SelectionChangedEventHandler SelectionChanged;

        internal void OnSelectionChanged(IList addedItems)
        {
            Application.Guard(() =>
            {
                if (SelectionChanged != null)
                {
                    SelectionChanged(this, new SelectionChangedEventArgs(addedItems) { OriginalSource = this });
                }
            });
        }
    }

    internal class SelectedItemCollection : Collection<object>
    {
        private readonly DataGrid owner;

        internal SelectedItemCollection(DataGrid owner)
        {
            this.owner = owner;
        }

        protected override void ClearItems()
        {
            bool hadItems = Count > 0;
            base.ClearItems();
            if (hadItems)
            {
                owner.OnSelectionChanged(new object[0]);
            }
        }

        internal void Select(object item)
        {
            if (Count == 1 && this[0] == item)
            {
                return;
            }
            Items.Clear();
            if (item != null)
            {
                Items.Add(item);
            }
            owner.OnSelectionChanged(item == null ? new object[0] : new[] { item });
        }
    }
}
