/*
 * One icon inside a bubble. It resolves its sprite by name through the bubble manager's sprite
 * table and fetches its renderer lazily if SetSprite runs before Awake.
 */
using TMPro;
using UnityEngine;

public class Net_BubbleItem : MonoBehaviour
{
    public SpriteRenderer image;

    protected virtual void Awake()
    {
        image = GetComponent<SpriteRenderer>();
    }

    public virtual void SetSprite(string name)
    {
        if (image == null)
        {
            image = GetComponent<SpriteRenderer>();
        }
        image.sprite = Net_BubbleManager.Instance.bubbleSprites.GetSprite(name);
    }

    protected void SetText(TextMeshPro text, string info)
    {
        // Skips the assignment when the text is unchanged, so repeated calls with the same string
        // leave the component alone.
        if (text.text != info)
        {
            text.text = info;
        }
    }
}
