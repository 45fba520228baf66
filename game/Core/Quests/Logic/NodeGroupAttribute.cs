using System;

namespace ElleLia.Core.Quests.Logic
{
    /// <summary>
    /// The group a quest node is listed under in the quest editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class NodeGroupAttribute : Attribute
    {
        public NodeGroupAttribute(string p_group)
        {
        }
    }
}
