// Stand-in for the Unity engine's legacy network on a single machine, offline: the game's server is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum RPCMode { Server = 0, All = 2, AllBuffered = 6 }
	public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute { }

	public static class Network
	{
		// stand-in: the host sets the peer type; offline by default.
		public static NetworkPeerType peerType = NetworkPeerType.Disconnected;
		public static bool isServer { get { return peerType == NetworkPeerType.Server; } }
		public static bool isClient { get { return peerType == NetworkPeerType.Client; } }

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			return Object.Instantiate(prefab, position, rotation);
		}
		public static void Destroy(GameObject gameObject) { Object.Destroy(gameObject); }
	}

	public class NetworkView : Behaviour
	{
		// stand-in: a view is this machine's; the host marks a copy that the other peer owns.
		public bool isMine = true;

		/// <summary>Runs an [RPC] method here, for every mode that reaches this machine.</summary>
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (mode == RPCMode.Server && Network.isClient) return;
			bool found = false;
			foreach (var b in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				var m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetCustomAttribute<RPC>() != null && Fits(x, args));
				if (m == null) continue;
				found = true;
				try
				{
					var result = m.Invoke(b, args.Length == 0 ? null : args);
					if (result is System.Collections.IEnumerator routine) b.StartCoroutine(routine);
				}
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
			if (!found) Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to '" + gameObject.name + "'");
		}

		static bool Fits(MethodInfo m, object[] args)
		{
			var ps = m.GetParameters();
			if (ps.Length != args.Length) return false;
			for (int i = 0; i < ps.Length; i++)
				if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
			return true;
		}
	}

	/// <summary>The stream that OnSerializeNetworkView writes to on the owner and reads from on a copy.</summary>
	public class BitStream
	{
		readonly Queue<object> values = new Queue<object>();
		// stand-in: a stream starts writing; the host turns it to reading to hand it to a copy.
		public bool isWriting = true;
		public bool isReading { get { return !isWriting; } }
		public void Serialize(ref Vector3 value) { value = (Vector3)Pass(value); }
		public void Serialize(ref bool value) { value = (bool)Pass(value); }
		public void Serialize(ref float value) { value = (float)Pass(value); }
		object Pass(object value)
		{
			if (isWriting) { values.Enqueue(value); return value; }
			return values.Dequeue();
		}
	}

	public struct NetworkMessageInfo { }
}
