/*
 * Reuses GameObjects from a prefab through a stack of inactive instances and creates new ones only
 * when the stack is empty. Each created object is tagged with its owning pool, so ReturnObject can
 * recognise it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleObjectPool : MonoBehaviour {

    public GameObject prefab;
    private Stack<GameObject> inactiveInstances = new Stack<GameObject>();

    public GameObject GetObject()
    {
        GameObject spawnedGameObject;
        if (inactiveInstances.Count > 0)
        {
            spawnedGameObject = inactiveInstances.Pop();
        }
        else
        {
            spawnedGameObject = Instantiate(prefab);
            // This tag is what lets ReturnObject pool the object again instead of destroying it.
            PooledObject pooledObject = spawnedGameObject.AddComponent<PooledObject>();
            pooledObject.pool = this;
        }
        // Detaches the object from the pool so that the caller can attach it to its own parent.
        spawnedGameObject.transform.SetParent(null);
        spawnedGameObject.SetActive(true);

        return spawnedGameObject;
    }

    public void ReturnObject(GameObject toReturn)
    {
        PooledObject pooledObject = toReturn.GetComponent<PooledObject>();
        // Objects not made by this pool are detached and destroyed instead of being pooled, so a
        // caller emptying its panel child by child still sees the count drop.
        if (pooledObject != null && pooledObject.pool == this)
        {
            toReturn.transform.SetParent(transform);
            toReturn.SetActive(false);
            inactiveInstances.Push(toReturn);
        }
        else
        {
            Debug.LogWarning(toReturn.name + " was returned to a pool it wasn't spawned from! Destroying.");
            toReturn.transform.SetParent(null);
            Destroy(toReturn);
        }
    }

}

/// <summary>
/// Marks which pool created an object.
/// </summary>
public class PooledObject : MonoBehaviour
{
    public SimpleObjectPool pool;
}
