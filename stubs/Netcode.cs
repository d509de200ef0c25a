// Stand-in for Netcode for GameObjects, not the package: one process is the host (server and client 0); RPCs are plain calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Unity.Netcode;

public class ServerRpcAttribute : Attribute { }
public class ClientRpcAttribute : Attribute { }
public struct ClientRpcParams { }
public enum NetworkVariableWritePermission { Server, Owner }

public class NetworkManager : MonoBehaviour
{
    public static NetworkManager Singleton { get; private set; }
    public bool IsServer, IsListening;
    public ulong LocalClientId => 0;

    public bool StartHost()
    {
        Singleton = this;
        return IsServer = IsListening = true;
    }
}

public class NetworkObject : MonoBehaviour
{
    public ulong OwnerClientId;
    public bool IsSpawned { get; private set; }

    public void Spawn()
    {
        IsSpawned = true;
        gameObject.components.OfType<NetworkBehaviour>().ToList().ForEach(b => b.OnNetworkSpawn());
    }

    public void Despawn()
    {
        IsSpawned = false;
        Destroy(gameObject);
    }
}

public class NetworkBehaviour : MonoBehaviour
{
    public NetworkManager NetworkManager => NetworkManager.Singleton;
    public NetworkObject NetworkObject => GetComponent<NetworkObject>();
    public bool IsServer => NetworkManager && NetworkManager.IsServer;
    public bool IsOwner => NetworkManager && OwnerClientId == NetworkManager.LocalClientId;
    public ulong OwnerClientId => NetworkObject.OwnerClientId;

    public virtual void OnNetworkSpawn() { }
}

public class NetworkVariable<T>
{
    private T value;
    public Action<T, T> OnValueChanged;

    /// <summary>
    /// The write permission is ignored here, so any side may set Value; the package rejects writes
    /// from a side lacking permission.
    /// </summary>
    public NetworkVariable(T value = default, NetworkVariableWritePermission writePerm = NetworkVariableWritePermission.Server) => this.value = value;

    public T Value
    {
        get => value;
        set
        {
            var previous = this.value;
            this.value = value;
            if (!EqualityComparer<T>.Default.Equals(previous, value)) OnValueChanged?.Invoke(previous, value);
        }
    }
}

public struct NetworkObjectReference
{
    private NetworkObject networkObject;

    public static implicit operator NetworkObjectReference(NetworkObject networkObject) => new() { networkObject = networkObject };

    public bool TryGet(out NetworkObject networkObject) => networkObject = this.networkObject;
}
