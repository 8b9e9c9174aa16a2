/*
 * Singleton that creates bubbles. It lazily finds the scene's BubbleRoot object and loads the
 * shared sprite table prefab, then instantiates bubble prefabs at a given transform's position
 * under that root.
 */
using UnityEngine;

public class Net_BubbleManager : Singleton<Net_BubbleManager>
{
    public GameObject bubbleRoot;

    public Net_BubbleSprites bubbleSprites;

    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    private void Init()
    {
        if (bubbleRoot == null)
        {
            bubbleRoot = GameObject.Find("BubbleRoot");
        }

        if (bubbleSprites == null)
        {
            GameObject obj = ProResourcesManager.Instance.Create("Prefabs/TwoGame/Bubble/BubbleSprites", false);
            bubbleSprites = obj.GetComponent<Net_BubbleSprites>();
        }
    }

    public Net_Bubble Create(string path, Transform trans)
    {
        // Init fills only the fields that are still null, so calling it again here lets Create
        // work even if BubbleRoot could not be found at Awake.
        Init();

        GameObject obj = ProResourcesManager.Instance.Create(path, trans.position, Quaternion.identity, bubbleRoot);
        return obj.GetComponent<Net_Bubble>();
    }
}
