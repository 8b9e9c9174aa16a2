/*
 * A single bubble item that shows one sprite. It caches its SpriteRenderer and takes the sprite by
 * name from BubbleManager's bubbleSprites.
 */
using UnityEngine;

public class BubbleItem : MonoBehaviour
{
    public SpriteRenderer image;

    protected virtual void Awake()
    {
        image = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// SetSprite 可能在刚创建、Awake 之前调用，所以这里再取一次
    /// </summary>
    public virtual void SetSprite(string name)
    {
        if (image == null)
        {
            image = GetComponent<SpriteRenderer>();
        }
        // The sprite is looked up by name in the shared bubbleSprites collection.
        image.sprite = BubbleManager.Instance.bubbleSprites.GetSprite(name);
    }
}
