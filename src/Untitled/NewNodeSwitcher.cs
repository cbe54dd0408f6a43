/*
 * Acts as a scene node that owns a list of child nodes but lets only one of them be active.
 * CurrentNodeIndex picks that child, and Update, FixedUpdate, Draw, HitTest, RaiseEvent and
 * Traverse forward to it alone; with an empty list they do nothing. Initialize is the exception
 * and runs on every child. Coordinate conversions return their input unchanged.
 */
using System;
using Uno;
using Uno.Collections;
using Uno.Designer;
using Uno.Graphics;
using Uno.Scenes;
using Uno.Platform;

namespace Untitled
{
    public class NewNodeSwitcher : INode
    {
        List<INode> _nodes;
        INode _parent;

        [Primary]
        public List<INode> Nodes { [Primary] get { return _nodes; } }

        public float CurrentNodeIndex { get; set; }

        public INode CurrentNode
        {
            get
            {
                if (Nodes.Count == 0) return null;
                // Truncates, then clamps: with 3 nodes an index of 4.8 becomes 4 and clamps to 2;
                // -0.5 becomes 0.
                int i = Uno.Math.Clamp((int)CurrentNodeIndex, 0, Nodes.Count - 1);
                return Nodes[i]; 
            }
        }

        public INode Parent {
            get {
               return _parent;
            }
        }
        
        public Float2 ToAbsolute(Float2 f) { return f; }
        public Float2 FromAbsolute(Float2 f) { return f; }
        public void OnAdded(INode parent) { _parent = parent; }
        /// <summary>
        /// A call naming a parent other than the recorded one is ignored, so the current parent
        /// link is kept.
        /// </summary>
        public void OnRemoved(INode parent) 
        { 
          if (_parent != parent) return;
          _parent = null; 
        }
        public void Update() {
            if(CurrentNode == null) return;
          
            CurrentNode.Update(); 
        }
        public void FixedUpdate() {
            if(CurrentNode == null) return;
          
            CurrentNode.FixedUpdate(); 
        }
        public void Initialize() { for (int i = 0; i < Nodes.Count; i++) Nodes[i].Initialize(); }
        public void Draw()
        {
            if(CurrentNode == null) return;
          
            CurrentNode.Draw(); 
        }

        public void HitTest(HitTestArgs args) {
            if(CurrentNode == null) return;
          
            CurrentNode.HitTest(args); 
        }
        public void RaiseEvent(SceneEventArgs args) {
            if(CurrentNode == null) return;
          
            CurrentNode.RaiseEvent(args); 
        }
        /// <summary>
        /// Visits the switcher itself first, and a true result stops the walk. After that only the
        /// current child is traversed, so inactive children are never visited.
        /// </summary>
        public bool Traverse(Predicate<INode> visit) { 
            if (visit != null && visit(this)) return true;

            if (CurrentNode == null) 
            {
                return false;
            }
            else if (CurrentNode.Traverse(visit)) return true;

            return false;
        }

        public NewNodeSwitcher()
        {
            _nodes = new Uno.Collections.List<INode>();
        }


    }
}
