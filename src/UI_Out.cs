/*
 * Moves an object to endValue with DOTween and destroys it when the move finishes. Awake settles
 * the start position, and nothing moves until onquit is called; the destroy callback runs only
 * after the delay and all LoopCount loops.
 */
using DG.Tweening;
using UnityEngine;



public class UI_Out : MonoBehaviour
{
    public Transform target;//要移动的物体
    public Vector3 endValue = new Vector3(1000f, 0f, 0f);//结束移动的位置 
    public Vector3 startValue = Vector3.zero;//动画开始前的位置
    public float time = 0.5f;//时间
    public int LoopCount = 1;//循环次数
    public float delayTime;//是否延时启动
    public Ease type;//动画类型  
    public bool isEnableStartValue;//是否可以使用开始值

    private Transform _transform;//执行当前脚本的物体
    private BaseUI _baseUi;
    private void Awake()
    {
        _transform = target == null ? transform : target;
        //判断物体开始的位置
        Vector3 s = startValue;
        // Unless isEnableStartValue is set, the current position is kept and copied into
        // startValue.
        if (!isEnableStartValue)
        {
            s = _transform.position;
        }
        _transform.position = s;
        startValue = s;
    }
    public void onquit()
    {
        var tweener = _transform.DOMove(endValue, time).SetLoops(LoopCount).SetEase(type).SetDelay(delayTime);
        //移动结束后销毁自己
        DOTween.Sequence().Append(tweener).AppendCallback(() => { Destroy(_transform.gameObject); });
    }
    private void ki()
    {
        Destroy(_transform.gameObject);
    }
}
