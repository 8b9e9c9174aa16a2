/*
 * Chooses which of four Spine skeleton children is visible and plays looping animations on that
 * one. Awake finds the four skins by child path. Start reads the player's skin id from room data
 * and applies it. SetAnim maps a key and facing to an animation name, and PlayAnim plays it on
 * curSkin, so a skin must be chosen before anything is played.
 */
using UnityEngine;
using Spine.Unity;

public class Net_PlayerAnimController : MonoBehaviour
{

	Net_PlayerController playerCtr;
	Net_PlayerEntity player;
	public SkeletonAnimation defaultSkin;
	// 修罗
	public SkeletonAnimation boy;
	// 龙女
	public SkeletonAnimation girl;
	// 猫耳
	public SkeletonAnimation cat;
	public SkeletonAnimation curSkin;

	Transform root;
	public int skinID;
	void Awake()
	{
		// Each path must exist under this transform, or the chained GetComponent call throws.
		defaultSkin = transform.Find("skin/default").GetComponent<SkeletonAnimation>();
		boy = transform.Find("skin/boy").GetComponent<SkeletonAnimation>();
		girl = transform.Find("skin/girl").GetComponent<SkeletonAnimation>();
		cat = transform.Find("skin/cat").GetComponent<SkeletonAnimation>();
		playerCtr = GetComponent<Net_PlayerController>();
		player = GetComponent<Net_PlayerEntity>();
	}
	private void Start()
	{
		// Runs in Start so that player, set in Awake, is available. The room data must hold an
		// entry for this PlayerID.
		skinID = Net_RoomData.Instance.GetData(player.PlayerID).skinid;
		SetSkin(skinID);
	}
	/// <summary>
	/// Ids 1001–1004 map to default, boy, girl and cat; any other id leaves curSkin as it was.
	/// The chosen skin is shown and every other one hidden.
	/// </summary>
	public void SetSkin(int skinid)
	{
		SkeletonAnimation[] skins = new SkeletonAnimation[] { defaultSkin, cat, girl, boy };

		if (skinid == 1001)
			curSkin = defaultSkin;
		if (skinid == 1002)
			curSkin = boy;
		if (skinid == 1003)
			curSkin = girl;
		if (skinid == 1004)
			curSkin = cat;
		for (int i = 0; i < skins.Length; i++)
		{
			// If curSkin is still null because no valid id has been given yet, every skin is
			// hidden.
			skins[i].gameObject.SetActive(skins[i] == curSkin);
		}

	}


	/// <summary>
	/// Any arrow key plays the movement name for the facing. Every other key, including None, plays
	/// the name from GetIdleAnimName.
	/// </summary>
	public void SetAnim(KeyCode key, Vector2 orientation)
	{
		Debug.Log("设置动画 " + key);
		switch (key)
		{
			case KeyCode.UpArrow:
				PlayAnim(GetMoveAnimName(orientation));
				break;
			case KeyCode.LeftArrow:
				PlayAnim(GetMoveAnimName(orientation));
				break;
			case KeyCode.RightArrow:
				PlayAnim(GetMoveAnimName(orientation));
				break;
			case KeyCode.DownArrow:
				PlayAnim(GetMoveAnimName(orientation));
				break;
			default:
				PlayAnim(GetIdleAnimName(orientation));
				break;
		}

	}
	public void PlayAnim(string name)
	{
		// Sets track 0 with looping on, replacing whatever that track was playing.
		curSkin.state.SetAnimation(0, name, true);
	}

	private string GetIdleAnimName(Vector2 orientation)
	{
		// An orientation that is not one of the four unit directions logs an error and returns the
		// empty name.
		string name = "";
		if (Vector2.up == orientation)
		{
			name = "beimian_daiji";
		}
		else if (Vector2.down == orientation)
		{
			name = "zhengmian_daiji";
		}
		else if (Vector2.left == orientation)
		{
			name = "zuoce_daiji";
		}
		else if (Vector2.right == orientation)
		{
			name = "youce_daiji";
		}
		else
		{
			Debug.LogError("传入的方向错误：" + orientation);
		}
		return name;
	}

	private string GetMoveAnimName(Vector2 orientation)
	{
		string name = "";
		if (Vector2.up == orientation)
		{
			name = "beimian";
		}
		else if (Vector2.down == orientation)
		{
			name = "zhengmian";
		}
		else if (Vector2.left == orientation)
		{
			name = "zuoce";
		}
		else if (Vector2.right == orientation)
		{
			name = "youce";
		}
		else
		{
			Debug.LogError("传入的方向错误：" + orientation);
		}
		return name;
	}
}
