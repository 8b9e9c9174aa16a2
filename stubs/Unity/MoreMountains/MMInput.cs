// Stand-in for MoreMountains.Tools MMInput: input buttons, each with a state machine of button states.
namespace MoreMountains.Tools
{
    public static class MMInput
    {
        public enum ButtonStates { Off, ButtonDown, ButtonPressed, ButtonUp }

        public class IMButton
        {
            public delegate void ButtonDownMethodDelegate();
            public delegate void ButtonPressedMethodDelegate();
            public delegate void ButtonUpMethodDelegate();

            public MMStateMachine<ButtonStates> State { get; protected set; }

            /// <summary>The game sets the state itself (ChangeState), so the trigger delegates are never called here.</summary>
            public IMButton(string playerID, string buttonID, ButtonDownMethodDelegate btnDown = null, ButtonPressedMethodDelegate btnPressed = null, ButtonUpMethodDelegate btnUp = null)
            {
                State = new MMStateMachine<ButtonStates>();
            }
        }
    }
}
