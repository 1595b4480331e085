/*
 * Finds a child by exact path or by name at any depth, and fetches a component from it.
 * BaseView.GetChild and the two GetChildComponent extensions all go through FindChild, so a
 * missing child gives null or default, never an error here.
 */
using UnityEngine;

public static class MyTools
{
    public static T GetChildComponent<T>(this Component self, string path, bool recursive = false)
    {
        return self.GetChildComponent<T>(path, self.gameObject, recursive);
    }

    public static T GetChildComponent<T>(this Component self, string path, GameObject parent, bool recursive = false)
    {
        Transform child = FindChild(parent.transform, path, recursive);
        return child == null ? default : child.GetComponent<T>();
    }

    /// <summary>
    /// The child at path; recursive finds the first of that name at any depth, in child order.
    /// </summary>
    internal static Transform FindChild(Transform parent, string path, bool recursive)
    {
        if (!recursive)
            return parent.Find(path);

        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            // The search is depth first: a child's whole subtree is searched before its next
            // sibling, so with two matches the one in the earlier branch wins. In recursive mode
            // the name must equal the whole path string.
            Transform found = child.gameObject.name == path ? child : FindChild(child, path, true);
            if (found != null)
                return found;
        }
        return null;
    }

    public static void AddChild_ClearAll(Transform child, Transform parent, bool worldPositionStays)
    {
        child.SetParent(parent, worldPositionStays);
        // Resetting after SetParent zeroes position and rotation and sets scale to one relative to
        // the new parent, whatever worldPositionStays kept.
        child.localPosition = Vector3.zero;
        child.localEulerAngles = Vector3.zero;
        child.localScale = Vector3.one;
    }
}
