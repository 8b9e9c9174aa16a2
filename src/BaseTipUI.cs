/*
 * Base class for tip popups. Open and Close pass straight through to the TipUIManager singleton,
 * and OnEnter and OnExit are empty hooks for subclasses to override.
 */
using UnityEngine;
public class BaseTipUI : MonoBehaviour
{
    public virtual T Open<T>(bool cache = false) where T : BaseTipUI
    {
        return Singleton<TipUIManager>.Instance.Open<T>(cache);
    }
    public virtual void Close<T>(T t, bool cache = false) where T : BaseTipUI
    {
        Singleton<TipUIManager>.Instance.Close<T>(t, cache);
    }
    public virtual void OnEnter()
    {

    }
    public virtual void OnExit()
    {

    }
}
