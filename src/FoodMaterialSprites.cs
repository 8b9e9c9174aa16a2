/*
 * Holds the ingredient sprites assigned in the prefab and finds one by name with a linear scan,
 * returning the first match or null when no sprite has that name.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
//食材枚举和结果枚举一样
/// <summary>
/// 食材精灵管理器
/// </summary>
public class FoodMaterialSprites : MonoBehaviour
{
    //食材精灵
    public List<Sprite> itemSprites = new List<Sprite>();
    void Awake()
    {
    }

    //获取精灵
    public Sprite GetSprite(string spritename)
    {
        Sprite sp = null;
        for(int i = 0; i < itemSprites.Count; i++)
        {
            if(itemSprites[i].name == spritename)
            {
                sp = itemSprites[i];
                break;
            }
            
        }
        return sp;
    }
}
