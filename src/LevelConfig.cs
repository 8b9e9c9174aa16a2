/// <summary>
/// Plain data row for one level: scene, starting coins, fight time, three award conditions with
/// their awards, battle admission, win, lose and dogfall values, and minFoodM and maxFoodM.
/// </summary>
public class LevelConfig
{
    public int id;
    public string name;
    public string scene;
    public int initCoin;
    public float fightTime;
    public int awardCondition1;
    public int awardCondition2;
    public int awardCondition3;
    public int award1;
    public int award2;
    public int award3;
    public int battleAdmission;
    public int battleWin;
    public int battleLose;
    public int battleDogfall;
    public int minFoodM;
    public int maxFoodM;
}
