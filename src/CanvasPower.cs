/*
 * Launches a physics sprite at a random angle with random force and spin, shrinks it to 0.3 scale
 * over scaleDuration with an accelerating ease, then hides it through Deactivate; calling Set
 * again restarts the whole effect.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CanvasPower : MonoBehaviour
{
    public float scaleDuration;
    public Rigidbody2D rb2d;
    public List<float> forceList;
    public List<float> torqueList;
    private Tween tween;

    public void Set()
    {
        // A tween still running from an earlier Set would end this one early through Deactivate.
        tween.Kill();
        gameObject.SetActive(true);
        transform.localScale = new Vector3(1.0f,1.0f,1.0f);
        int randomRotation = Random.Range(0,360);
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, randomRotation);
        // Random.Range with int bounds excludes the upper bound, so indices run 0 to 2 and
        // forceList and torqueList each need at least three entries.
        int forceIndex = Random.Range(0,3);
        rb2d.AddForce(transform.up * forceList[forceIndex]);
        int torqueIndex = Random.Range(0,3);
        rb2d.AddTorque(torqueList[torqueIndex]);
        tween = transform.DOScale(0.3f, scaleDuration).SetEase(Ease.InExpo).OnComplete(Deactivate);
    }

    public void Deactivate()
    {
        tween.Kill();
        gameObject.SetActive(false);
    }
}
