/*
 * Shows one ingredient's cooking progress inside a fry plate bubble. Each frame, Update passes the
 * linked ingredient to SetShow. SetShow writes the rounded seconds left, swaps the icon when
 * doneness changes, and sets the mask material's _FillAmount to the fraction of the current stage
 * still remaining.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
public class FryPlateBubbleItem : BubbleItem
{
    //煎盘的气泡
    //变更图片
    //倒计时
    //进度条

    //执行任务的食材
    private FryPlateBubble bubble;
    private BaseFoodMaterial foodMaterial;
    private FoodMaterialCookState lastState;
    public SpriteRenderer mask;
    public Material maskMat;
    public TextMeshPro timeText;
    public TextMeshPro typeText;
    public bool overdown;

    protected override void Awake()
    {
        image = this.transform.Find("Image").GetComponent<SpriteRenderer>();
        mask = this.transform.Find("Image/mask").GetComponent<SpriteRenderer>();
        // Renderer.material gives this item its own material instance, so fill changes do not
        // reach other items.
        maskMat = mask.material;
    }


    public override void SetSprite(string name)
    {
        // The image is also found here in case it has not been cached yet.
        if (image == null)
        {
            image = this.transform.Find("Image").GetComponent<SpriteRenderer>();
        }
        this.image.sprite = BubbleManager.Instance.bubbleSprites.GetSprite(name);
    }

    public void SetBubble(FryPlateBubble bubble)
    {
        this.bubble = bubble;
    }

    // Update is called once per frame
    void Update()
    {
        if (foodMaterial != null)
        {
            SetShow(foodMaterial);
        }
    }

    public void SetFoodMaterial(BaseFoodMaterial foodMaterial)
    {
        this.foodMaterial = foodMaterial;
    }

    public void SetShow(BaseFoodMaterial foodMaterial)
    {
        FoodMaterialCookState foodcookState = foodMaterial.GetCookState();
        if (timeText.enabled)
        {
            timeText.text = Mathf.RoundToInt(foodMaterial.leftTime).ToString();
        }
        // lastState starts at the enum default, so the icon updates on the first frame with any
        // other state. Overdown switches the mask and timer off, and nothing here turns them back
        // on.
        if (lastState != foodcookState)
        {
            lastState = foodcookState;
            SetSprite(foodMaterial.GetBubbleImgNameOfState());
            if (foodcookState == FoodMaterialCookState.Undercooked)
            {
            }
            else if (foodcookState == FoodMaterialCookState.Cooked)
            {
                timeText.color = Color.red;
            }
            else if (foodcookState == FoodMaterialCookState.Overdown)
            {
                this.mask.enabled = false;
                this.timeText.enabled = false;
            }
        }

        //计算进度条
        if (foodMaterial.GetCookState() == FoodMaterialCookState.Undercooked)
        {
            // Example: cookedTime 5 and cookingTime 3 give leftTime 2 and a fill of 0.4; in Cooked
            // with overdoneTime 8 and cookingTime 6, the fill is 2/3.
            float fill = foodMaterial.leftTime / foodMaterial.cookedTime;
            maskMat.SetFloat("_FillAmount", fill);
        }
        else if (foodMaterial.GetCookState() == FoodMaterialCookState.Cooked)
        {
            float fill = foodMaterial.leftTime / (foodMaterial.overdoneTime - foodMaterial.cookedTime);
            maskMat.SetFloat("_FillAmount", fill);
        }
    }
}
