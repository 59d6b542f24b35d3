/*
 * A tree node with a name, a key and UI state flags. AddChild sets the child's Parent and files
 * the child either among ordinary children or among hierarchy roots; each group is exposed as a
 * read-only view over an internal list.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Synetors.Olap
{
	internal class VisualMember
	{
		private ReadOnlyCollection<VisualMember> _childrenMembers;
		private ReadOnlyCollection<VisualMember> _hierarchyRoots;
		private IList<VisualMember> _childrenMembersList;
		private IList<VisualMember> _hierarchyRootsList;
		private bool _isLoaded;

		public VisualMember()
		{
			_childrenMembersList = new List<VisualMember>();
			// ReadOnlyCollection wraps the list instead of copying it, so children added later
			// through AddChild show up in Children without rebuilding the view.
			_childrenMembers = new ReadOnlyCollection<VisualMember>(_childrenMembersList);
			_hierarchyRootsList = new List<VisualMember>();
			_hierarchyRoots = new ReadOnlyCollection<VisualMember>(_hierarchyRootsList);
		}

		public bool IsLoaded
		{
			get
			{
				return _isLoaded;
			}
			// Only true is stored; assigning false leaves the flag unchanged, so a member stays
			// loaded once marked.
			set
			{
				if (value)
				{
					_isLoaded = true;
				}
			}
		}

		public ICoreOlapElement RegisterKey { get; set; }

		public bool IsExpanded { get; set; }

		public bool IsSelected { get; set; }

		public bool IsHierarchyRoot { get; set; }

		public ReadOnlyCollection<VisualMember> Children
		{
			get
			{
				return _childrenMembers;
			}
		}

		public ReadOnlyCollection<VisualMember> HierarchyRoots
		{
			get
			{
				return _hierarchyRoots;
			}
		}

		public VisualMember Parent { get; private set; }

		public VisualMember HierarchyRoot { get; set; }

		public string Name { get; set; }

		public void AddChild(VisualMember child, bool ishierarchyRoot = false)
		{
			child.Parent = this;
			if (ishierarchyRoot)
			{
				_hierarchyRootsList.Add(child);
			}
			else
			{
				_childrenMembersList.Add(child);	
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
