/*
 * Counts quick presses on this UI element and opens the UI_BackDoor panel once opentimes presses
 * arrive, each within interval seconds of the previous one. Update only runs down the countdown,
 * and a longer pause resets the count.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BackDoor : MonoBehaviour
    , IPointerDownHandler
    , IPointerUpHandler
{
    private bool IsTiming;

    public int opentimes = 5;
    public int clickTimes;

    public float interval = .3f;
    private float CountDown;
 

    // Use this for initialization
    void Start()
    {
        CountDown = interval;
        clickTimes = 0;

       
    }

    // Update is called once per frame
    void Update()
    {
        if (IsTiming)
        {
            CountDown -= Time.deltaTime;

            // 使用小于名额, 保证计时最小化.
            if (CountDown <= 0)
            {
                IsTiming = false;
                clickTimes = 0;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        IsTiming = true;
        clickTimes++;

        // Each press restarts the window, so with interval 0.3 and opentimes 5, five presses each
        // under 0.3 s apart open the panel.
        CountDown = interval;
        if (clickTimes >= opentimes)
        {
            clickTimes = 0;
            UI_BackDoor.ShowOrHide(true);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

}
