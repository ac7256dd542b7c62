// Stand-in for the LeanTween tweening library: scale alone, moved frame by frame.
using System.Collections;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
    /// <summary>
    /// Returns void here; LeanTween's own scale returns an LTDescr for chaining.
    /// </summary>
    public static void scale(GameObject gameObject, Vector3 to, float time)
    {
        var tween = new GameObject("LeanTween").AddComponent<LeanTween>();
        tween.StartCoroutine(tween.Scale(gameObject.transform, to, time));
    }

    private IEnumerator Scale(Transform target, Vector3 to, float time)
    {
        var from = target.localScale;
        for (float passed = 0f; passed < time; passed += Time.deltaTime)
        {
            target.localScale = Vector3.Lerp(from, to, passed / time);
            yield return null;
        }
        target.localScale = to;
        Destroy(gameObject);
    }
}
