/*
 * Holds the seven named actions the player reads and switches them on or off together; Enable and
 * Disable loop over an array built from the fields on each call, so a replaced field is picked up.
 */
using UnityEngine.InputSystem;

// the class Unity generates from the player's input actions, written plainly
public class PlayerControls
{
    public PlayerActions Player = new PlayerActions();

    public class PlayerActions
    {
        /// <summary>
        /// These names are the ones Program accepts and passes to Perform and Cancel, which match
        /// actions by name.
        /// </summary>
        public InputAction Move = new InputAction("Move");
        public InputAction Aim = new InputAction("Aim");
        public InputAction Shoot = new InputAction("Shoot");
        public InputAction Boost = new InputAction("Boost");
        public InputAction ChangeWeapon = new InputAction("ChangeWeapon");
        public InputAction GodMode = new InputAction("GodMode");
        public InputAction ChangeLevel = new InputAction("ChangeLevel");

        public void Enable()
        {
            foreach (InputAction action in actions())
            {
                action.Enable();
            }
        }

        public void Disable()
        {
            foreach (InputAction action in actions())
            {
                action.Disable();
            }
        }

        private InputAction[] actions()
        {
            return new InputAction[] { Move, Aim, Shoot, Boost, ChangeWeapon, GodMode, ChangeLevel };
        }
    }
}
