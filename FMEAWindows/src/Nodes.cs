/*
 * Keeps a node's children twice: in a SortedList keyed by generated text keys, for lookup and
 * counting, and in a chain linked through PrevNode and NextNode with first and last pointers, for
 * sibling order. Add, InsertBefore and InsertAfter create a child one level below the owner, link
 * it into the chain, then report one more child to the owner. Remove and Clear unlink nodes, clear
 * grandchildren first, and report negative counts. The owner's visible count changes only while
 * the owner is expanded.
 */
using System;

namespace FMEAWindows
{
    internal class Nodes
    {
        /// <summary>
        /// Key-to-node map. Keys sort as text, so its positional order is not sibling order.
        /// Dispose sets it to null.
        /// </summary>
        private System.Collections.SortedList mobjNodes;
        /// <summary>
        /// The parent of every child made here: it supplies the child's level and receives all
        /// count changes.
        /// </summary>
        private Node mOwner;
        private Node mobjFirstNode;
        private Node mobjLastNode;
        /// <summary>
        /// Only ever increases and is never reset by Remove or Clear, so keys stay unique; after
        /// three adds and a Clear the next key is "N4".
        /// </summary>
        private int mintKey;

        public Node FirstNode { get { return mobjFirstNode; } }
        public Node LastNode { get { return mobjLastNode; } }

        /// <summary>
        /// An unknown key gives null rather than an exception.
        /// </summary>
        public Node this[object Key]
        {
            get
            {
                if (mobjNodes.ContainsKey(Key))
                {
                    return (Node)mobjNodes[Key];
                }
                return null;
            }
        }

        /// <summary>The index-th child in sibling order (the keys sort as text, and moved nodes get new keys).</summary>
        public Node GetByIndex(int index)
        {
            Node objNode = mobjFirstNode;
            // Walks the chain, so an index past the end yields null and a negative index yields
            // the first node.
            for (int i = 0; i < index && objNode != null; i++)
                objNode = objNode.NextNode;
            return objNode;
        }

