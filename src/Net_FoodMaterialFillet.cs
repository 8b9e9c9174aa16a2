/*
 * Sets the type to Fillet before base initialization loads its config.
 */
using UnityEngine;
using UnityEngine.UI;

public class Net_FoodMaterialFillet : Net_BaseFoodMaterial
{


    public override void InitFoodMaterial()
    {
        _FoodMaterialType = FoodMaterialType.Fillet;

        base.InitFoodMaterial();
    }
}
