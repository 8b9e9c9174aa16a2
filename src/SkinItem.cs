/*
 * UI entry for one skin. Awake takes the Button on this object and looks up a "select" Image child
 * and a "Text" Text child, which must exist. SetData stores the price and writes the text straight
 * to the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinItem : MonoBehaviour
{
    public Button Btn;
    public Image btnSelectImg;
    public Text showText;
    public string skinname;
    public int skinid;
    public int price;
    public string show;

    public void SetData(int price,string show)
    {
        this.price = price;
        showText.text = show;
    }



    private void Awake()
    {
        Btn = GetComponent<Button>();
        btnSelectImg = transform.Find("select").GetComponent<Image>();
        showText = transform.Find("Text").GetComponent<Text>();
    }
}
