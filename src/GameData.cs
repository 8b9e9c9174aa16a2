public class GameData {
    public string playName; //玩家名

    public int Score; //当前得分

    private int maxScore = 0; //最高得分
    //关卡
    public int level;

    public int Gold; //钻石


    //更新进度
    public int checkpost;

    public int MaxScore {
        get {
            if (Score > maxScore) maxScore = Score;
            return maxScore;
        }
    }

    //计算总局数
    public int match;
    //计算胜利局
    public int Winmatch;
    //计算胜利百分比
    public float WinPer;
}
