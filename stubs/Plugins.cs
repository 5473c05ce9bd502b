// Stand-in for the LeanTween, EasyTween, drag-and-drop and progress bar plug-ins, and the Soomla
// and ProceduralImage namespaces. Tweens advance with the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public enum LeanTweenType { notUsed, linear }

public class LTDescr
{
    internal GameObject target;
    internal float time, elapsed;
    internal Action<float> apply;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType easeType) => this;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        LTDescr d = new LTDescr { target = target, time = time, apply = apply };
        tweens.Add(d);
        return d;
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        float from = t.localEulerAngles.y;
        return Add(gameObject, time, p => t.localEulerAngles = new Vector3(t.localEulerAngles.x, from + (to - from) * p, t.localEulerAngles.z));
    }

    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
    {
        Vector3 from = rectTrans.localScale;
        return Add(rectTrans.gameObject, time, p => rectTrans.localScale = Vector3.Lerp(from, to, p));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = t.localPosition;
        return Add(gameObject, time, p => t.localPosition = Vector3.Lerp(from, to, p));
    }

    public static LTDescr alpha(RectTransform rectTrans, float to, float time)
    {
        Image image = rectTrans.GetComponent<Image>();
        float from = image.color.a;
        return Add(rectTrans.gameObject, time, p => image.color = new Color(image.color.r, image.color.g, image.color.b, from + (to - from) * p));
    }

    /// <summary>Moves every tween on; a finished one takes its end value and calls its completion.</summary>
    internal static void Advance(float dt)
    {
        foreach (LTDescr d in tweens.ToList())
        {
            if (d.target == null)
            {
                tweens.Remove(d);
                continue;
            }
            d.elapsed += dt;
            float p = d.time <= 0 ? 1 : Math.Min(1, d.elapsed / d.time);
            d.apply(p);
            if (p >= 1)
            {
                tweens.Remove(d);
                try { d.onComplete?.Invoke(); }
                catch (Exception e) { Engine.Fail(e); }
            }
        }
    }
}

/// <summary>
/// Toggles its own object between open (active) and closed (inactive once the animation ends);
/// onOpened and onClosed are the end hooks that the scenes wire.
/// </summary>
public class EasyTween : MonoBehaviour
{
    public float duration = 0.5f;
    public UnityEvent onOpened = new UnityEvent();
    public UnityEvent onClosed = new UnityEvent();
    public bool closing;

    public void OpenCloseObjectAnimation()
    {
        CancelInvoke();
        closing = gameObject.activeSelf && !closing;
        gameObject.SetActive(true);
        Invoke(closing ? "Closed" : "Opened", duration);
    }

    void Opened() => onOpened.Invoke();

    void Closed()
    {
        closing = false;
        gameObject.SetActive(false);
        onClosed.Invoke();
    }
}

/// <summary>A drop target; the cards are its children.</summary>
public class DragAndDropCell : MonoBehaviour
{
    public enum CellType { Swap, DropOnly, DragOnly }

    public CellType cellType = CellType.Swap;
    public event Action OnItemPlaced;
    public event Func<DragAndDropItem, bool> OnValidateDrop;
    public event Action<DragAndDropItem> OnItemRemoved;

    internal bool Accepts(DragAndDropItem item) =>
        gameObject.activeInHierarchy && GetComponent<Image>().raycastTarget && cellType != CellType.DragOnly
        && GetComponentsInChildren<DragAndDropItem>().Length == 0 && item.transform.parent != transform
        && (OnValidateDrop == null || OnValidateDrop.GetInvocationList().Cast<Func<DragAndDropItem, bool>>().All(v => v(item)));

    internal void Removed(DragAndDropItem item) => OnItemRemoved?.Invoke(item);

    internal void Placed() => OnItemPlaced?.Invoke();
}

public class DragAndDropItem : MonoBehaviour
{
    public static event Action<DragAndDropItem> OnItemDragStartEvent;
    public static event Action<DragAndDropItem> OnItemDragEndEvent;

    /// <summary>
    /// What the player's drag does: the item must take raycasts in a Swap or DragOnly cell; it lands
    /// in the target only if the cell accepts it, otherwise it goes back. Returns whether it landed.
    /// </summary>
    public bool DragTo(DragAndDropCell target)
    {
        DragAndDropCell source = transform.parent?.GetComponent<DragAndDropCell>();
        if (!gameObject.activeInHierarchy || !GetComponent<Image>().raycastTarget || source == null || source.cellType == DragAndDropCell.CellType.DropOnly)
            return false;
        OnItemDragStartEvent?.Invoke(this);
        bool landed = target.Accepts(this);
        if (landed)
        {
            source.Removed(this);
            transform.SetParent(target.transform, false);
            transform.localPosition = Vector3.zero;
            target.Placed();
        }
        OnItemDragEndEvent?.Invoke(this);
        return landed;
    }
}

namespace ProgressBar
{
    public class ProgressBarBehaviour : MonoBehaviour
    {
        public float Value { get; set; }

        internal override string Describe() => " " + Value.ToString("0") + "%";
    }
}

namespace Soomla
{
    /// <summary>Only the namespace is used.</summary>
    public static class Namespace { }
}

namespace UnityEngine.UI.ProceduralImage
{
    /// <summary>Only the namespace is used.</summary>
    public static class Namespace { }
}
