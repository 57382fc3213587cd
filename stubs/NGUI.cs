// Stand-in for NGUI, the interface kit: the widgets, panels, sound and event members that the game
// uses, as plain data; nothing is drawn.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
    public int depth;
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>
    /// A texture widget takes its texture's size; other widgets keep theirs.
    /// </summary>
    public void MakePixelPerfect()
    {
        var texture = this as UITexture;
        if (texture != null && texture.mainTexture != null)
        {
            width = texture.mainTexture.width;
            height = texture.mainTexture.height;
        }
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UISprite : UIWidget
{
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 20;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1;

    /// <summary>
    /// One above the deepest panel in the scene.
    /// </summary>
    public static int nextUnusedDepth
    {
        get { return GameObject.AllComponents<UIPanel>().Select(p => p.depth + 1).DefaultIfEmpty(0).Max(); }
    }
}

public static class NGUITools
{
    /// <summary>
    /// Instantiates the prefab under the parent at position zero and scale one.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = GameObject.Clone(prefab, parent.transform, new System.Collections.Generic.Dictionary<Object, Object>());
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }
}

/// <summary>
/// Plays its clip when its object is tapped, unless the volume is 0.
/// </summary>
public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;
    public float volume = 1;

    private void OnClick()
    {
        if (volume > 0)
            AudioSource.Report(audioClip);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    private void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    private void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }
}
