// Stand-in for the Unity Input System's InputAction (not on this machine): the host builds a CallbackContext
// for each press, release or move of the player's.
namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public string name { get; }

        public InputAction(string name)
        {
            this.name = name;
        }

        public struct CallbackContext
        {
            readonly object value;

            public CallbackContext(InputAction action, bool started, bool canceled, object value = null)
            {
                this.action = action;
                this.started = started;
                this.canceled = canceled;
                this.value = value;
            }

            public InputAction action { get; }
            public bool started { get; }
            public bool canceled { get; }

            public T ReadValue<T>() where T : struct => value is T read ? read : default;
        }
    }
}
