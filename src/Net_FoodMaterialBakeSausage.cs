/*
 * Sets the ingredient type to BakeSausage before base initialization loads its config.
 */
using UnityEngine;
using UnityEngine.UI;

public class Net_FoodMaterialBakeSausage : Net_BaseFoodMaterial
{


    public override void InitFoodMaterial()
    {
        _FoodMaterialType = FoodMaterialType.BakeSausage;
        base.InitFoodMaterial();
    }


}
