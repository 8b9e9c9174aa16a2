/*
 * A loading panel with a text label and a close button. The static ShowOrHide shows or hides it by
 * name and can add a callback to OnClose. Close runs those callbacks before hiding the panel, and
 * callbacks added by repeated calls pile up until OnDestroy clears them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Loading : PhoneBaseUI
{
    public static string uiname = "UI_Loading";
    public Text showText;
    public Button closeBtn;

    public Action OnClose;

    public static UI_Loading ShowOrHide(bool flag,Action onclose = null)
    {
        UI_Loading ui = (UI_Loading)ShowOrHide(uiname, flag, null);
        if (onclose != null)
            ui.OnClose += onclose;
        return ui;
    }

    public static BaseUI getMe()
    {
        return BaseUI.getMe(uiname);
    }


    public override void Start ()
    {
	    base.Start();
	    showText = transform.Find("Text").GetComponent<Text>();
	    closeBtn = transform.Find("CloseBtn").GetComponent<Button>();
	    closeBtn.onClick.AddListener(Close);
    }

    public override void OnDestroy()
    {
	    OnClose = null;   
    }

    public void SetText(string text)
    {
	    // SetText may run before Start has assigned showText, for example right after ShowOrHide
	    // returns, so it looks the label up itself when needed.
	    if (showText == null)
	    {
		    showText = transform.Find("Text").GetComponent<Text>();
	    }
	    showText.text = text;
    }

    public void Close()
    {
	    if (OnClose != null)
	    {
		    OnClose();
	    }

	    ShowOrHide(false);
    }
    
}
