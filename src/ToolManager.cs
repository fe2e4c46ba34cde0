using UnityEngine;

/// <summary>
/// Loads what the game shows: table texts from Resources, UI panels under the UI root, land scenes
/// under the 3D root, and clones. Panels that are not MonoBehaviours run their coroutines on it.
/// </summary>
public class ToolManager : MonoBehaviour
{
    private static ToolManager self;
    /// <summary>
    /// Parent of the UI panels.
    /// </summary>
    public Transform UiRoot;
    /// <summary>
    /// Parent of the 3D land scenes.
    /// </summary>
    public Transform ObjRoot;

    [HideInInspector]
    public static ToolManager Self
    {
        get { return self; }
    }

    void Awake()
    {
        self = this;
    }

    public string GetResourcesText(string path)
    {
        return Resources.Load<TextAsset>(path).text;
    }

    public GameObject LoadUi(string path)
    {
        return CloneObj(Resources.Load<GameObject>(path), UiRoot);
    }

    public GameObject Load3Dobj(string path)
    {
        return CloneObj(Resources.Load<GameObject>(path), ObjRoot);
    }

    /// <summary>
    /// The clone keeps the name of the original.
    /// </summary>
    public GameObject CloneObj(GameObject obj, Transform parent)
    {
        GameObject clone = Instantiate(obj, parent);
        clone.name = obj.name;
        return clone;
    }

    public UIAtlas LoadUiAtlas(string path)
    {
        return Resources.Load<GameObject>(path).GetComponent<UIAtlas>();
    }
}
