// Stand-in for EasyTouch Controls (ETC*): the on-screen joystick and button, worked here from the keyboard
// (the joystick from A/D and S/W, the button from J).
using UnityEngine;
using UnityEngine.Events;

public class ETCBase : MonoBehaviour
{
    public virtual void Update()
    {
    }

    public virtual void LateUpdate()
    {
    }
}

public class ETCButton : ETCBase
{
    public class OnUPHandler : UnityEvent
    {
    }

    public OnUPHandler onUp = new OnUPHandler();

    private int lastUpFrame = -1;

    /// <summary>Raises onUp when the key goes up; only once a frame, however often Update is called.</summary>
    public override void Update()
    {
        if (Input.GetKeyUp(KeyCode.J) && lastUpFrame != Time.frameCount)
        {
            lastUpFrame = Time.frameCount;
            onUp.Invoke();
        }
    }
}

public class ETCJoystick : ETCBase
{
    internal float Axis(KeyCode negative, KeyCode positive)
    {
        return (Input.GetKey(positive) ? 1f : 0f) - (Input.GetKey(negative) ? 1f : 0f);
    }
}

public static class ETCInput
{
    /// <summary>"Horizontal" or "Vertical" of the active joystick in the world; 0 when there is none.</summary>
    public static float GetAxis(string axisName)
    {
        ETCJoystick joystick = Object.FindObjectOfType<ETCJoystick>();
        if (joystick == null)
            return 0f;
        if (axisName == "Horizontal")
            return joystick.Axis(KeyCode.A, KeyCode.D);
        if (axisName == "Vertical")
            return joystick.Axis(KeyCode.S, KeyCode.W);
        return 0f;
    }
}
