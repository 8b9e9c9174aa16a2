/*
 * Bubble over a finished food, whose items each link to that food's matching ingredient. Update
 * moves it to the food's bubble anchor every frame.
 */
using UnityEngine;
public class ResultFoodBubble : Bubble
{
	//结果食物气泡
	private ResultFood resultFood;

	public override void InitBubble()
	{
		base.InitBubble();
		_BubbleType = BubbleType.ResultFoodBubble;
	}


	public void SetResultFood(ResultFood resultFood)
	{
		this.resultFood = resultFood;
	}

	public override BubbleItem AddItem(BubbleItemType type, string spritename)
	{
		ResultFoodBubbleItem item = base.AddItem(type, spritename) as ResultFoodBubbleItem;
		item.SetFoodMaterial(resultFood.GetFoodMaterial((FoodMaterialType)type));
		return item;
	}

	// Update is called once per frame
	void Update()
	{
		if (resultFood != null)
		{
			//同步位置
			transform.position = resultFood.bubbleRoot.position;
		}
	}
}
