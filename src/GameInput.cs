/// <summary>
/// The buttons that the prompts ask for.
/// </summary>
public static class GameInput
{
    /// <summary>
    /// Each name is the name of an input action in the InputActionAsset, which finds it by that name.
    /// </summary>
    public enum KeyMap
    {
        Interact,
        Jump,
        Crouch,
        Sprint
    }
}
