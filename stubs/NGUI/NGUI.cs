// Stand-in for the NGUI interface kit (an asset-store package no registry serves): widgets,
// labels, textures, grids, draggable panels, the position tween and the checkbox, with only what
// the game's scripts call. A click is SendMessage("OnClick") on the clicked object.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>Lays out its active children in a row of cells, in child order or by name when sorted.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public bool sorted;
    public bool repositionNow;

    public void Reposition()
    {
        repositionNow = false;
        var children = new System.Collections.Generic.List<Transform>();
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                children.Add(child);
            }
        }
        if (sorted)
        {
            children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }
        for (int i = 0; i < children.Count; i++)
        {
            children[i].localPosition = new Vector3(i * cellWidth, 0f, 0f);
        }
    }

    void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }
}

/// <summary>A scrolled panel: ResetPosition scrolls it back to where it started.</summary>
public class UIDraggablePanel : MonoBehaviour
{
    private Vector3 _start;

    void Awake()
    {
        _start = transform.localPosition;
    }

    public void ResetPosition()
    {
        transform.localPosition = _start;
    }
}

/// <summary>Moves its object's local position to a target over a duration.</summary>
public class TweenPosition : MonoBehaviour
{
    private Vector3 _from;
    private Vector3 _to;
    private float _duration;
    private float _elapsed;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
        tween._from = go.transform.localPosition;
        tween._to = pos;
        tween._duration = duration;
        tween._elapsed = 0f;
        tween.enabled = true;
        return tween;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        float f = _duration > 0f ? System.Math.Min(1f, _elapsed / _duration) : 1f;
        transform.localPosition = new Vector3(_from.x + (_to.x - _from.x) * f, _from.y + (_to.y - _from.y) * f, _from.z + (_to.z - _from.z) * f);
        if (f >= 1f)
        {
            enabled = false;
        }
    }
}

/// <summary>A checkbox; with a radio root, checking it unchecks the others under that root.</summary>
public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    public OnStateChange onStateChange;
    public Transform radioButtonRoot;
    private bool _checked;

    public bool isChecked
    {
        get { return _checked; }
        set
        {
            if (_checked == value)
            {
                return;
            }
            _checked = value;
            if (value && radioButtonRoot != null)
            {
                foreach (UICheckbox other in radioButtonRoot.gameObject.GetComponentsInChildren<UICheckbox>(true))
                {
                    if (other != this)
                    {
                        other.isChecked = false;
                    }
                }
            }
            if (onStateChange != null)
            {
                onStateChange(value);
            }
        }
    }

    void OnClick()
    {
        isChecked = radioButtonRoot != null || !isChecked;
    }
}
