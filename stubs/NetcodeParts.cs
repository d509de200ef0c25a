// Stand-in for Netcode's NetworkAnimator and Unity.Collections, not the real packages: see Netcode.cs.
namespace Unity.Netcode.Components
{
    public class NetworkAnimator : NetworkBehaviour
    {
        /// <summary>
        /// Sets the trigger locally only; Netcode also syncs it to clients.
        /// </summary>
        public void SetTrigger(string triggerName) => GetComponent<UnityEngine.Animator>().SetTrigger(triggerName);
    }
}

namespace Unity.Collections
{
    public struct FixedString128Bytes
    {
        private string value;

        public static implicit operator FixedString128Bytes(string value) => new() { value = value };
        public override string ToString() => value ?? "";
    }
}
