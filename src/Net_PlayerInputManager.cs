/*
 * Turns joystick, touch-button and keyboard input into the states of five MMInput buttons: A, S, D
 * and W for left, down, right and up, and J for confirm. Buttons are built in Awake.
 * Net_PlayerEntity calls the two per-frame methods only for the player this machine controls. The
 * update clears the four direction buttons, presses at most one from the joystick and ticks the
 * confirm button. The late update then turns J off, so a confirm lasts one frame. PCSetInput and
 * PCControl set the same buttons from given states or from the keyboard.
 */
using UnityEngine;
using UnityEngine.Events;
using MoreMountains.Tools;

public class Net_PlayerInputManager : MonoBehaviour
{
    /// <summary>
    /// This is the joystick dead zone: a direction is taken only when at least one axis reaches
    /// this magnitude. For example, (0.05, 0.08) is ignored while (0.05, 0.3) is not.
    /// </summary>
    [Range(0f, 1f)]
    public float joystickThreshold = 0.1f;

    public Net_PlayerEntity player;
    void Awake()
    {
        player = GetComponent<Net_PlayerEntity>();
        // Buttons are created in Awake, so they exist before Start or any per-frame call uses
        // them.
        InitializeButtons();
    }
    
    public ETCJoystick ETCJoystick_Move;
    public ETCButton ETCButton_EnterKey;
    void Start()
    {
        // Only the locally controlled copy looks up the EasyTouch controls. Other copies keep
        // these fields null and never reach PhoneControl.
        if (player.CanCtr() == false) return;
            
        ETCJoystick_Move= GameObject.Find("EasyTouchControlsCanvas").transform.Find("Joystick").GetComponent<ETCJoystick>();
        ETCButton_EnterKey =GameObject.Find("EasyTouchControlsCanvas").transform.Find("Button").GetComponent<ETCButton>();
        
        // Releasing the on-screen button sets J to ButtonUp, and EveryFrameLateUpdate turns it Off
        // again after the controller has read it.
        ETCButton_EnterKey.onUp.AddListener(()=>J__.State.ChangeState(MMInput.ButtonStates.ButtonUp));
        
    }
    
    /// Stores the mapping for the A button
    public MMInput.IMButton A__;
    /// Stores the mapping for the S button
    public MMInput.IMButton S__;
    /// Stores the mapping for the D button
    public MMInput.IMButton D__;
    /// Stores the mapping for the W button
    public MMInput.IMButton W__;
    /// Stores the mapping for the J button
    public MMInput.IMButton J__;

    /// Makes sure this component was instantiated with the appropriate buttons in the inspector
    private void OnValidate()
    {
        // Runs in the editor when the inspector changes, and fills in only the buttons that are
        // still null.
        if (A__ == null) { A__ = new MMInput.IMButton("", "", new MMInput.IMButton.ButtonDownMethodDelegate(AButtonDown), new MMInput.IMButton.ButtonPressedMethodDelegate(AButtonPressed), new MMInput.IMButton.ButtonUpMethodDelegate(AButtonUp)); }
        if (S__ == null) { S__ = new MMInput.IMButton("", "", new MMInput.IMButton.ButtonDownMethodDelegate(SButtonDown), new MMInput.IMButton.ButtonPressedMethodDelegate(SButtonPressed), new MMInput.IMButton.ButtonUpMethodDelegate(SButtonUp)); }
        if (D__ == null) { D__ = new MMInput.IMButton("", "", new MMInput.IMButton.ButtonDownMethodDelegate(DButtonDown), new MMInput.IMButton.ButtonPressedMethodDelegate(DButtonPressed), new MMInput.IMButton.ButtonUpMethodDelegate(DButtonUp)); }
        if (W__ == null) { W__ = new MMInput.IMButton("", "", new MMInput.IMButton.ButtonDownMethodDelegate(WButtonDown), new MMInput.IMButton.ButtonPressedMethodDelegate(WButtonPressed), new MMInput.IMButton.ButtonUpMethodDelegate(WButtonUp)); }
        if (J__ == null) { J__ = new MMInput.IMButton("", "", new MMInput.IMButton.ButtonDownMethodDelegate(JButtonDown), new MMInput.IMButton.ButtonPressedMethodDelegate(JButtonPressed), new MMInput.IMButton.ButtonUpMethodDelegate(JButtonUp)); }
    }

