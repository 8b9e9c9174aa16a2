/*
 * Per-ingredient cooking indicator on a fry plate bubble. Each frame it reads the linked
 * material's cook state and remaining time, then updates a countdown text, a shader fill amount on
 * the mask and the sprite for the current state. On the room owner it sends these changes by this
 * object's sync id. Sprite and text sends wait in a coroutine for a nonzero id, and mask sends are
 * throttled to one per interval. Once the material overcooks, the mask and timer text are switched
 * off.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Net_FryPlateBubbleItem : Net_BubbleItem
{
    /// <summary>
    /// Minimum seconds between mask fill sends.
    /// </summary>
    private float maskFillAmountInterval = 0.1f;
    private Net_FryPlateBubble bubble;
    private Net_BaseFoodMaterial foodMaterial;

    /// <summary>
    /// Last cook state handled; the sprite and colour are updated only when the state differs from
    /// it, and it starts at the enum's default value.
    /// </summary>
    private FoodMaterialCookState lastState;
    public SpriteRenderer mask;
    public Material maskMat;
    public TextMeshPro timeText;
    public TextMeshPro typeText;
    public bool overdown;

    public ty.baseSyncObject syncobj;
    /// <summary>
    /// Last whole second shown, so the text is rewritten and sent only when the rounded-up value
    /// changes.
    /// </summary>
    public int lastTime;
    public float cur_maskFillAmountTime;

    protected override void Awake()
    {
        // Replaces the base Awake, because the icon renderer lives on the child named Image rather
        // than on this object.
        image = transform.Find("Image").GetComponent<SpriteRenderer>();
        mask = transform.Find("Image/mask").GetComponent<SpriteRenderer>();
        syncobj = GetComponent<ty.baseSyncObject>();
        // Reading Renderer.material gives this renderer its own material instance, so the fill
        // amount set later affects only this item.
        maskMat = mask.material;
    }

    public override void SetSprite(string name)
    {
        if (image == null)
        {
            image = transform.Find("Image").GetComponent<SpriteRenderer>();
        }
        image.sprite = Net_BubbleManager.Instance.bubbleSprites.GetSprite(name);
        if (ty.tyConfig.isRoomOwer())
        {
            // Only the owner sends, and it goes through a coroutine because the sync id can still
            // be 0 right after spawning.
            StartCoroutine(SendSprite(name));
        }
    }

    public IEnumerator SendSprite(string name)
    {
        // Yields once per frame until the sync object holds a nonzero id, then sends exactly once.
        while (syncobj.m_objectId==0)
        {
            yield return 1;
        }
        msgServerFryPlateBubbleItemSetSprite.getMe().Send(syncobj.m_objectId, name);
    }

    public void SetBubble(Net_FryPlateBubble bubble)
    {
        this.bubble = bubble;
    }

    private void Update()
    {
        // Nothing is drawn or sent until SetFoodMaterial has linked a material.
        if (foodMaterial != null)
        {
            SetShow(foodMaterial);
        }
    }

    public void SetFoodMaterial(Net_BaseFoodMaterial foodMaterial)
    {
        this.foodMaterial = foodMaterial;
    }

    public void SetShow(Net_BaseFoodMaterial foodMaterial)
    {
        FoodMaterialCookState cookState = foodMaterial.GetCookState();
        //倒计时
        if (timeText.enabled)
        {
            // Example: a leftTime of 2.3 shows 3, and the text changes to 2 once leftTime is 2.0
            // or less.
            int time = Mathf.CeilToInt(foodMaterial.leftTime);
            if (time != lastTime)
            {
                lastTime = time;
                SetTimeText(time.ToString());
            }
        }

        if (lastState != cookState)
        {
            lastState = cookState;
            // On a state change the sprite switches to that state's image, Cooked turns the timer
            // red, and Overdown hides the mask and the timer.
            SetSprite(foodMaterial.GetBubbleImgNameOfState());

            switch (cookState)
            {
                case FoodMaterialCookState.Undercooked:
                    break;
                case FoodMaterialCookState.Cooked:
                    SetTimeColor(Color.red);
                    break;
                case FoodMaterialCookState.Overdown:
                    OnOverdown();
                    break;
            }
        }

        switch (cookState)
        {
            case FoodMaterialCookState.Undercooked:
                // Undercooked fill is leftTime over cookedTime; for example, 3 of 6 seconds left
                // gives 0.5.
                SetMaskFillAmount(foodMaterial.leftTime / foodMaterial.cookedTime);
                break;
            case FoodMaterialCookState.Cooked:
                // Cooked fill is measured against the cooked-to-overdone window; for example,
                // overdone 10, cooked 6 and leftTime 2 gives 0.5, while Overdown sets no fill.
                SetMaskFillAmount(foodMaterial.leftTime / (foodMaterial.overdoneTime - foodMaterial.cookedTime));
                break;
        }
    }

    public void SetMaskFillAmount(float value)
    {
        // Each call moves 70 percent of the way from the current shader value toward the target,
        // so starting at 1.0 with a target of 0.5 gives 0.65.
        float fillAmount = Mathf.Lerp(maskMat.GetFloat("_FillAmount"), value, 0.7f);
        //设置到materia，用于显示
        maskMat.SetFloat("_FillAmount", fillAmount);

        // The throttle counts deltaTime only on frames that reach this method, and it sends the
        // raw target rather than the smoothed value.
        cur_maskFillAmountTime += Time.deltaTime;
        if (cur_maskFillAmountTime >= maskFillAmountInterval)
        {
            cur_maskFillAmountTime = 0;
            if (ty.tyConfig.isRoomOwer())
            {
                msgServerFryPlateBubbleItemMaskFillAmount.getMe().Send(syncobj.m_objectId, value);
            }
        }
    }

    public void OnOverdown()
    {
        //mask为false后就不显示了。
        mask.enabled = false;
        // With the timer text disabled, the countdown block, SetTimeText and SetTimeColor all do
        // nothing from here on.
        timeText.enabled = false;

        if (ty.tyConfig.isRoomOwer())
        {
            msgServerFryPlateBubbleItemOverDown.getMe().Send(syncobj.m_objectId);
        }
    }


    public void SetTimeText(string text)
    {
        if (timeText.enabled)
        {
            timeText.text = text;
            if (ty.tyConfig.isRoomOwer())
            {
                // Text waits for the sync id in a coroutine, whereas colour and mask sends use the
                // id directly.
                StartCoroutine(Send(text));
            }
        }
    }

    public void SetTimeColor(Color color)
    {
        if (timeText.enabled)
        {
            timeText.color = color;
            if (ty.tyConfig.isRoomOwer())
            {
                msgServerFryPlateBubbleItemTimeTextColor.getMe().Send(syncobj.m_objectId, color);
            }
        }
    }

    public IEnumerator Send(string text)
    {
        while (syncobj.m_objectId == 0)
        {
            yield return 1;
        }
        msgServerFryPlateBubbleItemTimeText.getMe().Send(syncobj.m_objectId, text);
    }
}