        public Nodes(Node Owner)
        {
            mobjNodes = new System.Collections.SortedList();
            mOwner = Owner;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public Node Add()
        {
            return Add("", "");
        }

        public Node Add(string Text)
        {
            return Add(Text, "");

        }

        public Node Add(string Text, string Tag)
        {
            // Incremented before use, so the first key is "N1".
            mintKey++;
            var objNewNode = new Node("N" + mintKey, Text, Tag, mOwner.Level + 1, mOwner);
            if (mobjNodes.Count == 0)
            {
                mobjFirstNode = objNewNode;
                mobjLastNode = objNewNode;
            }
            else
            {
                mobjLastNode.NextNode = objNewNode;
                objNewNode.PrevNode = mobjLastNode;
                mobjLastNode = objNewNode;
            }
            // SortedList.Add throws on a duplicate key; the counter keeps keys from repeating.
            mobjNodes.Add(objNewNode.Key, objNewNode);
            mOwner.UpdateChindrenCount(1);
            if (mOwner.Expanded)
                mOwner.UpdateVisibleNodesCount(1);
            return objNewNode;
        }

        public void Add(int Count)
        {
            for (int C = 0; C < Count; C++)
            {
                Add();
            }
        }

        public void Clear()
        {
            if (mobjNodes == null)
                return;
            if (mobjNodes.Count == 0)
                return;
            // The amount is read from mobjNodes.Count, so it must be reported before the loop
            // empties the map.
            mOwner.UpdateChindrenCount(-mobjNodes.Count);
            if (mOwner.Expanded)
                mOwner.UpdateVisibleNodesCount(-mobjNodes.Count);
          
            mobjLastNode = null;
            mobjFirstNode = null;
         
            // Runs from the end so that RemoveAt(i) never shifts an index still to be visited.
            for (int i = mobjNodes.Count - 1; i >= 0; i--)
            {
                var objNode = (Node) mobjNodes.GetByIndex(i);
                // Recursing first reports the grandchildren's counts to each child before the
                // child is dropped.
                if (objNode.HasChildren)
                {
                    objNode.Nodes.Clear();
                }
                mobjNodes.RemoveAt(i);
            }
        }

        public int Count()
        {
            return mobjNodes.Count;
        }

        public Node InsertBefore(string Key, string Text, string Tag)
        {
            mintKey++;
            // Key must name an existing child; the cast of a missing entry gives null.
            Node objNode = (Node)mobjNodes[Key];
            Node objPrevNode = objNode.PrevNode;

            var objNewNode = new Node("N" + mintKey, Text, Tag, mOwner.Level + 1, mOwner);
            objNewNode.NextNode = objNode;
            objNewNode.PrevNode = objPrevNode;
            objNode.PrevNode = objNewNode;

            if (objPrevNode != null)
            {
                objPrevNode.NextNode = objNewNode;
            }
            else
            {
                mobjFirstNode = objNewNode;
            }

            // The new key is the largest counter, but text sorting can still place it early, e.g.
            // "N10" before "N2".
            mobjNodes.Add(objNewNode.Key, objNewNode);
            mOwner.UpdateChindrenCount(1);

            if (mOwner.Expanded)
                mOwner.UpdateVisibleNodesCount(1);

            return objNewNode;
        }

        public Node InsertAfter(string Key, string Text, string Tag)
        {
            mintKey++;
            Node objNode = (Node)mobjNodes[Key];
            Node objNextNode = objNode.NextNode;

            var objNewNode = new Node("N" + mintKey, Text, Tag, mOwner.Level + 1, mOwner);
            objNewNode.PrevNode = objNode;
            objNewNode.NextNode = objNextNode;

            objNode.NextNode = objNewNode;

            if (objNextNode != null)
            {
                objNextNode.PrevNode = objNewNode;
            }
            else
            {
                mobjLastNode = objNewNode;
            }

            mobjNodes.Add(objNewNode.Key, objNewNode);

            mOwner.UpdateChindrenCount(1);

            if (mOwner.Expanded)
                mOwner.UpdateVisibleNodesCount(1);

            return objNewNode;
        }

        public void Remove(object Key)
        {
            // A missing key is ignored silently.
            if (!(mobjNodes.ContainsKey(Key)))
                return;
            var objNode = (Node)mobjNodes[Key];
            if (mobjNodes.Count <= 1)
            {
                mobjFirstNode = null;
                mobjLastNode = null;
            }
            else
            {
                if (objNode.PrevNode == null)
                {
                    // Removing the head makes its successor first; Count above one guarantees the
                    // successor exists.
                    mobjFirstNode = objNode.NextNode;
                    mobjFirstNode.PrevNode = null;
                }
                else
                {
                    objNode.PrevNode.NextNode = objNode.NextNode;
                }
                if (objNode.NextNode == null)
                {
                    mobjLastNode = objNode.PrevNode;
                    mobjLastNode.NextNode = null;
                }
                else
                {
                    objNode.NextNode.PrevNode = objNode.PrevNode;
                }
            }

                if (objNode.HasChildren)
                    objNode.Nodes.Clear();

                mobjNodes.Remove(Key);
                mOwner.UpdateChindrenCount(-1);

                if (mOwner.Expanded == true)
                    mOwner.UpdateVisibleNodesCount(-1);
            
        }

        public void RemoveAt(int index)
        {
            if (index < 0)
                return;
            if (index >= mobjNodes.Count)
                return;
            // The index counts in key text order: with children N1 to N10, index 1 is N10, not the
            // second sibling.
            var objNode = (Node) mobjNodes.GetByIndex(index);
            Remove(objNode.Key);
        }

        ~Nodes()
        {
            Dispose(false);
        }

        /// <summary>
        /// Clear returns early once mobjNodes is null, so a second Dispose does nothing. Only the
        /// explicit call suppresses finalization.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Clear();
            mobjNodes = null;
            if (disposing)
                GC.SuppressFinalize(this);
        }
    }
}
