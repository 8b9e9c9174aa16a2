/*
 * Screen base that runs onEnter at Start and calls OnBack on Escape, but only while uiMgr reports
 * it as the top UI.
 */
using UnityEngine;

public class PhoneBaseUI : BaseUI
{
    public override void Start()
    {
        onEnter();
    }

    protected virtual void Update()
    {
        if (Singleton<uiMgr>.getMe().getTopUi() != this)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }
    }
    public virtual void OnBack()
    {

    }

}
