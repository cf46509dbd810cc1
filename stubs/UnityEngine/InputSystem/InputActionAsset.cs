// Stand-in for the Unity Input System's InputActionAsset (not on this machine): the actions, found by name.
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputActionAsset : Object
    {
        readonly InputAction[] actions;

        public InputActionAsset(params InputAction[] actions)
        {
            this.actions = actions;
        }

        public InputAction FindAction(string actionNameOrId) => actions.FirstOrDefault(a => a.name == actionNameOrId);
    }
}
