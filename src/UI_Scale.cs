/*
 * Sets an object's scale to startValue in Awake, then tweens it to endValue in Start with DOTween.
 */
using DG.Tweening;
using UnityEngine;

public class UI_Scale : MonoBehaviour
{
    public Transform target;//要缩放的物体
    public Vector3 endValue = Vector3.one;//结束时的缩放
    public Vector3 startValue = Vector3.zero;//动画开始前的缩放
    public float time = 0.5f;//时间
    public int LoopCount = 1;//循环次数
    public float delayTime;//是否延时启动
    public Ease type;//动画类型
    private Transform _transform;

    private void Awake()
    {
        _transform = target == null ? transform : target;
        _transform.localScale = startValue;
    }
    private void Start()
    {
        // SetUpdate(true) makes the tween ignore Time.timeScale, so it still runs when the time
        // scale is zero.
        _transform.DOScale(endValue, time).SetLoops(LoopCount).SetEase(type).SetDelay(delayTime).SetUpdate(true);
    }
}