    /// Initializes the various buttons
    private void InitializeButtons()
    {
        // Unlike OnValidate, this replaces every button. Each gets empty names and its own down,
        // pressed and up callbacks.
        A__ = new MMInput.IMButton("", "", new MMInput.IMButton.ButtonDownMethodDelegate(AButtonDown), new MMInput.IMButton.ButtonPressedMethodDelegate(AButtonPressed), new MMInput.IMButton.ButtonUpMethodDelegate(AButtonUp));
        S__ = new MMInput.IMButton("", "", new MMInput.IMButton.ButtonDownMethodDelegate(SButtonDown), new MMInput.IMButton.ButtonPressedMethodDelegate(SButtonPressed), new MMInput.IMButton.ButtonUpMethodDelegate(SButtonUp));
        D__ = new MMInput.IMButton("", "", new MMInput.IMButton.ButtonDownMethodDelegate(DButtonDown), new MMInput.IMButton.ButtonPressedMethodDelegate(DButtonPressed), new MMInput.IMButton.ButtonUpMethodDelegate(DButtonUp));
        W__ = new MMInput.IMButton("", "", new MMInput.IMButton.ButtonDownMethodDelegate(WButtonDown), new MMInput.IMButton.ButtonPressedMethodDelegate(WButtonPressed), new MMInput.IMButton.ButtonUpMethodDelegate(WButtonUp));
        J__ = new MMInput.IMButton("", "", new MMInput.IMButton.ButtonDownMethodDelegate(JButtonDown), new MMInput.IMButton.ButtonPressedMethodDelegate(JButtonPressed), new MMInput.IMButton.ButtonUpMethodDelegate(JButtonUp));
    }

    /// <summary>
    /// Resets the state of all keys except Jump to false.
    /// We use this to "coerce" a released ("falsed") input for controller. The Character is still "looking" for inputs,
    /// but all input buttons are false now. What this does in essence is release each key periodically. If the key is held
    /// on the controller, we fire it again next frame, thus allowing a user to hold a key down. 
    /// </summary>
    private void ResetKey()
    {
        // J keeps its state here; it is cleared in EveryFrameLateUpdate, after the controller has
        // read it.
        A__.State.ChangeState(MMInput.ButtonStates.Off);
        S__.State.ChangeState(MMInput.ButtonStates.Off);
        D__.State.ChangeState(MMInput.ButtonStates.Off);
        W__.State.ChangeState(MMInput.ButtonStates.Off);
    }

    /// <summary>
    /// In Update, we handle input detection
    /// </summary>
    public void EveryFrameUpdate()
    {
        // Clearing comes first, so a direction not held this frame ends up Off, and a held one is
        // pressed again by PhoneControl.
        ResetKey();

        PhoneControl();
    }
    

    public void EveryFrameLateUpdate()
    {
        // Runs after the controller's update in the same frame, so J's state is seen once and then
        // dropped.
        J__.State.ChangeState(MMInput.ButtonStates.Off);
    }

    public void PCSetInput(MMInput.ButtonStates A, MMInput.ButtonStates S, MMInput.ButtonStates D, MMInput.ButtonStates W, MMInput.ButtonStates OK, bool Forword, bool Back, bool Up, bool Down)
    {
        // update the Character's states
        ResetKey();

        // Each button takes the given state directly, so the caller chooses down, pressed or up
        // for all five buttons, including J.
        A__.State.ChangeState(A);
        S__.State.ChangeState(S);
        D__.State.ChangeState(D);
        W__.State.ChangeState(W);
        J__.State.ChangeState(OK);
    }

    public void PhoneControl()
    {
        // The axes are read by name, so the scene's joystick has to feed axes called Horizontal
        // and Vertical.
        float horizontal = ETCInput.GetAxis("Horizontal");
        float vertical = ETCInput.GetAxis("Vertical");
        
        CalculateDir(new Vector2(horizontal, vertical));
        // The confirm button is ticked here, inside the player's Update. Any release it reports
        // therefore lands before the controller runs and before EveryFrameLateUpdate clears J.
        ETCButton_EnterKey.Update();
        ETCButton_EnterKey.LateUpdate();
    }

