using UnityEngine;

/// <summary>
/// Base of every view: child look-up, the pre-create, open and close hooks, and its action class.
/// </summary>
public class BaseView : MonoBehaviour
{
    public GameObject GetChild(string path, bool recursive = false)
    {
        return GetChild(path, gameObject, recursive);
    }

    public GameObject GetChild(string path, GameObject parent, bool recursive = false)
    {
        Transform child = MyTools.FindChild(parent.transform, path, recursive);
        return child == null ? null : child.gameObject;
    }

    /// <summary>
    /// Binds the view once and hides it; UIManager keeps it closed in its pool.
    /// </summary>
    public virtual void OnPreCreateView(int loaderId)
    {
        ViewBind();
        gameObject.SetActive(false);
    }

    protected virtual void ViewBind() { }

    protected virtual void OnInit() { }

    public virtual void OnClose() { }

    internal void Open()
    {
        gameObject.SetActive(true);
        OnInit();
    }

    /// <summary>
    /// Creates the named action class, which listens on UINotify for this view.
    /// </summary>
    protected void RegisterAction(string name)
    {
        System.Activator.CreateInstance(System.Type.GetType(name), this);
    }

    /// <param name="recycle">true: hidden and kept, so the next CreateView of its type reopens it; false: destroyed.</param>
    /// <param name="close">true: OnClose runs first.</param>
    public void Destroy(bool recycle, bool close)
    {
        if (close)
            OnClose();

        if (recycle)
            gameObject.SetActive(false);
        else
            DestroyImmediate();
    }

    public void DestroyImmediate()
    {
        DestroyImmediate(gameObject);
    }
}
