/// <summary>
/// Plain data row for a skin: id, description, name and price.
/// </summary>
public class SkinConfig
{
    public int id;
    public string description;
    public string name;
    public int price;
}
