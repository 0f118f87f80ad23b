/*
 * Pooled effect that shrinks itself each time it is enabled, scaling from 1 by one minus
 * animationCurve over duration seconds, then returning itself to the pool through Recycle.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {

    public AnimationCurve animationCurve;
    public float duration;

    void OnEnable() {
        StartCoroutine(Shrink());
    }

    IEnumerator Shrink() {
        transform.localScale = Vector3.one;
        float elapsed = 0.0f;
        while (elapsed < duration) {
            float scale = 1.0f - animationCurve.Evaluate(elapsed / duration);
            transform.localScale = new Vector3(scale, scale, scale);
            elapsed += Time.deltaTime;
            yield return 0;
        }
        this.Recycle<Explosion>();
    }
}
