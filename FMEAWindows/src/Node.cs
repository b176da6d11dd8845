namespace FMEAWindows
{

	/// <summary>
	/// Tree node that keeps its own parent, sibling links, depth and cached subtree counts; the
	/// counts must be kept current through UpdateChindrenCount and UpdateVisibleNodesCount, because
	/// navigation and indexing read them instead of walking the tree.
	/// </summary>
	internal class Node
	{
		
		
		
		private string mstrKey; // 格式化为 节点路径（无斜线格式化）$节点名$节点标志
		private string mstrText; // 节点名
		private string mstrTag; // 节点标志
		
		
		private bool mblnExpanded; // 是否子节点可视
		/// <summary>
		/// UpdateChindrenCount adds to this field on the node and every ancestor, and AbsIndex and
		/// FindNode treat it as the number of nodes in the whole subtree below, whether or not they
		/// are shown.
		/// </summary>
		private int mintChildrenCount; // 已展开子节点数
		/// <summary>
		/// Starts at 1 for the node itself; a collapsed or childless node holds 1.
		/// </summary>
		private int mintVisibleNodesCount; // 节点及展开子节点数
		/// <summary>
		/// 0 marks the top node; Visible and the Find methods climb exactly this many parents.
		/// </summary>
		private int mintLevel;
		private Nodes mobjNodes; // 子节点
		
		#region 私有属性
		/// <summary>
		/// 1-based position in a depth-first order of the whole tree. For example, with a parent at
		/// 1, first sibling A with 2 descendants and second sibling B with none, this third sibling
		/// gets 1 + (1+0) + (1+2) + 1 = 6.
		/// </summary>
		internal int AbsIndex
		{
			get
			{
				int retVal = 0;
				Node objCurNode = null;
				
				objCurNode = this;
				retVal = 1;
				while (true)
				{
					if (objCurNode.PrevNode == null)
					{
						if ((mobjParent != null))
						{
							retVal = retVal + mobjParent.AbsIndex;
						}
						break;
					}
					else
					{
						objCurNode = objCurNode.PrevNode;
						// Each earlier sibling accounts for itself plus all its descendants.
						retVal = retVal + 1 + objCurNode.ChildrenCount;
					}
				}
				return retVal;
			}
		}
		
		// 同层（前）节点或最后子节点
		internal Node PrevNode
		{
			get
			{
				return mobjPrevNode;
			}
            set
            {
                mobjPrevNode = value;
            }
		}
		
		// 同层（后）节点或最后子节点
		internal Node NextNode
		{
			get
			{
				return mobjNextNode;
			}
            set
            {
                mobjNextNode=value;
            }
		}
		
		// 返回最高层节点
		internal Node Root
		{
			get
			{
				if (mobjParent == null)
				{
					return this;
				}
				else
				{
					return mobjParent.Root;
				}
			}
		}
		
		// 包括自身及可视子节点总数
		internal int VisibleNodesCount
		{
			get
			{
				return mintVisibleNodesCount;
			}
		}
		
		#endregion
		
		
		#region 公共属性
		private Node mobjParent; // 父节点（当子节点层数-1）
		private Node mobjPrevNode; // 同层（前）最后子节点
		private Node mobjNextNode; // 同层（后）节点或最后子节点
		// *根节点
		public Node Parent
		{
			get
			{
				return mobjParent;
			}
			set
			{
				mobjParent = value;
			}
		}
		// *层数
		public int Level
		{
			get
			{
				return mintLevel;
			}
		}
		// *节点路径（无斜线格式化）$节点名$节点标志
		public string Key
		{
			get
			{
				return mstrKey;
			}
			set
			{
				mstrKey = value;
			}
		}
		// *节点名
		public string Text
		{
			get
			{
				return mstrText;
			}
			set
			{
				mstrText = value;
			}
		}
		// *节点标志
		public string Tag
		{
			get
			{
				return mstrTag;
			}
			set
			{
				mstrTag = value;
			}
		}
		// 子节点
		public Nodes Nodes
		{
			get
			{
				// The child collection is created on first read, so reading Nodes changes what
				// HasChildren reports.
				if (mobjNodes == null)
				{
					mobjNodes = new Nodes(this);
				}
				return mobjNodes;
			}
		}
		public bool HasChildren
		{
			get
			{
				// True once the collection exists, even if it holds no node.
				if (mobjNodes == null)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
		// 子节点是否可视
		public bool Expanded
		{
			get
			{
				return mblnExpanded;
			}
		}
		// 节点是否可视
		public bool Visible
		{
			get
			{
				if (mintLevel == 0)
				{
					return true;
				}
				else
				{
					Node objNode = null;
					
					objNode = mobjParent;
					// The last pass checks the level-0 node, which Collapse never collapses.
					for (int i = mintLevel;i >= 1;i += -1)
					{
						if (! objNode.Expanded)
						{
							return false;
						}
						objNode = objNode.Parent;
					}
					return true;
				}
			}
		}
		// *已展开子节点数
		public int ChildrenCount
		{
			get
			{
				return mintChildrenCount;
			}
		}
		
		#endregion
		
		// 复制节点及下级节点值
		private void CopyNode(Node SourceNode, Node TargetNode)
		{
			// Rebuilds the source's descendants under the target with the same text, tag and
			// collapsed state, depth first.
			if (! SourceNode.Expanded)
			{
				TargetNode.Collapse();
			}
			if (SourceNode.ChildrenCount > 0)
			{
				string strText = "";
				string strTag = "";
				Node objNode = null;
				
				for (int i = 0; i < SourceNode.Nodes.Count(); i++)
				{
					strText = SourceNode.Nodes.GetByIndex(i).Text;
					strTag = SourceNode.Nodes.GetByIndex(i).Tag;
					objNode = TargetNode.Nodes.Add(strText, strTag);
					if (! SourceNode.Nodes.GetByIndex(i).Expanded)
					{
						objNode.Collapse();
					}
					CopyNode(SourceNode.Nodes.GetByIndex(i), objNode);
				}
			}
		} // CopyNode
		
		// 更新子节点数
		internal void UpdateChindrenCount(int diff)
		{
			mintChildrenCount = mintChildrenCount + diff;
			if ((mobjParent != null))
			{
				mobjParent.UpdateChindrenCount(diff);
			}
		}
		
		/// <summary>
		/// Stops climbing at a collapsed parent, because that parent's count stays at 1 while its
		/// children are hidden.
		/// </summary>
		internal void UpdateVisibleNodesCount(int diff)
		{
			mintVisibleNodesCount = mintVisibleNodesCount + diff;
			if ((mobjParent != null))
			{
				if (mobjParent.Expanded)
				{
					mobjParent.UpdateVisibleNodesCount(diff);
				}
			}
		}
		
		// 查找同层下个节点或父节点下个节点
		internal Node FindNextVisibleNode()
		{
			return FindNextVisibleNode(false);
		}
		
		// 查找同层下个节点或父节点下个节点
		internal Node FindNextVisibleNode(bool FindNext)
		{
			Node retVal = null;
			
			if (mintLevel > 0)
			{
				Node objNode = null;
				
				objNode = mobjParent;
				// The loop keeps overwriting the result while climbing, so it ends with the
				// outermost collapsed ancestor.
				for (int i = mintLevel;i >= 1;i--)
				{
					if (!objNode.Expanded)
					{
						retVal = objNode;
					}
					objNode = objNode.Parent;
				}
			}
			
			if ((retVal != null))
			{
				// A hidden node continues after the collapsed ancestor that hides it; that
				// ancestor does not descend into its children because it is not expanded.
				return retVal.FindNextVisibleNode();
			}
			else if (((! FindNext) && mblnExpanded) && mintChildrenCount > 0)
			{
				// 寻找子节点
				return mobjNodes.FirstNode;
			}
			else if (mobjNextNode == null)
			{
				// 寻找父节点下个节点
				if (mobjParent == null || (mintLevel == 1))
				{
					return null;
				}
				else
				{
					// true stops the parent from stepping back into its own children.
					return mobjParent.FindNextVisibleNode(true);
				}
			}
			else
			{
				return mobjNextNode;
			}
		}
		
		// 查找可视子节点中的最后子节点
		internal Node FindLastVisibleChildNode()
		{
			// A count of 1 means no child is shown, so this node is the deepest visible one.
			if (mintVisibleNodesCount == 1)
			{
				return this;
			}
			else
			{
				return mobjNodes.LastNode.FindLastVisibleChildNode();
			}
		}
		
		// 查找同层上个节点或父节点
		internal Node FindPrevVisibleNode()
		{
			Node retVal = null;
			
			if (mintLevel > 0)
			{
				Node objNode = null;
				
				objNode = mobjParent;
				for (int i = mintLevel;i >= 1;i--)
				{
					if (!objNode.Expanded)
					{
						retVal = objNode;
					}
					objNode = objNode.Parent;
				}
			}
			
			if ((retVal != null))
			{
				// For a hidden node, the nearest visible node is the outermost collapsed ancestor.
				return retVal;
			}
			else if (mobjPrevNode != null)
			{
				// The node shown just above is the deepest visible descendant of the previous
				// sibling, not the sibling itself.
				return mobjPrevNode.FindLastVisibleChildNode();
			}
			else
			{
				if (mobjParent == null)
				{
					return null;
				}
				else
				{
					return mobjParent;
				}
			}
		}
		
		
		/// <summary>
		/// Starts expanded with a visible count of 1, for the node alone.
		/// </summary>
		public Node() : base()
		{
			mstrKey = "";
			mstrText = "";
			mstrTag = "";
			mintLevel = 0;
			mblnExpanded = true;
			mintChildrenCount = 0;
			mintVisibleNodesCount = 1;
		}
		
		public Node(string Key, string Text, string Tag, int Level, Node Parent) : base()
		{
			mstrKey = Key;
			mstrText = Text;
			mstrTag = Tag;
			
			mintLevel = Level;
			mobjParent = Parent;
			mblnExpanded = true;
			mintChildrenCount = 0;
			mintVisibleNodesCount = 1;
		}
		
		public void Collapse()
		{
			if (mintLevel == 0 || !mblnExpanded)
			{
				return ;
			}
			
			mblnExpanded = false;
			// Shrinks this node's count to 1; for example, a count of 5 gives a change of -4,
			// passed on to expanded ancestors.
			UpdateVisibleNodesCount(1 - mintVisibleNodesCount);
		}
		
		public void Expand()
		{
			if (mblnExpanded)
			{
				return ;
			}
			
			mblnExpanded = true;
			if ((mobjNodes != null))
			{
				for (int i = 0; i < mobjNodes.Count(); i++)
				{
					// Adds each child's own visible count; children with 1 and 3 take this node
					// from 1 to 5.
					UpdateVisibleNodesCount(mobjNodes.GetByIndex(i).VisibleNodesCount);
				}
			}
		}
		
		public void ExpandAll()
		{
			Expand();
			if ((mobjNodes != null))
			{
				for (int i = 0; i < mobjNodes.Count(); i++)
				{
					mobjNodes.GetByIndex(i).ExpandAll();
				}
			}
		}
		
		// 兄弟上升为父级兄弟
		public void LevelUp()
		{
			Node objNode = null;
			
			// A level-1 entry's parent is the level-0 node, which has no parent to insert into, and
			// level-2 entries (the groups) do not move up either, so both stay where they are.
			if (mobjParent.Level <= 1)
			{
				return ;
			}
			
			// The node is not moved in place: a new node with this text and tag is inserted after
			// the parent, filled by CopyNode, and then this one is removed by Key. Callers keep a
			// reference to the old object.
			objNode = mobjParent.Parent.Nodes.InsertAfter(mobjParent.Key, mstrText, mstrTag);
			
			CopyNode(this, objNode);
			mobjParent.Nodes.Remove(mstrKey);
		}
		
		// 兄弟上升为上兄弟子级
		public void LevelDown()
		{
			Node objNode = null;
			
			if (mobjPrevNode == null)
			{
				return ;
			}
			
			// Becomes a child of the previous sibling, placed through that sibling's Add.
			objNode = mobjPrevNode.Nodes.Add(mstrText, mstrTag);
			
			CopyNode(this, objNode);
			mobjParent.Nodes.Remove(mstrKey);
		}
		
		// 兄弟上升为上兄弟
		public void MoveUp()
		{
			Node objNode = null;
			
			if (mobjPrevNode == null)
			{
				return ;
			}
			
			// Inserting before the previous sibling swaps the two nodes.
			objNode = mobjParent.Nodes.InsertBefore(mobjPrevNode.Key, mstrText, mstrTag);
			
			CopyNode(this, objNode);
			mobjParent.Nodes.Remove(mstrKey);
		}
		
		// 兄弟上升为下兄弟
		public void MoveDown()
		{
			Node objNode = null;
			
			if (mobjNextNode == null)
			{
				return ;
			}
			
			// Inserting after the next sibling swaps the two nodes.
			objNode = mobjParent.Nodes.InsertAfter(mobjNextNode.Key, mstrText, mstrTag);
			
			CopyNode(this, objNode);
			mobjParent.Nodes.Remove(mstrKey);
		}
		
		public Node FindNode(int Index)
		{
			int intIndex = 0;
			
			if (Index == 1)
			{
				return this;
			}
			
			intIndex = Index - 1;
			// Index counts depth first from this node, covering all descendants and then the later
			// siblings. For example, with 2 descendants, Index 3 goes into the subtree, while
			// Index 4 becomes 1 on the next sibling.
			if (ChildrenCount >= intIndex)
			{
				return this.Nodes.FirstNode.FindNode(intIndex);
			}
			else
			{
				intIndex = intIndex - ChildrenCount;
				if (NextNode == null)
				{
					return null;
				}
				else
				{
					return NextNode.FindNode(intIndex);
				}
			}
		}
		
	}
	
}
