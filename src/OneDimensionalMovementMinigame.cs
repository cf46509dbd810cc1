/*
 * Moves its transform along one local axis from stick or key input, easing velocity toward the
 * input value over time. Move records the target and the velocity at the moment of input. Update
 * interpolates from that starting velocity, shapes the result through an acceleration or
 * deceleration curve, and clamps the position within Bounds.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class OneDimensionalMovementMinigame : MonoBehaviour {

    [SerializeField] private AnimationCurve accelerationCurve;
    [SerializeField] private AnimationCurve decelerationCurve;
    [SerializeField] private bool keepSpeedAtTurn;
    [Tooltip("How many seconds to go from 0 to fastest possible")]
    public float accelerationDuration = 1;

    [Tooltip( "How many seconds to go from fastest speed to 0" )]
    public float decelerationDuration = 1;
    public float maxSpeed = 10;
    [SerializeField] private bool isHorizontal = true;
    [SerializeField] private FloatRange Bounds = new FloatRange( -422.24f, 422.24f );

    private float targetVelocity_unitScale;
    private float currentVelocity_unitScale;
    private float velocityAtInput;
    private float timeOfInput = -10;
    private bool isAccelerating;

    public void Move( InputAction.CallbackContext ctx ) {
        float rawInput = isHorizontal ? ctx.ReadValue<Vector2>().x : ctx.ReadValue<Vector2>().y;

        // The ramp clock restarts whenever the input differs from the current velocity; input
        // equal to it leaves the timing alone.
        if ( currentVelocity_unitScale != rawInput ) {
            timeOfInput = Time.time;
        }

        // Reversing direction drops velocity to zero, so the ramp starts from rest unless the
        // input direction is kept. Letting go (zero input) is no reversal: it decelerates either way.
        if (rawInput != 0 && Mathf.Sign( currentVelocity_unitScale ) != Mathf.Sign( rawInput ) ) {
            currentVelocity_unitScale = 0;
        }
        targetVelocity_unitScale = rawInput;
        velocityAtInput = currentVelocity_unitScale;
        isAccelerating = rawInput != 0;
    }

    private void Update() {
        if ( velocityAtInput == targetVelocity_unitScale ) {
            
            currentVelocity_unitScale = targetVelocity_unitScale;
        }
        else {
            float duration = isAccelerating ? accelerationDuration : decelerationDuration;
            float velocityDifferenceAtInput = Mathf.Abs( velocityAtInput - targetVelocity_unitScale );

            // The ramp time scales with how far the velocity must change: with
            // accelerationDuration 1, going from 0 to 1 takes 1 second and going from 0.5 to 1
            // takes 0.5 seconds.
            float speedAdjustedDuration = velocityDifferenceAtInput * duration;
            float factor = Mathf.Clamp01( ( Time.time - timeOfInput ) / speedAdjustedDuration );
            if (isAccelerating) {
                currentVelocity_unitScale = Mathf.Lerp( velocityAtInput, targetVelocity_unitScale, factor );
            }
            else {
                currentVelocity_unitScale = Mathf.Lerp( velocityAtInput, 0, factor );
            }
        }

        float speed = currentVelocity_unitScale;
        if ( speed != 0 ) {
            // The curve maps the linear unit-scale velocity to a speed factor, and the sign is
            // reapplied before multiplying by maxSpeed.
            speed = (isAccelerating ? accelerationCurve : decelerationCurve).Evaluate( Mathf.Abs( currentVelocity_unitScale ) ) * Mathf.Sign(speed);
        }

        float pos = (isHorizontal ? transform.localPosition.x : transform.localPosition.y ) + speed * maxSpeed * Time.deltaTime;
        pos = Mathf.Clamp( pos, Bounds.Min, Bounds.Max );

        if (isHorizontal) {
            // z is set to 0 on every write, in both branches.
            transform.localPosition = new Vector3( pos, transform.localPosition.y, 0 );
        }
        else {
            transform.localPosition = new Vector3( transform.localPosition.x, pos, 0 );
        }
    }
}