    void CalculateDir(Vector2 dir){
        // Both axes must be under the threshold for the input to be skipped; one strong axis is
        // enough to pick a direction.
        if(Mathf.Abs(dir.x) < joystickThreshold && Mathf.Abs(dir.y) < joystickThreshold){
            return;
        }

        // Angles are unsigned values from 0 to 180, so the two together decide the sector. Each of
        // right, up and left takes a 90° wedge, and whatever is left counts as down. An exact
        // upward diagonal, such as (0.7, 0.7) with angleToUp = 45, counts as up.
        float angleToRight = Vector2.Angle(dir, Vector2.right);
        float angleToUp = Vector2.Angle(dir, Vector2.up);

        // right
        if(angleToRight < 45){
            D__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
            return;
        }
        // up
        if(angleToUp <= 45){
            W__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
            return;
        }

        // left
        if(angleToRight > 135){
            A__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
            return;
        }

        // down
        S__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
    }
    /// <summary>
    /// Reads the keyboard instead of the joystick. GetKeyDown takes priority over GetKey, and a
    /// release in the same frame overwrites either state with ButtonUp. Unlike CalculateDir, this
    /// lets several direction keys be active at once.
    /// </summary>
    public void PCControl()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            A__.State.ChangeState(MMInput.ButtonStates.ButtonDown);
        }
        else if (Input.GetKey(KeyCode.A))
        {
            A__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            A__.State.ChangeState(MMInput.ButtonStates.ButtonUp);
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            S__.State.ChangeState(MMInput.ButtonStates.ButtonDown);
        }
        else if (Input.GetKey(KeyCode.S))
        {
            S__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            S__.State.ChangeState(MMInput.ButtonStates.ButtonUp);
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            D__.State.ChangeState(MMInput.ButtonStates.ButtonDown);
        }
        else if (Input.GetKey(KeyCode.D))
        {
            D__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            D__.State.ChangeState(MMInput.ButtonStates.ButtonUp);
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            W__.State.ChangeState(MMInput.ButtonStates.ButtonDown);
        }
        else if (Input.GetKey(KeyCode.W))
        {
            W__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
        }
        if (Input.GetKeyUp(KeyCode.W))
        {
            W__.State.ChangeState(MMInput.ButtonStates.ButtonUp);
        }

        if (Input.GetKeyDown(KeyCode.J))
        {
            J__.State.ChangeState(MMInput.ButtonStates.ButtonDown);
        }
        else if (Input.GetKey(KeyCode.J))
        {
            J__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
        }
        if (Input.GetKeyUp(KeyCode.J))
        {
            J__.State.ChangeState(MMInput.ButtonStates.ButtonUp);
        }
    }

    /// <summary>
    /// These are the callbacks passed to each IMButton when it is created; each one sets only its
    /// own button's state.
    /// </summary>
    public virtual void AButtonDown()
    {
        A__.State.ChangeState(MMInput.ButtonStates.ButtonDown);
    }

    public virtual void AButtonPressed()
    {
        A__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
    }

    public virtual void AButtonUp()
    {
        A__.State.ChangeState(MMInput.ButtonStates.ButtonUp);
    }

    public virtual void SButtonDown()
    {
        S__.State.ChangeState(MMInput.ButtonStates.ButtonDown);
    }

    public virtual void SButtonPressed()
    {
        S__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
    }

    public virtual void SButtonUp()
    {
        S__.State.ChangeState(MMInput.ButtonStates.ButtonUp);
    }

    public virtual void DButtonDown()
    {
        D__.State.ChangeState(MMInput.ButtonStates.ButtonDown);
    }

    public virtual void DButtonPressed()
    {
        D__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
    }

    public virtual void DButtonUp()
    {
        D__.State.ChangeState(MMInput.ButtonStates.ButtonUp);
    }

    public virtual void WButtonDown()
    {
        W__.State.ChangeState(MMInput.ButtonStates.ButtonDown);
    }

    public virtual void WButtonPressed()
    {
        W__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
    }

    public virtual void WButtonUp()
    {
        W__.State.ChangeState(MMInput.ButtonStates.ButtonUp);
    }

    public virtual void JButtonDown()
    {
        J__.State.ChangeState(MMInput.ButtonStates.ButtonDown);
    }

    public virtual void JButtonPressed()
    {
        J__.State.ChangeState(MMInput.ButtonStates.ButtonPressed);
    }

    public virtual void JButtonUp()
    {
        J__.State.ChangeState(MMInput.ButtonStates.ButtonUp);
    }
}
