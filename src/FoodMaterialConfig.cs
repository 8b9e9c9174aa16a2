/// <summary>
/// Plain data row for one food material: id and name, cost and selling price, cooked and overdone
/// times, and image names for each cooking state, both plain and in bubbles.
/// </summary>
public class FoodMaterialConfig
{
    public int id;
    public string name;
    public int cost ; 
    public int sellingPrice; 
    public float cookedTime ; 
    public float overdoneTime ;
    public string imgUndercooked; //未熟
    public string imgCooked; //熟
    public string imgOverdown; //过度
    public string imgBubbleUndercooked; //未熟混合泡泡
    public string imgBubbleCooked;//熟混合泡泡
    public string imgBubbleOverdown;//过度混合泡泡
    public string imgBubbleNormal;//正常显示泡泡
}
