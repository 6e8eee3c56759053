/*
 * Declares empty native-layout marker structs for standard-library templates, each with a static
 * assignment hook whose body is empty. Assigning one of these values through its hook copies
 * nothing and leaves the target as it was.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
    /// <summary>
    /// No fields are declared, so the struct carries no managed state; an empty C# struct still
    /// takes one byte.
    /// </summary>
    [MiscellaneousBits(64)]
    [NativeCppClass]
    [DebugInfoInPDB]
    internal struct AllocatorBase
    {
        /// <summary>
        /// Neither pointer is dereferenced, so a null target or source passes through without
        /// effect.
        /// </summary>
        [SpecialName]
        public static unsafe void AssignFromAllocator(AllocatorBase* target, AllocatorBase* source)
        {
        }
    }
}

namespace std
{
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct ListNodeBase
    {
        /// <summary>
        /// Assigning through this hook keeps the target node unchanged and copies no links the
        /// source might describe.
        /// </summary>
        [SpecialName]
        public static unsafe void AssignFromListNode(ListNodeBase* target, ListNodeBase* source)
        {
        }
    }
}

namespace std
{
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct TreeNodeBase2
    {
        [SpecialName]
        public static unsafe void AssignFromTreeNode(TreeNodeBase2* target, TreeNodeBase2* source)
        {
        }
    }
}

namespace std
{
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    [NativeCppClass]
    internal struct VectorBaseA
    {
        [SpecialName]
        public static unsafe void AssignFromVectorBase(VectorBaseA* target, VectorBaseA* source)
        {
        }
    }
}

namespace std
{
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    [NativeCppClass]
    internal struct MapNodeBase
    {
        [SpecialName]
        public static unsafe void AssignFromMapNode(MapNodeBase* target, MapNodeBase* source)
        {
        }
    }
}

namespace std
{
    [DebugInfoInPDB]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    internal struct StringBaseA
    {
        [SpecialName]
        public static unsafe void AssignFromStringBase(StringBaseA* target, StringBaseA* source)
        {
        }
    }
}

namespace std
{
    [DebugInfoInPDB]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    internal struct DequeBase
    {
        /// <summary>
        /// Like the other hooks here it has no side effects, so calling it any number of times, in
        /// any order, changes nothing.
        /// </summary>
        [SpecialName]
        public static unsafe void AssignFromDeque(DequeBase* target, DequeBase* source)
        {
        }
    }
}

namespace std
{
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct QueueBase
    {
        [SpecialName]
        public static unsafe void AssignFromQueue(QueueBase* target, QueueBase* source)
        {
        }
    }
}

namespace std
{
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct ItemIterator
    {
        [SpecialName]
        public static unsafe void AssignFromItemIterator(ItemIterator* target, ItemIterator* source)
        {
        }
    }
}

namespace std
{
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct StringViewBase
    {
        /// <summary>
        /// The target view keeps its old value; a caller that expects the source's contents after
        /// assignment will not see them.
        /// </summary>
        [SpecialName]
        public static unsafe void AssignFromStringView(StringViewBase* target, StringViewBase* source)
        {
        }
    }
}

namespace std
{
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    [NativeCppClass]
    internal struct SetNodeBase
    {
        [SpecialName]
        public static unsafe void AssignFromSetNode(SetNodeBase* target, SetNodeBase* source)
        {
        }
    }
}

namespace std
{
    [MiscellaneousBits(64)]
    [NativeCppClass]
    [DebugInfoInPDB]
    internal struct ValueHolderBase
    {
        [SpecialName]
        public static unsafe void AssignFromValueHolder(ValueHolderBase* target, ValueHolderBase* source)
        {
        }
    }
}
