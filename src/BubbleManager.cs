/*
 * Spawns bubble prefabs under the scene object named BubbleRoot. It also loads the bubble sprite
 * holder that bubble items use to find their icons by name.
 */
using System.Collections.Generic;
using UnityEngine;
public class BubbleManager : Singleton<BubbleManager>
{
	//气泡管理器
	private GameObject bubbleRoot;
	public BubbleSprites bubbleSprites;
	protected override void Awake()
	{
		base.Awake();
		Init();
	}

	void Init()
	{
		if (bubbleRoot == null)
		{
			bubbleRoot = GameObject.Find("BubbleRoot");
		}
		if (bubbleSprites == null)
		{
			GameObject go = ProResourcesManager.Instance.Create("Prefabs/OneGame/Bubble/BubbleSprites", false);
			bubbleSprites = go.GetComponent<BubbleSprites>();
		}
	}

	public Bubble Create(string path, Transform trans)
	{
		// Init runs again here so that a Create call made before Awake still finds the root and
		// the sprites. The new bubble is placed at trans's position.
		Init();
		GameObject go = ProResourcesManager.Instance.Create(path, trans.position, Quaternion.identity, bubbleRoot.transform);
		return go.GetComponent<Bubble>();
	}
}

public class BubbleSprites : MonoBehaviour
{
	//食材精灵
	public List<Sprite> itemSprites = new List<Sprite>();

	void Awake()
	{
	}
	//获取某个食材精灵
	public Sprite GetSprite(string spritename)
	{
		// The first sprite whose name matches wins, and null comes back when none matches.
		Sprite sp = null;
		for (int i = 0; i < itemSprites.Count; i++)
		{
			if (itemSprites[i].name == spritename)
			{
				sp = itemSprites[i];
				break;
			}

		}
		return sp;
	}
}
