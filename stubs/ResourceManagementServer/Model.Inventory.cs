// A stand-in for the resource-management server (see README): the inventory it keeps in memory.
// Folders hold resources; a resource holds its sub-resources (e.g. the ports of a switch). Full
// paths and addresses are computed from that tree, so a rename shows at once in every path below
// it. The classes are partial so that later groups of operations add their own members.
using System;
using System.Collections.Generic;

namespace ResourceManagementServer
{
    /// <summary>
    /// A folder; the root folder has an empty name and no parent.
    /// </summary>
    public partial class StandInFolder
    {
        public string Name;
        public StandInFolder Parent;
        public readonly List<StandInFolder> Folders = new List<StandInFolder>();

        /// <summary>
        /// The resources directly in this folder; their sub-resources hang below them.
        /// </summary>
        public readonly List<StandInResource> Resources = new List<StandInResource>();

        /// <summary>
        /// Folder/Sub, empty for the root.
        /// </summary>
        public string FullPath
        {
            get { return Parent == null ? string.Empty : Parent.PathOf(Name); }
        }

        /// <summary>
        /// The full path of an entry of this folder with the given name.
        /// </summary>
        public string PathOf(string name)
        {
            return Parent == null ? name : FullPath + "/" + name;
        }
    }

    public partial class StandInResource
    {
        public readonly string UniqueIdentifier = Guid.NewGuid().ToString();
        public string Name;
        public string Address;
        public string Description;
        public StandInModel Model;

        /// <summary>
        /// The folder of the resource; a sub-resource has the folder of its parent.
        /// </summary>
        public StandInFolder Folder;

        public StandInResource Parent;
        public readonly List<StandInResource> Children = new List<StandInResource>();

        /// <summary>
        /// Attribute values by name, in the order they were first set.
        /// </summary>
        public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();

        public bool Excluded;
        public string LiveStatusName;
        public string LiveStatusDescription;

        /// <summary>
        /// The physical connection (cable) of this resource, if any: each one is also in the list
        /// of its other end.
        /// </summary>
        public readonly List<StandInConnection> Connections = new List<StandInConnection>();

        /// <summary>
        /// Folder/Sub/Resource/Port.
        /// </summary>
        public string FullPath
        {
            get { return Parent == null ? Folder.PathOf(Name) : Parent.FullPath + "/" + Name; }
        }

        /// <summary>
        /// The path from the root resource, without folders: Resource/Port.
        /// </summary>
        public string FullName
        {
            get { return Parent == null ? Name : Parent.FullName + "/" + Name; }
        }

        public string FullAddress
        {
            get { return Parent == null ? Address : Parent.FullAddress + "/" + Address; }
        }

        public StandInResource Root
        {
            get { return Parent == null ? this : Parent.Root; }
        }

        /// <summary>
        /// This resource and then its sub-resources, each followed by its own.
        /// </summary>
        public IEnumerable<StandInResource> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in Children)
            {
                foreach (var descendant in child.SelfAndDescendants())
                {
                    yield return descendant;
                }
            }
        }

        public IEnumerable<StandInResource> Ancestors()
        {
            for (var ancestor = Parent; ancestor != null; ancestor = ancestor.Parent)
            {
                yield return ancestor;
            }
        }
    }

    /// <summary>
    /// A cable between two resources; it serves both ways.
    /// </summary>
    public partial class StandInConnection
    {
        public StandInResource A;
        public StandInResource B;
        public int Weight;
        public string Speed;

        public StandInResource Other(StandInResource end)
        {
            return end == A ? B : A;
        }
    }

    /// <summary>
    /// An L1 mapping between two ports of one switch: "bi" both ways, "uni" from source to target.
    /// </summary>
    public partial class StandInMapping
    {
        public StandInResource Source;
        public StandInResource Target;
        public string Type;

        /// <summary>
        /// Who mapped it from which machine and when, for the utilization report.
        /// </summary>
        public readonly DateTime Created = DateTime.UtcNow;
        public string User;
        public string Machine;

        public bool Joins(StandInResource portA, StandInResource portB)
        {
            return (Source == portA && Target == portB) || (Source == portB && Target == portA);
        }
    }

    /// <summary>
    /// A resource family; it comes into being with the first resource that names it.
    /// </summary>
    public partial class StandInFamily
    {
        public string Name;
        public readonly List<StandInModel> Models = new List<StandInModel>();
    }

    public partial class StandInModel
    {
        public string Name;
        public StandInFamily Family;
    }
}
