/*
 * Spawns a prefab from items at this object's position, chosen by a one-based type code, then
 * sends it dropVelocity.
 */
using System;

[Serializable()]
public class itemDropper : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject[] items;
    
    public virtual void dropItem(int type)
    {
        UnityEngine.MonoBehaviour.print("received item to drop: " + type);
        // A type of 0 or below drops nothing; otherwise type 1 spawns items[0], and a type above
        // the array length throws.
        if (type > 0)
        {
            // Local Instantiate is used only outside a network session; as server or client,
            // Network.Instantiate in group 0 spawns it for connected peers.
            if (!UnityEngine.Network.isServer && !UnityEngine.Network.isClient)
            {
                UnityEngine.MonoBehaviour.print("item should have dropped");
                UnityEngine.GameObject dropped = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(items[type - 1], this.transform.position, UnityEngine.Quaternion.Euler(0, 0, 0));
                dropped.SendMessage("dropVelocity", UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                UnityEngine.MonoBehaviour.print("item should have dropped in multiplayer");
                UnityEngine.GameObject dropped = (UnityEngine.GameObject)UnityEngine.Network.Instantiate(items[type - 1], this.transform.position, UnityEngine.Quaternion.Euler(0, 0, 0), 0);
                dropped.SendMessage("dropVelocity", UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
