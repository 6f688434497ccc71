// Stand-in for the Input System's Mouse (UnityEngine.InputSystem), set by the host; Engine clears the delta each frame.
namespace UnityEngine.InputSystem;

public class Mouse
{
    public static Mouse current;
    public readonly Vector2Control position = new Vector2Control(), delta = new Vector2Control();
}

public class Vector2Control
{
    public Vector2 value;
    public Vector2 ReadValue() => value;
}
