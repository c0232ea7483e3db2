// Stand-in for Aspose.Words (a commercial library, not served), written from the calls of
// Valrozo.ecDeclare.Reporting: the node tree a document is made of.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Words
{
    /// <summary>
    /// Kinds of node in the document tree.
    /// </summary>
    public enum NodeType
    {
        Document,
        Section,
        Body,
        HeaderFooter,
        Paragraph,
        Run,
        FieldStart,
        FieldSeparator,
        FieldEnd,
        Table,
        Row,
        Cell,
        Shape
    }

    /// <summary>
    /// A node of the document tree; it belongs to one document and sits in at most one parent.
    /// </summary>
    public abstract class Node
    {
        private Document document;

        protected Node(Document document)
        {
            this.document = document;
        }

        /// <summary>
        /// The document the node belongs to; a document belongs to itself.
        /// </summary>
        public Document Document
        {
            get { return document ?? this as Document; }
        }

        public Node NextSibling
        {
            get
            {
                if (ParentNode == null) return null;
                int index = ParentNode.Children.IndexOf(this) + 1;
                return index < ParentNode.Children.Count ? ParentNode.Children[index] : null;
            }
        }

        public abstract NodeType NodeType { get; }

        public CompositeNode ParentNode { get; internal set; }

        public Node Clone(bool isCloneChildren)
        {
            return CloneTo(Document, isCloneChildren);
        }

        /// <summary>
        /// The nearest ancestor of the given node type, or null.
        /// </summary>
        public CompositeNode GetAncestor(NodeType ancestorType)
        {
            return GetAncestor(x => x.NodeType == ancestorType);
        }

        /// <summary>
        /// The nearest ancestor of the given class, or null.
        /// </summary>
        public CompositeNode GetAncestor(Type ancestorType)
        {
            return GetAncestor(ancestorType.IsInstanceOfType);
        }

        /// <summary>
        /// The text of the node and all nodes below it.
        /// </summary>
        public virtual string GetText()
        {
            return string.Empty;
        }

        public void Remove()
        {
            if (ParentNode == null) return;
            ParentNode.Children.Remove(this);
            ParentNode = null;
        }

        /// <summary>
        /// Copies this node (and its children when deep) into the given document.
        /// </summary>
        internal Node CloneTo(Document owner, bool deep)
        {
            Node copy = (Node)MemberwiseClone();
            copy.document = owner;
            copy.ParentNode = null;
            copy.CopyOwnState(owner, deep);
            return copy;
        }

        /// <summary>
        /// Replaces shared reference state of a fresh memberwise copy.
        /// </summary>
        internal virtual void CopyOwnState(Document owner, bool deep)
        {
        }

        private CompositeNode GetAncestor(Func<CompositeNode, bool> match)
        {
            CompositeNode node = ParentNode;
            while (node != null && !match(node))
                node = node.ParentNode;
            return node;
        }
    }

    /// <summary>
    /// A node that holds child nodes; enumerating it gives its direct children.
    /// </summary>
    public abstract class CompositeNode : Node, IEnumerable<Node>
    {
        internal List<Node> Children = new List<Node>();

        protected CompositeNode(Document document) : base(document)
        {
        }

        public int Count
        {
            get { return Children.Count; }
        }

        public Node FirstChild
        {
            get { return Children.FirstOrDefault(); }
        }

        public bool HasChildNodes
        {
            get { return Children.Count > 0; }
        }

        public Node AppendChild(Node newChild)
        {
            return InsertAt(Children.Count, newChild);
        }

        public Node GetChild(NodeType nodeType, int index, bool isDeep)
        {
            return Collect(nodeType, isDeep).ElementAtOrDefault(index);
        }

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep)
        {
            return new NodeCollection(this, nodeType, isDeep);
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return Children.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string GetText()
        {
            return string.Concat(Children.Select(x => x.GetText()));
        }

        public Node InsertBefore(Node newChild, Node refChild)
        {
            return InsertAt(refChild == null ? Children.Count : Children.IndexOf(refChild), newChild);
        }

        internal List<Node> Collect(NodeType nodeType, bool isDeep)
        {
            var result = new List<Node>();
            foreach (Node child in Children)
            {
                if (child.NodeType == nodeType) result.Add(child);
                var composite = child as CompositeNode;
                if (isDeep && composite != null) result.AddRange(composite.Collect(nodeType, true));
            }
            return result;
        }

        internal override void CopyOwnState(Document owner, bool deep)
        {
            var source = Children;
            Children = new List<Node>();
            if (!deep) return;
            foreach (Node child in source)
                AppendChild(child.CloneTo(owner, true));
        }

        private Node InsertAt(int index, Node newChild)
        {
            Children.Insert(index, newChild);
            newChild.ParentNode = this;
            return newChild;
        }
    }

    /// <summary>
    /// The nodes of one type under a parent, read afresh on every access.
    /// </summary>
    public class NodeCollection : IEnumerable<Node>
    {
        private readonly bool isDeep;
        private readonly NodeType nodeType;
        private readonly CompositeNode parent;

        internal NodeCollection(CompositeNode parent, NodeType nodeType, bool isDeep)
        {
            this.parent = parent;
            this.nodeType = nodeType;
            this.isDeep = isDeep;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        private List<Node> Items
        {
            get { return parent.Collect(nodeType, isDeep); }
        }

        public void Add(Node node)
        {
            parent.AppendChild(node);
        }

        public void Clear()
        {
            foreach (Node node in Items)
                node.Remove();
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public Node[] ToArray()
        {
            return Items.ToArray();
        }
    }
}
