/*
 * Models a frying plate that holds one ResultFood, cooks it each frame while the fight is in the
 * Fighting state, and mirrors its contents in a FryPlateBubble. Food enters through
 * PutInFoodMaterial, grows through CanCombine then Combine, and leaves through OutOfPlate, which
 * hands the food back and empties the plate. Smoke plays while food is held and stops when it
 * leaves.
 */
using UnityEngine;

public class FryPlate : BaseEntity
{
    public FryPlateBubble bubble;
    public Transform bubbleRoot;

    /// <summary>
    /// Set by PutInFoodMaterial and cleared by OutOfPlate; null means the plate is empty, which
    /// PlateIsNull and the null-guarded queries rely on.
    /// </summary>
    public ResultFood food
    {
        get; private set;
    }

    public Transform foodroot;
    public ParticleSystem smoke;

    public override void InitEntity()
    {
        base.InitEntity();
        _EntityType = EntityType.FryPlate;
    }

    protected override void Start()
    {

        InitFryPlate();

    }

    /// <summary>
    /// Looks up the root, food and Smoke children by name, so the prefab must contain all three;
    /// the bubble is created under root and linked back to this plate.
    /// </summary>
    public void InitFryPlate()
    {
        bubbleRoot = transform.Find("root");
        foodroot = transform.Find("food");
        smoke = transform.Find("Smoke").GetComponent<ParticleSystem>();

        bubble = BubbleManager.Instance.Create("Prefabs/OneGame/Bubble/FryPlateBubble", bubbleRoot) as FryPlateBubble;
        bubble.SetFryPlate(this);
    }

    private void Update()
    {
        if (CommonFightManager.Instance.FightState == FightState.Fighting)
        {
            UpdateCooking();
        }
    }

    public bool PlateIsNull()
    {
        return this.food == null;
    }

    public bool ContainsFoodMaterial(FoodMaterialType type)
    {
        if (food == null) return false;
        return food.ContainsFoodMaterial(type);
    }

    public bool IsFood(BaseEntity entity)
    {
        return entity._EntityType == EntityType.ResultFood || entity._EntityType == EntityType.FoodMaterial;
    }

    public bool HasOverdoneFoodMaterial()
    {
        if (food == null) return false;
        return food.HasOverdoneFoodMaterial();
    }

    public void PutInFoodMaterial(BaseEntity entity)
    {
        AudioManager.Instance.Play("Prefabs/Audio/PutFoodOnFryPlateAudio");
        ShowHasFood();
        // A raw material gets a fresh ResultFood, kept hidden so only the material sprites show
        // while cooking; the bubble gets one item for it.
        if (entity._EntityType == EntityType.FoodMaterial)
        {
            var foodMaterial = entity as BaseFoodMaterial;
            Log.LogMsg("[煎板] 食材入锅: " + foodMaterial._FoodMaterialType, LogLevel.Development);
            this.food = ResultFoodManager.Instance.CreateFood(transform);
            food.HideFood();
            food.AddFoodMaterial(foodMaterial);
            foodMaterial.StartCooking();
            AddBubbleItem((BubbleItemType)foodMaterial._FoodMaterialType, foodMaterial.GetBubbleImgNameOfState());
        }
        else if (entity._EntityType == EntityType.ResultFood)
        {
            // An existing ResultFood keeps its materials; the bubble gets one item per material
            // and their cooking resumes.
            food = entity as ResultFood;
            Log.LogMsg("[煎板] 食物回锅：" + food.GetObjId(),LogLevel.Development,LogColor.Gray);
            for (int i = 0; i < food.AllFoodMaterials.Count; i++)
            {
                AddBubbleItem((BubbleItemType)food.AllFoodMaterials[i]._FoodMaterialType, food.AllFoodMaterials[i].GetBubbleImgNameOfState());
            }
            food.ResumeCooking();
        }

        // Both paths end with the food parented under foodroot at its local origin, so the plate
        // carries it.
        this.food.transform.parent = this.foodroot;
        this.food.transform.localPosition = Vector3.zero;
    }



    /// <summary>
    /// Assumes the plate already holds food; the merge rules are in ResultFood.CanCombine.
    /// </summary>
    public bool CanCombine(BaseEntity entity)
    {
        return food.CanCombine(entity);
    }

    public void Combine(BaseEntity entity)
    {
        if (entity._EntityType == EntityType.FoodMaterial)
        {
            var food = entity as BaseFoodMaterial;
            this.food.Combine(food);
            food.StartCooking();
            AddBubbleItem((BubbleItemType)food._FoodMaterialType, food.GetBubbleImgNameOfState());
        }
        else if (entity._EntityType == EntityType.ResultFood)
        {
            // Cooking on the incoming food is resumed first, then its materials are moved into the
            // plate's food and one bubble item is added per material.
            var food = entity as ResultFood;
            food.ResumeCooking();
            this.food.Combine(food);
            for (int i = 0; i < food.AllFoodMaterials.Count; i++)
            {
                AddBubbleItem((BubbleItemType)food.AllFoodMaterials[i]._FoodMaterialType, food.AllFoodMaterials[i].GetBubbleImgNameOfState());
            }
        }

    }



    public ResultFood OutOfPlate()
    {
        CloseAndClearBubble();
        ShowNoFood();
        // The field is cleared before the food's own OutOfPlate runs, so the plate reads as empty
        // from here on and the caller takes the returned food.
        ResultFood food = this.food;
        this.food = null;
        food.OutOfPlate();
        return food;
    }



    private void UpdateCooking()
    {
        if (food != null)
        {
            food.UpdateFood();
            if (food.HasOverdoneFoodMaterial())
            {
                // The bubble's x is enabled while any material is overdone and disabled otherwise,
                // written only when its current state differs.
                if (bubble.x.enabled == false)
                {
                    bubble.x.enabled = true;
                }
            }
            else
            {
                if (bubble.x.enabled == true)
                {
                    bubble.x.enabled = false;
                }
            }
        }
    }

    public void AddBubbleItem(BubbleItemType type, string spritename)
    {
        bubble.AddItem(type, spritename);
        ShowBubble();
    }

    public void ShowBubble()
    {
        bubble.Show();
    }
    public void HideBubble()
    {
        bubble.Hide();
    }
    public void CloseAndClearBubble()
    {
        bubble.CloseAndClear();
    }

    public void ShowNoFood()
    {
        smoke.Stop();

    }

    public void ShowHasFood()
    {
        smoke.Play();
    }
}
