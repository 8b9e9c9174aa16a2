/*
 * Shows a signed silver amount that rises half a world unit over one second and then closes
 * itself. A non-negative amount gets a plus sign in green, and a negative amount keeps its own
 * minus sign in red. SetTipsText returns the instance so calls can be chained after
 * TipUIManager.Open.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SilverTips : BaseTipUI
{
    public RectTransform rectTransform;
    public Text tipsText;

    private float showTime = 1f;

    private void Awake()
    {
        // This replaces any inspector-assigned value with this object's own RectTransform, so
        // OnEnter always tweens the tip itself.
        rectTransform = GetComponent<RectTransform>();
    }

    public override void OnEnter()
    {
        rectTransform.DOMoveY(0.5f, showTime).SetRelative().SetEase(Ease.OutQuad).OnComplete(() => {
            Close(this);
        });
    }

    public SilverTips SetTipsText(int silver, Vector3 worldTargetPos = default) 
    {
        string text = "";
        Color tipsColor = Color.green;
        // Zero counts as a gain: 0 shows "+ 0" in green, while -5 shows "-5" in red, because the
        // else branch keeps the value's own sign.
        if (silver >= 0)
        {
            text = "+ " + silver;
        }
        else
        {
            text = silver + "";
            tipsColor = Color.red;
        }
        tipsText.color = tipsColor;
        tipsText.text = text;


        PosSpaceTransform.Instance.UI2Wrold(rectTransform, worldTargetPos);
        return this;
    }
}
