// Stands in for the Advanced Inspector library types its bundled examples use (IInspect, ComponentMonoBehaviour).
using UnityEngine;

namespace AdvancedInspector
{
    /// <summary>An object that lists, in place of its own fields, the objects the inspector shows.</summary>
    public interface IInspect
    {
        object[] Inspect { get; }
    }

    /// <summary>A component that belongs to another component (its Owner) rather than standing alone.</summary>
    public abstract class ComponentMonoBehaviour : MonoBehaviour
    {
        [SerializeField] private MonoBehaviour owner;

        public MonoBehaviour Owner
        {
            get { return owner; }
            set { owner = value; }
        }
    }
}
