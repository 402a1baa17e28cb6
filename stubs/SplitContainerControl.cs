// Stand-in for the split container control of a commercial controls suite, which cannot be had here:
// a WinForms SplitContainer with the members the designer file sets.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The panel that hides when the container is collapsed.
    /// </summary>
    public enum SplitCollapsePanel { None, Panel1, Panel2 }

    /// <summary>
    /// The panel that keeps its size when the container resizes.
    /// </summary>
    public enum SplitFixedPanel { None, Panel1, Panel2 }

    /// <summary>
    /// A split container with a collapsible panel and a fixed panel size.
    /// </summary>
    public class SplitContainerControl : SplitContainer
    {
        private bool _collapsed;
        private SplitCollapsePanel _collapsePanel;
        private int _splitterPosition;

        /// <summary>
        /// Gets or sets whether the collapse panel is hidden.
        /// </summary>
        public bool Collapsed
        {
            get { return _collapsed; }
            set { _collapsed = value; ApplyLayout(); }
        }

        /// <summary>
        /// Gets or sets the panel that hides when collapsed.
        /// </summary>
        public SplitCollapsePanel CollapsePanel
        {
            get { return _collapsePanel; }
            set { _collapsePanel = value; ApplyLayout(); }
        }

        /// <summary>
        /// Gets or sets the panel that keeps its size.
        /// </summary>
        public new SplitFixedPanel FixedPanel
        {
            get { return (SplitFixedPanel)base.FixedPanel; }
            set { base.FixedPanel = (System.Windows.Forms.FixedPanel)value; ApplyLayout(); }
        }

        /// <summary>
        /// Gets or sets whether the panels sit side by side (false stacks Panel1 over Panel2).
        /// </summary>
        public bool Horizontal
        {
            get { return Orientation == Orientation.Vertical; }
            set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; ApplyLayout(); }
        }

        /// <summary>
        /// Gets or sets the size of the fixed panel (Panel1 when none is fixed).
        /// </summary>
        public int SplitterPosition
        {
            get { return _splitterPosition; }
            set { _splitterPosition = value; ApplyLayout(); }
        }

        /// <summary>
        /// Re-applies the splitter position for the new size.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplyLayout();
        }

        private void ApplyLayout()
        {
            Panel1Collapsed = _collapsed && _collapsePanel == SplitCollapsePanel.Panel1;
            Panel2Collapsed = _collapsed && _collapsePanel == SplitCollapsePanel.Panel2;
            int total = Horizontal ? Width : Height;
            int distance = FixedPanel == SplitFixedPanel.Panel2 ? total - SplitterWidth - _splitterPosition : _splitterPosition;
            int max = total - SplitterWidth - Panel2MinSize;
            if (max >= Panel1MinSize)
            {
                SplitterDistance = Math.Max(Panel1MinSize, Math.Min(max, distance));
            }
        }
    }
}
