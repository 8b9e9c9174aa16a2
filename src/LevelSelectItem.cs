/*
 * Holds one level button's settings (id, starting coins, award condition, fight time) set in the
 * Inspector, and caches its Button in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectItem : MonoBehaviour
{
    public Button Btn; 
    public int id;
    public int initCoin;
    public int awardCondition1;
    public float fightTime;
    private void Awake()
    {
        Btn = GetComponent<Button>();
    }
}
