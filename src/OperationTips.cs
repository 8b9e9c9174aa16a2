/*
 * Shows a text tip on a background. It pops in by scaling from zero over 0.3 s, then one second
 * after entry it fades the background and text over 0.5 s, and it closes itself when the text fade
 * completes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class OperationTips : BaseTipUI
{
    public RectTransform rectTransform;
    public Image       bg;
    public Text        tipsText;

    private float showTime = 1f;

    public override void OnEnter()
    {
        rectTransform.DOScale(0f, 0.3f).From();

        // This delay starts alongside the 0.3 s pop-in, so the fade begins 0.7 s after the pop-in
        // has finished.
        DOVirtual.DelayedCall(showTime, () =>
        {
            bg.DOFade(0, .5f);
            tipsText.DOFade(0, .5f).OnComplete(() =>
            {
                Close(this);
            });
        });
    }

    public void SetTipsText(string tips)
    {
        tipsText.text = tips;
    }

    /// <summary>
    /// With a single string argument, C# prefers the overload that has no omitted optional
    /// parameter, so only calls that pass a position land here and move the tip.
    /// </summary>
    public void SetTipsText(string tips,Vector3 worldTargetPos = default)
    {
        tipsText.text = tips;
        transform.position = worldTargetPos;
    } 
}
