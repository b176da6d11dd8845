// Stand-in (not the vendor's code) for the WinForms view and overview controls of the diagram control
// library: a scrollable control that paints a Diagram and turns mouse and keys into its events.
// Written from the FMEA forms' calls (frmETA*, frmFTA, frmFTAForm.Designer).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MindFusion.Diagramming.Actions;

namespace MindFusion.Diagramming.Actions
{
    /// <summary>What a mouse drag in the view is doing.</summary>
    internal enum MouseAction { None, Move, Link, Pan }
}

namespace MindFusion.Diagramming.WinForms
{
    public delegate void InPlaceEditEventHandler(object sender, InPlaceEditEventArgs e);

    public class InPlaceEditEventArgs : EventArgs
    {
        public InPlaceEditEventArgs(DiagramNode node, Control editControl) { Node = node; EditControl = editControl; }
        public DiagramNode Node { get; private set; }
        /// <summary>The text box over the node; its Text becomes the node's text when the edit is accepted.</summary>
        public Control EditControl { get; private set; }
    }

    /// <summary>Shows a Diagram. Left click selects (raising NodeSelected, then NodeClicked/LinkClicked or
    /// Clicked on empty space); dragging a selected node moves it (NodeModifying, NodeModified); with
    /// Behavior.LinkShapes dragging from an unselected node to another draws a link (LinkCreated);
    /// double click raises NodeDoubleClicked and, with AllowInplaceEdit, edits the text; Delete removes
    /// the selection (NodeDeleting/NodeDeleted, LinkDeleting); a right drag pans when RightButtonActions is Pan.</summary>
    public class DiagramView : UserControl
    {
        Diagram diagram;
        float dpi = 96;
        MouseAction action;
        MouseButtons button;
        Point downAt, lastAt;
        PointF lastDoc;
        bool dragged;
        DiagramNode hitNode;
        DiagramLink hitLink;
        ShapeNode editNode;
        TextBox editBox;
        readonly ToolTip tip = new ToolTip();
        DiagramItem hover;

        public DiagramView()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            AutoScroll = true;
            BackColor = Color.White;
        }

        public Diagram Diagram
        {
            get { return diagram; }
            set
            {
                if (diagram != null) diagram.Changed -= DiagramChanged;
                diagram = value;
                if (diagram != null) diagram.Changed += DiagramChanged;
                DiagramChanged(null, EventArgs.Empty);
            }
        }

        public bool AllowInplaceEdit { get; set; }
        public bool InplaceEditAcceptOnEnter { get; set; } = true;
        public bool InplaceEditCancelOnEsc { get; set; } = true;
        public Font InplaceEditFont { get; set; }
        /// <summary>
        /// Only LinkShapes is acted on here; no value creates new nodes on a drag over empty space,
        /// as DrawShapes does in the real view.
        /// </summary>
        public Behavior Behavior { get; set; }
        /// <summary>Selected items always show square handles.</summary>
        public HandlesStyle ControlHandlesStyle { get; set; }
        /// <summary>No hosted controls are modelled, so this has no effect.</summary>
        public ControlMouseAction ControlMouseAction { get; set; }
        public DelKeyAction DelKeyAction { get; set; } = DelKeyAction.DeleteSelectedItems;
        public MouseButtonActions MiddleButtonActions { get; set; }
        public MouseButtonActions RightButtonActions { get; set; }
        /// <summary>
        /// This is stored but never read: a left drag moves a node only when the node was already
        /// selected, and the real view's choice of starting a change through automatic handles is
        /// not modelled.
        /// </summary>
        public ModificationStart ModificationStart { get; set; }
        public Cursor PointerCursor { get; set; } = Cursors.Default;
        public Cursor DrawLinkCursor { get; set; } = Cursors.Hand;

        public event InPlaceEditEventHandler EnterInplaceEditMode;
        public event InPlaceEditEventHandler LeaveInplaceEditMode;

        RectangleF Extent { get { return diagram != null ? diagram.Extent : RectangleF.Empty; } }

        /// <summary>A diagram point (millimetres) as a point of this control's client area.</summary>
        public Point DocToClient(PointF p)
        {
            // The scale is fixed at the screen's dots per inch over 25.4, with one diagram unit
            // taken as a millimetre and no zoom applied, whereas the real view also multiplies by
            // its ZoomFactor.
            RectangleF e = Extent;
            return new Point((int)Math.Round((p.X - e.X) * dpi / 25.4f) + AutoScrollPosition.X,
                (int)Math.Round((p.Y - e.Y) * dpi / 25.4f) + AutoScrollPosition.Y);
        }

        PointF ClientToDoc(Point p)
        {
            RectangleF e = Extent;
            return new PointF((p.X - AutoScrollPosition.X) * 25.4f / dpi + e.X, (p.Y - AutoScrollPosition.Y) * 25.4f / dpi + e.Y);
        }

        /// <summary>Scrolls so that the diagram point p is in the middle of the view.</summary>
        internal void ScrollTo(PointF p)
        {
            Point c = DocToClient(p);
            AutoScrollPosition = new Point(c.X - AutoScrollPosition.X - ClientSize.Width / 2, c.Y - AutoScrollPosition.Y - ClientSize.Height / 2);
            Invalidate();
        }

