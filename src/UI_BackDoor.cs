/*
 * Panel shown or hidden by its type name through the inherited ShowOrHide; its button submits an
 * integer to GlobalData and its close button hides it.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_BackDoor : PhoneBaseUI
{
    public static string uiname = typeof(UI_BackDoor).Name;
    public InputField inpute;
    public Button btn;
    public Button close;

    public static void ShowOrHide(bool flag)
    {
        ShowOrHide(uiname, flag);
    }

    public override void Start()
    {
        base.Start();    
        btn.onClick.AddListener(Click);
        close.onClick.AddListener(Close);
    }

    private void  Click()
    {
        int num = 0;
        // Empty or non-numeric text fails the parse, and the click does nothing.
        if( int.TryParse(inpute.text, out num))
        {
            GlobalData.Instance.AddOrSetGoldCoin(num);
        }

    }
    private void Close()
    {
        ShowOrHide(false);
    }
}
