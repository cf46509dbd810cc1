/*
 * Routes input callbacks to the hold prompts. A press or release goes to the first non-null prompt
 * that accepts it, and a press that no prompt accepts fires OnWrongButton; unmatched releases and
 * other phases are ignored.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class HoldQTEController : MonoBehaviour
{
    public HoldQTE[] QTEs;

    public UnityEvent OnWrongButton;

    [SerializeField] bool IsDeactivated;
    public void Deactivate() => IsDeactivated = true;

    public void OnInput(InputAction.CallbackContext ctx)
    {
        if(IsDeactivated)
            return;

        foreach(var hold in QTEs)
        {

            if(hold == null)
                continue;
                
            if(ctx.started && hold.AttemptHold(ctx.action))
                return;
            else if(ctx.canceled && hold.AttemptRelease(ctx.action))
                return;
        }

        if(ctx.started)
            OnWrongButton?.Invoke();

        return;
    }
}
