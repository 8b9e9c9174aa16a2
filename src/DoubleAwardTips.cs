/*
 * Shows a floating green "+ amount" label at a given world position. It rises 0.2 world units over
 * one second and then closes itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DoubleAwardTips : BaseTipUI
{
    public RectTransform rectTransform;
    public Text tipsText;

    private float showTime = 1f;

    public override void OnEnter()
    {
        // TipUIManager.Open calls OnEnter before it returns the tip, so this tween is already
        // created when the caller's SetTipsText moves the transform.
        transform.DOMoveY(.2f, showTime).SetRelative().SetEase(Ease.OutQuad).OnComplete(() =>
        {
            Close(this);
        });
    }

    public DoubleAwardTips SetTipsText(int gold, Vector3 worldTargetPos = default)
    {
        tipsText.color = Color.green;
        tipsText.text = "+ " + gold;

        transform.position = worldTargetPos;
        return this;
    }
}
