/*
 * Wraps one UI root GameObject. InitTrans stores it as Father, and the virtual Show, Hide and
 * OnDestroy methods activate, deactivate or destroy it, so subclasses can add steps around these.
 */
using UnityEngine;

public abstract class ItemBase{
    public GameObject Father;
    protected ItemBase()
    {}
    public void InitTrans(Transform ts)
    {
        Father = ts.gameObject;
    }
    public virtual void Show()
    {
        Father.SetActive(true);
    }
    public virtual void Hide()
    {
        Father.SetActive(false);
    }
    public virtual void Hide(bool swtich)
    {
        Father.SetActive(false);
    }
    public virtual void OnLoad()
    {}
    public virtual void OnDestroy()
    {
        GameObject.Destroy(Father);
    }
}
