/*
 * Puts a copy of an effect prefab into the scene, as a root object.
 */
using UnityEngine;

public class FxManager
{
    public void SpawnFx(GameObject prefab)
    {
        Object.Instantiate(prefab);
    }
}
