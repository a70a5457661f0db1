// stand-in for the Unity Input System package: actions that the host performs and cancels by name
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        static readonly List<InputAction> enabledActions = new List<InputAction>();

        public string name { get; }
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name)
        {
            this.name = name;
        }

        public void Enable()
        {
            if (!enabledActions.Contains(this)) enabledActions.Add(this);
        }

        public void Disable()
        {
            enabledActions.Remove(this);
        }

        public struct CallbackContext
        {
            internal object value;

            public TValue ReadValue<TValue>() where TValue : struct
            {
                return value is TValue v ? v : default(TValue);
            }
        }

        // host-only: every enabled action of that name is performed with the value
        public static void Perform(string name, object value = null)
        {
            foreach (InputAction action in enabledActions.ToArray())
                if (action.name == name && enabledActions.Contains(action)) action.performed?.Invoke(new CallbackContext { value = value });
        }

        // host-only: every enabled action of that name is canceled
        public static void Cancel(string name)
        {
            foreach (InputAction action in enabledActions.ToArray())
                if (action.name == name && enabledActions.Contains(action)) action.canceled?.Invoke(new CallbackContext());
        }
    }
}
