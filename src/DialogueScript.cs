/*
 * Shows a text line on a panel that slides in along x from closeLimit to openLimit, stays, then
 * slides back and deactivates the object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DialogueScript : MonoBehaviour
{
    public float openLimit;
    public float closeLimit;
    public Text text;
    public Transform panelTransform;
    public float openDuration;
    public float stayDuration;
    public float closeDuration;

    Tween panelOpenTween;
    Tween panelCloseTween;
    
    public void Set(string stringText)
    {
        // A new line cancels any open, close or pending close, so the panel restarts from closed
        // with the fresh text.
        panelOpenTween.Kill();
        panelCloseTween.Kill();
        CancelInvoke("ClosePanel");

        panelTransform.localPosition = new Vector3(closeLimit, panelTransform.localPosition.y, panelTransform.localPosition.z);
        text.text = stringText;

        gameObject.SetActive(true);
        panelOpenTween = panelTransform.DOLocalMoveX(openLimit, openDuration).SetEase(Ease.OutExpo);

        // The wait starts with the slide-in, so openDuration 0.5 and stayDuration 3 leave the
        // panel fully open for about 2.5 seconds.
        Invoke("ClosePanel", stayDuration);
    }

    void ClosePanel()
    {
        panelCloseTween = panelTransform.DOLocalMoveX(closeLimit, closeDuration)
                                       .SetEase(Ease.InExpo).OnComplete(ObjectDeactive);
    }

    void ObjectDeactive()
    {
        gameObject.SetActive(false);
    }
}
