// Stand-in (not the vendor's code) for the tree layout of the diagram control library: a plain
// cascading placement written from the FMEA forms' calls (frmETA*, frmFTA).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MindFusion.Diagramming.Layout
{
    public enum TreeLayoutDirections { TopToBottom, BottomToTop, LeftToRight }
    /// <summary>Both draw the tree's links with right angles.</summary>
    public enum TreeLayoutLinkType { Cascading, Cascading2 }
    public enum TreeLayoutType { Cascading }

    /// <summary>Places every tree of the diagram (a root is a node without incoming links): each level
    /// of children one row (or column) further in Direction, and the children of a node side by side
    /// starting level with their parent.</summary>
    public class TreeLayout
    {
        public TreeLayoutDirections Direction { get; set; }
        public TreeLayoutLinkType LinkStyle { get; set; }
        public TreeLayoutType Type { get; set; }
        /// <summary>Keep each root where it is and place its tree from there; otherwise the trees
        /// are placed side by side from the diagram's top-left corner.</summary>
        public bool KeepRootPosition { get; set; }
        /// <summary>Groups are not modelled, so this has no effect.</summary>
        public bool KeepGroupLayout { get; set; }
        /// <summary>Gap between levels, in millimetres.</summary>
        public float LevelDistance { get; set; } = 20;
        /// <summary>Gap between neighbouring subtrees, in millimetres.</summary>
        public float NodeDistance { get; set; } = 5;

        public void Arrange(Diagram diagram)
        {
            var placed = new HashSet<DiagramNode>();
            float next = diagram.Bounds.Left + NodeDistance;
            if (Direction == TreeLayoutDirections.LeftToRight) next = diagram.Bounds.Top + NodeDistance;
            foreach (DiagramNode root in diagram.Nodes)
            {
                if (root.Incoming.Count > 0 || placed.Contains(root)) continue;
                var children = new Dictionary<DiagramNode, List<DiagramNode>>();
                var span = new Dictionary<DiagramNode, float>();
                var depth = new List<float>();
                Measure(root, 0, placed, children, span, depth);

                RectangleF r = root.Bounds;
                bool across = Direction == TreeLayoutDirections.LeftToRight;
                float breadth = across ? r.Top : r.Left;
                float start = across ? r.Left : Direction == TreeLayoutDirections.TopToBottom ? r.Top : r.Bottom;
                if (!KeepRootPosition)
                {
                    breadth = next;
                    next += span[root] + NodeDistance;
                    start = across ? diagram.Bounds.Left + LevelDistance : diagram.Bounds.Top + LevelDistance;
                    if (Direction == TreeLayoutDirections.BottomToTop)
                    {
                        foreach (float d in depth) start += d + LevelDistance;
                    }
                }
                var levelStart = new List<float> { 0 };
                for (int i = 0; i < depth.Count; i++) levelStart.Add(levelStart[i] + depth[i] + LevelDistance);
                Place(root, 0, breadth, start, children, span, levelStart);
            }
        }

        float Breadth(SizeF s) { return Direction == TreeLayoutDirections.LeftToRight ? s.Height : s.Width; }
        float Depth(SizeF s) { return Direction == TreeLayoutDirections.LeftToRight ? s.Width : s.Height; }

        float Measure(DiagramNode node, int level, HashSet<DiagramNode> placed, Dictionary<DiagramNode, List<DiagramNode>> children,
            Dictionary<DiagramNode, float> span, List<float> depth)
        {
            placed.Add(node);
            if (depth.Count <= level) depth.Add(0);
            depth[level] = Math.Max(depth[level], Depth(node.Bounds.Size));
            var list = new List<DiagramNode>();
            float sum = 0;
            foreach (DiagramLink l in node.Outgoing)
            {
                DiagramNode c = l.Destination;
                if (c == null || placed.Contains(c)) continue;
                if (list.Count > 0) sum += NodeDistance;
                sum += Measure(c, level + 1, placed, children, span, depth);
                list.Add(c);
                if (LinkStyle == TreeLayoutLinkType.Cascading || LinkStyle == TreeLayoutLinkType.Cascading2)
                    l.Route = Direction == TreeLayoutDirections.LeftToRight ? Route.Right : Direction == TreeLayoutDirections.TopToBottom ? Route.Down : Route.Up;
            }
            children[node] = list;
            span[node] = Math.Max(Breadth(node.Bounds.Size), sum);
            return span[node];
        }

        void Place(DiagramNode node, int level, float breadth, float start, Dictionary<DiagramNode, List<DiagramNode>> children,
            Dictionary<DiagramNode, float> span, List<float> levelStart)
        {
            SizeF s = node.Bounds.Size;
            float d = levelStart[level];
            switch (Direction)
            {
                case TreeLayoutDirections.LeftToRight: node.Bounds = new RectangleF(start + d, breadth, s.Width, s.Height); break;
                case TreeLayoutDirections.TopToBottom: node.Bounds = new RectangleF(breadth, start + d, s.Width, s.Height); break;
                default: node.Bounds = new RectangleF(breadth, start - d - s.Height, s.Width, s.Height); break;
            }
            foreach (DiagramNode c in children[node])
            {
                Place(c, level + 1, breadth, start, children, span, levelStart);
                breadth += span[c] + NodeDistance;
            }
        }
    }
}
