/*
 * Builds a name-to-sprite lookup once in Awake from the inspector list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Net_BubbleSprites : MonoBehaviour
{
    public List<Sprite> itemSprites = new List<Sprite>();
    private Dictionary<string, Sprite> itemSpritesDic = new Dictionary<string, Sprite>();


    private void Awake()
    {
        for (int i = 0; i < itemSprites.Count; i++)
        {
            // Dictionary.Add throws on a duplicate key, so every listed sprite needs a unique
            // name.
            itemSpritesDic.Add(itemSprites[i].name, itemSprites[i]);
        }
    }

    public Sprite GetSprite(string name)
    {
        Sprite s;
        // A missing name logs an error and returns null, which leaves the caller's renderer
        // without a sprite.
        if(!itemSpritesDic.TryGetValue(name, out s))
        {
            Debug.LogError("没有找到对应的Sprite:" + name);
        }
        return s;
    }
}