        void DiagramChanged(object sender, EventArgs e)
        {
            RectangleF x = Extent;
            var size = new Size((int)Math.Ceiling(x.Width * dpi / 25.4f), (int)Math.Ceiling(x.Height * dpi / 25.4f));
            if (AutoScrollMinSize != size) AutoScrollMinSize = size;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (diagram == null) return;
            Graphics g = e.Graphics;
            if (g.DpiX != dpi) { dpi = g.DpiX; DiagramChanged(null, EventArgs.Empty); }
            RectangleF x = Extent;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.ScaleTransform(dpi / 25.4f, dpi / 25.4f);
            g.TranslateTransform(AutoScrollPosition.X * 25.4f / dpi - x.X, AutoScrollPosition.Y * 25.4f / dpi - x.Y);
            diagram.Draw(g, x, true);
            if (action == MouseAction.Link && dragged)
                using (var pen = new Pen(Color.Gray, 0) { DashStyle = DashStyle.Dash })
                    g.DrawLine(pen, DiagramLink.Center(hitNode.Bounds), lastDoc);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (diagram == null) return;
            EndEdit(true);
            Focus();
            button = e.Button;
            downAt = lastAt = e.Location;
            dragged = false;
            action = MouseAction.None;
            lastDoc = ClientToDoc(e.Location);
            hitNode = diagram.NodeAt(lastDoc);
            hitLink = hitNode == null ? diagram.LinkAt(lastDoc) : null;
            if (e.Button == MouseButtons.Left)
            {
                DiagramItem hit = (DiagramItem)hitNode ?? hitLink;
                bool wasSelected = hit != null && hit.Selected;
                if (!wasSelected)
                {
                    diagram.ClearSelection();
                    if (hit != null) hit.Selected = true;
                    if (hitNode != null) diagram.OnNodeSelected(new NodeEventArgs(hitNode, e.Button, lastDoc));
                }
                if (hitNode != null)
                    action = wasSelected ? MouseAction.Move : Behavior == Behavior.LinkShapes ? MouseAction.Link : MouseAction.None;
            }
            else if ((e.Button == MouseButtons.Right ? RightButtonActions : e.Button == MouseButtons.Middle ? MiddleButtonActions : MouseButtonActions.None) == MouseButtonActions.Pan)
                action = MouseAction.Pan;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (diagram == null) return;
            PointF p = ClientToDoc(e.Location);
            if (e.Button == MouseButtons.None)
            {
                Cursor = PointerCursor ?? Cursors.Default;
                DiagramItem item = (DiagramItem)diagram.NodeAt(p) ?? diagram.LinkAt(p);
                if (item != hover) { hover = item; tip.SetToolTip(this, item != null ? item.ToolTip : null); }
                return;
            }
            if (!dragged)
            {
                if (Math.Abs(e.X - downAt.X) + Math.Abs(e.Y - downAt.Y) < 4) return;
                dragged = true;
                if (action == MouseAction.Move)
                {
                    var check = new NodeValidationEventArgs(hitNode);
                    diagram.OnNodeModifying(check);
                    if (check.Cancel) action = MouseAction.None;
                }
            }
            switch (action)
            {
                // Only moving is modelled; there are no handle hit-tests, so nodes cannot be
                // resized or links reshaped with the mouse as in the real view.
                case MouseAction.Move:
                    RectangleF b = hitNode.Bounds;
                    b.Offset(p.X - lastDoc.X, p.Y - lastDoc.Y);
                    hitNode.Bounds = b;
                    p = ClientToDoc(e.Location);
                    break;
                case MouseAction.Link:
                    Cursor = DrawLinkCursor ?? Cursors.Default;
                    Invalidate();
                    break;
                case MouseAction.Pan:
                    Point s = AutoScrollPosition;
                    AutoScrollPosition = new Point(-s.X - (e.X - lastAt.X), -s.Y - (e.Y - lastAt.Y));
                    Invalidate();
                    break;
            }
            lastAt = e.Location;
            lastDoc = p;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (diagram == null || e.Button != button) return;
            PointF p = ClientToDoc(e.Location);
            MouseAction done = action;
            action = MouseAction.None;
            Cursor = PointerCursor ?? Cursors.Default;
            if (!dragged)
            {
                if (hitNode != null) diagram.OnNodeClicked(new NodeEventArgs(hitNode, e.Button, p));
                else if (hitLink != null) diagram.OnLinkClicked(new LinkEventArgs(hitLink));
                else diagram.OnClicked(new DiagramEventArgs(p));
            }
            else if (done == MouseAction.Move) diagram.OnNodeModified(new NodeEventArgs(hitNode, e.Button, p));
            else if (done == MouseAction.Link)
            {
                DiagramNode target = diagram.NodeAt(p);
                if (target != null && target != hitNode && hitNode.AllowOutgoingLinks && target.AllowIncomingLinks &&
                    (diagram.AllowLinksRepeat || !hitNode.Outgoing.Exists(l => l.Destination == target)))
                {
                    var link = new DiagramLink(diagram, hitNode, target);
                    diagram.Links.Add(link);
                    diagram.OnLinkCreated(new LinkEventArgs(link));
                }
            }
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (diagram == null) return;
            PointF p = ClientToDoc(e.Location);
            DiagramNode node = diagram.NodeAt(p);
            if (node == null) return;
            diagram.OnNodeDoubleClicked(new NodeEventArgs(node, e.Button, p));
            if (AllowInplaceEdit && e.Button == MouseButtons.Left) BeginEdit(node as ShapeNode);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || e.KeyCode != Keys.Delete || DelKeyAction != DelKeyAction.DeleteSelectedItems || diagram == null || editNode != null) return;
            foreach (DiagramItem item in diagram.SelectedItems())
            {
                if (item.Parent != diagram) continue;
                var link = item as DiagramLink;
                if (link != null)
                {
                    var check = new LinkValidationEventArgs(link);
                    diagram.OnLinkDeleting(check);
                    if (!check.Cancel) diagram.Links.Remove(link);
                    continue;
                }
                var node = (DiagramNode)item;
                var ask = new NodeValidationEventArgs(node);
                diagram.OnNodeDeleting(ask);
                if (ask.Cancel) continue;
                diagram.Nodes.Remove(node);
                diagram.OnNodeDeleted(new NodeEventArgs(node, MouseButtons.None, PointF.Empty));
            }
        }

        /// <summary>Opens a text box over the node; Enter (InplaceEditAcceptOnEnter) or leaving the box accepts,
        /// Esc (InplaceEditCancelOnEsc) cancels. Accepting sets the node's text and raises NodeTextEdited.</summary>
        public void BeginEdit(ShapeNode node)
        {
            if (node == null || diagram == null || editNode != null) return;
            RectangleF b = node.Bounds;
            Point a = DocToClient(b.Location), z = DocToClient(new PointF(b.Right, b.Bottom));
            editNode = node;
            editBox = new TextBox
            {
                Multiline = true, AcceptsReturn = true, Text = node.Text, Font = InplaceEditFont ?? Font,
                Bounds = new Rectangle(a.X, a.Y, Math.Max(40, z.X - a.X), Math.Max(20, z.Y - a.Y))
            };
            TextBox box = editBox;
            box.KeyDown += (s, k) =>
            {
                if (k.KeyCode == Keys.Enter && InplaceEditAcceptOnEnter) { k.SuppressKeyPress = true; EndEdit(true); }
                else if (k.KeyCode == Keys.Escape && InplaceEditCancelOnEsc) { k.SuppressKeyPress = true; EndEdit(false); }
            };
            box.LostFocus += (s, k) => { if (editBox == box) EndEdit(true); };
            Controls.Add(box);
            box.Focus();
            box.SelectAll();
            if (EnterInplaceEditMode != null) EnterInplaceEditMode(this, new InPlaceEditEventArgs(node, box));
            if (editBox == box && !box.Visible) EndEdit(false);
        }

        void EndEdit(bool accept)
        {
            if (editNode == null) return;
            ShapeNode node = editNode;
            TextBox box = editBox;
            editNode = null;
            editBox = null;
            if (LeaveInplaceEditMode != null) LeaveInplaceEditMode(this, new InPlaceEditEventArgs(node, box));
            string text = box.Text;
            Controls.Remove(box);
            box.Dispose();
            if (accept)
            {
                node.Text = text;
                if (diagram != null) diagram.OnNodeTextEdited(new EditNodeTextEventArgs(node));
            }
            Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) tip.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace MindFusion.Diagramming.WinForms.Overview
{
    /// <summary>A small picture of a view's whole diagram; clicking it scrolls the view to that spot.</summary>
    public class DiagramOverview : Control
    {
        DiagramView view;

        public DiagramOverview()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
        }

        public DiagramView DiagramView
        {
            get { return view; }
            set
            {
                if (view != null) view.Invalidated -= ViewInvalidated;
                view = value;
                if (view != null) view.Invalidated += ViewInvalidated;
                Invalidate();
            }
        }

        void ViewInvalidated(object sender, InvalidateEventArgs e) { Invalidate(); }

        /// <summary>Pixels per millimetre that fit the whole diagram in the control.</summary>
        float Factor(RectangleF x) { return Math.Min(ClientSize.Width / x.Width, ClientSize.Height / x.Height); }

        /// <summary>
        /// This draws only the scaled diagram, with no frame for the part the view currently shows,
        /// which the real overview draws and lets the user drag.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (view == null || view.Diagram == null) return;
            RectangleF x = view.Diagram.Extent;
            float k = Factor(x);
            e.Graphics.ScaleTransform(k, k);
            e.Graphics.TranslateTransform(-x.X, -x.Y);
            view.Diagram.Draw(e.Graphics, x, false);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (view == null || view.Diagram == null) return;
            RectangleF x = view.Diagram.Extent;
            float k = Factor(x);
            view.ScrollTo(new PointF(x.X + e.X / k, x.Y + e.Y / k));
        }
    }
}
