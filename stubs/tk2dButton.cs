// Stand-in for 2D Toolkit's button: when the player presses it, it sends its message to its target,
// only while it is enabled.
using UnityEngine;

public class tk2dButton : Behaviour
{
    public GameObject targetObject;
    public string messageName;
    public void Press() { if (enabled) targetObject.SendMessage(messageName); }
}
