/*
 * Bubble item that stores the ingredient of the finished food it stands for.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
public class ResultFoodBubbleItem : BubbleItem
{
	//成品食物气泡

	//执行任务的食材
	private BaseFoodMaterial foodMaterial;
	public void SetFoodMaterial(BaseFoodMaterial foodMaterial)
	{
		this.foodMaterial = foodMaterial;

	}
}
