/*
 * Level config record with level, enemy cap and radius fields, whose getFilePath names the
 * levelconfig data source.
 */
using UnityEngine;
using DG.Tweening;

public class levelconfig: GameConfigDataBase
{
    /// <summary>
    /// ID
    /// </summary>
    public int id;
    public int level;
    public int maxenemy;
    public float radiusPer;

    protected override string getFilePath() {
        return "levelconfig";
    }
}
