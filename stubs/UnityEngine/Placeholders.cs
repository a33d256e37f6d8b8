// Stands in for Unity's engine: namespaces the scripts only name in a `using` (Networking, Audio, Serialization).
using System;

namespace UnityEngine.Networking
{
    // Present so `using UnityEngine.Networking;` compiles; nothing here calls the network.
    public static class NetworkingPlaceholder
    {
    }
}

namespace UnityEngine.Audio
{
    // Present so `using UnityEngine.Audio;` compiles.
    public static class AudioPlaceholder
    {
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }

        public string oldName { get; }
    }
}
