/*
 * Forwards a click to target through SendMessage. It does nothing without a target or a Message,
 * and passes Value as the argument only when Value is non-empty.
 */
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public GameObject target;
    public string Message = "";
    public string Value = "";

    public void Click()
    {
        if (target != null)
        {
            if ( !string.IsNullOrEmpty(Message) )
            {
                if (string.IsNullOrEmpty(Value))
                {
                    target.SendMessage(Message);
                }
                else
                {
                    target.SendMessage(Message, Value);
                }
            }
        }
    }
}
