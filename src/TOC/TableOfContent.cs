/*
 * A WinForms control that shows a list of style entries as a three-level check-box tree: group
 * nodes tagged with the group name, entry nodes tagged with the entry, and legend nodes tagged
 * with each symbology category. UpdateContent rebuilds the whole tree from StyleAppeareanceList.
 * Checks, renames and colour picks in the tree write back into the entries and raise
 * OnAppearanceChanged. Remove and move change the list first, then rebuild the tree and raise
 * their own events. The _updating flag is shared by the rebuild and the check handler, so check
 * changes made by code are not treated as user changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANNOLOR.Chart.TOC.Interface;
using LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface;

namespace LANNOLOR.Chart.TOC.GUI
{
    /// <summary>
    /// A table of contents: layer entries in groups, with their legends, over a tree with check boxes.
    /// </summary>
    public class TableOfContent : UserControl
    {
        private readonly TreeView _tree = new TreeView();
        private readonly ToolStripMenuItem _menuTarget = new ToolStripMenuItem();
        /// <summary>
        /// True while code sets Checked on nodes, so Tree_AfterCheck returns early for those events
        /// instead of writing Visible or raising events.
        /// </summary>
        private bool _updating;

        /// <summary>
        /// Raised when an entry's visibility, title or colour changes.
        /// </summary>
        public event EventHandler<TocEventArgs> OnAppearanceChanged;

        /// <summary>
        /// Raised when an entry is removed; the sender is the entry.
        /// </summary>
        public event EventHandler OnStyleRemoved;

        /// <summary>
        /// Raised when something is dropped on the tree.
        /// </summary>
        public event DragEventHandler OnDroppedObject;

        /// <summary>
        /// Raised when the order of the entries changes.
        /// </summary>
        public event EventHandler OnSequenceChanged;

        /// <summary>
        /// Raised when the target menu item is chosen; the sender is the selected entry.
        /// </summary>
        public event EventHandler OnAddItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableOfContent"/> class.
        /// </summary>
        public TableOfContent()
        {
            _tree.Name = "treeView";
            _tree.Dock = DockStyle.Fill;
            _tree.CheckBoxes = true;
            _tree.LabelEdit = true;
            _tree.HideSelection = false;
            _tree.AllowDrop = true;
            _tree.AfterCheck += Tree_AfterCheck;
            // Only entry nodes can be renamed; group nodes (string tag) and legend nodes (category
            // tag) cancel the edit.
            _tree.BeforeLabelEdit += (s, e) => e.CancelEdit = !(e.Node.Tag is IStyleAppearance);
            _tree.AfterLabelEdit += Tree_AfterLabelEdit;
            _tree.NodeMouseDoubleClick += Tree_NodeMouseDoubleClick;
            _tree.NodeMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Without this, the context menu would act on whichever node was selected
                    // before the right click.
                    _tree.SelectedNode = e.Node;
                }
            };
            _tree.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Delete)
                {
                    RemoveCurrent();
                }
            };
            // Any non-null data is accepted as a copy; what to do with it is left entirely to
            // OnDroppedObject handlers.
            _tree.DragEnter += (s, e) => e.Effect = e.Data != null ? DragDropEffects.Copy : DragDropEffects.None;
            _tree.DragDrop += (s, e) => OnDroppedObject?.Invoke(s, e);

            var menu = new ContextMenuStrip();
            menu.Items.Add(NewItem("menuRemove", "Remove", (s, e) => RemoveCurrent()));
            menu.Items.Add(NewItem("menuMoveUp", "Move up", (s, e) => MoveCurrent(-1)));
            menu.Items.Add(NewItem("menuMoveDown", "Move down", (s, e) => MoveCurrent(1)));
            _menuTarget.Name = "menuTarget";
            _menuTarget.Click += (s, e) =>
            {
                var entry = StyleAppeareanceCurrent;
                if (entry != null)
                {
                    OnAddItem?.Invoke(entry, EventArgs.Empty);
                }
            };
            menu.Items.Add(_menuTarget);
            _tree.ContextMenuStrip = menu;
            Controls.Add(_tree);
        }

        /// <summary>
        /// Gets or sets the entries, index 0 on top.
        /// </summary>
        public List<IStyleAppearance> StyleAppeareanceList { get; set; } = new List<IStyleAppearance>();

        /// <summary>
        /// Gets the selected entry, or null when a group or nothing is selected.
        /// </summary>
        public IStyleAppearance StyleAppeareanceCurrent
        {
            get
            {
                var node = _tree.SelectedNode;
                // A selected legend node resolves to its owning entry; a group node's string tag
                // fails the cast below and gives null.
                if (node != null && node.Tag is ISymbologyCategorySetting)
                {
                    node = node.Parent;
                }
                return node == null ? null : node.Tag as IStyleAppearance;
            }
        }

        /// <summary>
        /// Gets or sets the text of the menu item that raises <see cref="OnAddItem"/>.
        /// </summary>
        public string TargetItemTitle
        {
            get { return _menuTarget.Text; }
            set { _menuTarget.Text = value; }
        }

        /// <summary>
        /// Rebuilds the tree from <see cref="StyleAppeareanceList"/>.
        /// </summary>
        public void UpdateContent()
        {
            _updating = true;
            _tree.BeginUpdate();
            _tree.Nodes.Clear();
            foreach (var entry in StyleAppeareanceList)
            {
                // Groups are matched by tag equality, so entries with the same group name share
                // one group even when not adjacent. For list [A1, B1, A2], group A holds A1 and
                // A2. Null group names all match each other and share one untitled group.
                var group = _tree.Nodes.Cast<TreeNode>().FirstOrDefault(n => Equals(n.Tag, entry.TocGroupName));
                if (group == null)
                {
                    group = _tree.Nodes.Add(entry.TocGroupName ?? string.Empty);
                    group.Tag = entry.TocGroupName;
                }
                var node = group.Nodes.Add(entry.Title ?? string.Empty);
                node.Tag = entry;
                node.Checked = entry.Visible;
                // A group starts unchecked and becomes checked if any of its entries is visible.
                group.Checked |= entry.Visible;
                if (entry.MapSuiteSymbology != null)
                {
                    foreach (var category in entry.MapSuiteSymbology.SpecifiedSymbols)
                    {
                        var legend = node.Nodes.Add(category.Description ?? string.Empty);
                        legend.Tag = category;
                        // The legend text colour shows the category's fill colour;
                        // Tree_NodeMouseDoubleClick keeps the two in step.
                        legend.ForeColor = category.SymbolFeature.FillColor;
                    }
                }
            }
            _tree.ExpandAll();
            _tree.EndUpdate();
            _updating = false;
        }

        private static ToolStripMenuItem NewItem(string name, string text, EventHandler click)
        {
            var item = new ToolStripMenuItem(text) { Name = name };
            item.Click += click;
            return item;
        }

        private void Tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_updating)
            {
                return;
            }
            // Set before changing other nodes so the nested AfterCheck events they cause are
            // ignored.
            _updating = true;
            var entry = e.Node.Tag as IStyleAppearance;
            if (entry != null)
            {
                entry.Visible = e.Node.Checked;
                // Keeps the group checked exactly when at least one sibling entry is checked. The
                // flag is cleared before raising, so handlers may call UpdateContent.
                e.Node.Parent.Checked = e.Node.Parent.Nodes.Cast<TreeNode>().Any(n => n.Checked);
                _updating = false;
                OnAppearanceChanged?.Invoke(entry, new TocEventArgs(Trigger.VisibilityChanged));
                return;
            }
            var entries = new List<IStyleAppearance>();
            // Reached for group and legend nodes. A group check cascades to every entry below it;
            // a legend check changes nothing and raises nothing.
            if (!(e.Node.Tag is ISymbologyCategorySetting))
            {
                foreach (TreeNode node in e.Node.Nodes)
                {
                    node.Checked = e.Node.Checked;
                    entries.Add((IStyleAppearance)node.Tag);
                    // Visible is set here directly because the child's own AfterCheck is
                    // suppressed by _updating; the event sender is then the list of changed
                    // entries.
                    entries[entries.Count - 1].Visible = e.Node.Checked;
                }
            }
            _updating = false;
            if (entries.Count > 0)
            {
                OnAppearanceChanged?.Invoke(entries, new TocEventArgs(Trigger.VisibilityChanged));
            }
        }

        private void Tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            var entry = e.Node.Tag as IStyleAppearance;
            // Label is null when the edit is cancelled or the text is left unchanged.
            if (entry == null || e.Label == null)
            {
                return;
            }
            entry.Title = e.Label;
            OnAppearanceChanged?.Invoke(entry, new TocEventArgs(Trigger.AliasChanged));
        }

        private void Tree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            var category = e.Node.Tag as ISymbologyCategorySetting;
            if (category == null)
            {
                return;
            }
            using (var dialog = new ColorDialog { Color = category.SymbolFeature.FillColor })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                category.SymbolFeature.FillColor = dialog.Color;
            }
            e.Node.ForeColor = category.SymbolFeature.FillColor;
            // The sender is the entry that owns the category, not the category itself.
            OnAppearanceChanged?.Invoke(e.Node.Parent.Tag, new TocEventArgs(Trigger.ColorChanged));
        }

        private void RemoveCurrent()
        {
            var entry = StyleAppeareanceCurrent;
            if (entry == null || !entry.AllowRemoveFromToc)
            {
                return;
            }
            StyleAppeareanceList.Remove(entry);
            // The tree is rebuilt before the event so handlers see a tree that matches the list;
            // the removed entry is passed as sender.
            UpdateContent();
            OnStyleRemoved?.Invoke(entry, EventArgs.Empty);
        }

        private void MoveCurrent(int step)
        {
            var entry = StyleAppeareanceCurrent;
            var index = StyleAppeareanceList.IndexOf(entry);
            var other = index + step;
            // A null entry gives index -1 and is rejected here; steps past either end of the list
            // are also ignored.
            if (entry == null || other < 0 || other >= StyleAppeareanceList.Count)
            {
                return;
            }
            // This swaps neighbours in the list, not in the tree. For [A1, B1, A2], moving A2 up
            // gives [A1, A2, B1], and the tree looks the same because groups collect entries
            // regardless of list position.
            StyleAppeareanceList[index] = StyleAppeareanceList[other];
            StyleAppeareanceList[other] = entry;
            UpdateContent();
            // Nodes.Clear in UpdateContent drops the selection, so the moved entry's node is found
            // again by reference and reselected, letting repeated moves continue.
            _tree.SelectedNode = _tree.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>())
                .First(n => n.Tag == entry);
            OnSequenceChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
