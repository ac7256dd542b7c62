/*
 * Moves a window's canvas in front of the canvases found in the scene each time it is enabled or
 * shown, setting its sorting order one above the highest, and destroys the whole object on close.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class BaseWindow : MonoBehaviour
{
    protected virtual void OnEnable()
    {
        SetToFront();
    }

    private void SetToFront()
    {
        transform.SetAsLastSibling();
        var canvases = FindObjectsOfType<Canvas>();
        if (canvases.Length > 0)
        {
            Array.Sort(canvases, delegate (Canvas x, Canvas y) {
                if (x.sortingOrder > y.sortingOrder)
                    return 1;
                if (x.sortingOrder < y.sortingOrder)
                    return -1;
                return 0;
            });
            // The ascending sort leaves the highest order last; for orders 0 and 3 this sets 4,
            // and it can count this canvas itself.
            GetComponent<Canvas>().sortingOrder = canvases[canvases.Length - 1].sortingOrder + 1;
        }
    }

    protected virtual void Show()
    {
        SetToFront();
    }

    protected virtual void Close()
    {
        Destroy(gameObject);
    }
}
