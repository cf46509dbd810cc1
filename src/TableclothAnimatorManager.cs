/*
 * Drives the blowing animation for a cloth section. Blow triggers the animator state named after
 * the section's zone, waits for it to begin, warns the cloth and then clears the preparing flag.
 * While a blow plays, UndoBlowing and ResumeBlowing hold or release it through the animator's
 * Direction and IsHeld parameters, and Update releases any hold once the animator is back in Idle.
 * The initialize methods choose which animator and exit-time table are used.
 */
using System;
using System.Collections;
using UnityEngine;

public class TableclothAnimatorManager : MonoBehaviour {

    [SerializeField] private Animator Animator;
    [SerializeField] private Animator PizzeriaAnimator;
    [SerializeField] private Animator HouseAnimator;
    [SerializeField] private SpriteRenderer PizzeriaTablecloth;
    [SerializeField] private Color PizzeraTableclothColor;
    [SerializeField] private Color MasterBedBlanketColor;
    private bool isPreparingWarning;
    private WavingCloth currentClothSection;
    private bool isHeld;

    public ExitTimes ProperExitTimes;

    [SerializeField] UnityEngine.Events.UnityEvent onStartBlow;
    string animatorIdleName = "Idle";
    public bool IsPreparingToBlow => isPreparingWarning;

    [Serializable]
    public class ExitTimes {
        [SerializeField] private float[] times;

        public ExitTimes(float left, float middleLeft, float middle, float middleRight, float right) {
            times = new float[] { left, middleLeft, middle, middleRight, right };
        }

        /// <summary>
        /// Indexes times by the zone's integer value, so the zone enum's order has to match the
        /// constructor's argument order.
        /// </summary>
        public float GetTime(WavingCloth.SectionZone Zone) {
            return times[( int ) Zone];
        }

        public bool isEmpty() {
            return times == null || times.Length == 0;
        }
    }

    private ExitTimes DiningroomTableExits = new ExitTimes( 0.27027026f, 0.27027026f, 0.26027396f, 0.27027026f, 0.27027026f );
    private ExitTimes PizzeriaTableExits = new ExitTimes( 0f, 0f, 0f, 0f, 0f );

    public void initializeForPizzeria() {
        Animator = PizzeriaAnimator;
        ProperExitTimes = PizzeriaTableExits;
        PizzeriaTablecloth.color = PizzeraTableclothColor;
    }

    public void initializeForHouse_Table() {
        Animator = HouseAnimator;
        ProperExitTimes = DiningroomTableExits;
    }

    public void initializeForHouse_Bed() {
        Animator = PizzeriaAnimator;
        ProperExitTimes = DiningroomTableExits;
        PizzeriaTablecloth.color = MasterBedBlanketColor;
    }

    public IEnumerator Blow( WavingCloth newClothSection ) {
        isHeld = false;
        currentClothSection = newClothSection;
        Animator.SetTrigger( currentClothSection.zone.ToString() );

        isPreparingWarning = true;
        // The zone name serves as both the trigger and the state name; the warning waits until
        // layer 0 has entered that state.
        yield return new WaitUntil( () => Animator.GetCurrentAnimatorStateInfo( 0 ).IsName( currentClothSection.zone.ToString() ) );

        currentClothSection.Warn();
        isPreparingWarning = false;

        holdAnimation( false );
        onStartBlow?.Invoke();
    }

    public bool IsReady() {
        // Idle alone is not enough, because the animator can still report Idle right after the
        // trigger is set; the preparing flag blocks a second blow in that gap.
        return Animator.GetCurrentAnimatorStateInfo( 0 ).IsName( animatorIdleName ) && !isPreparingWarning;
    }

    public void UndoBlowing() {
        if ( isHeld ) {
            return;
        }
        holdAnimation( true );
    }

    public void ResumeBlowing( WavingCloth newSection ) {
        // Only the section that is currently blowing can resume it.
        if ( newSection != currentClothSection ) {
            return;
        }
        if ( isHeld == false ) {
            return;
        } else if ( currentClothSection != null && currentClothSection.IsPlaying() ) {
            holdAnimation( false );
        }
    }

    private void Update() {

        if ( isHeld  ) {
            if ( Animator.GetCurrentAnimatorStateInfo( 0 ).IsName( animatorIdleName ) ) {
                holdAnimation( false );
            }
        }
    }


    private void holdAnimation( bool isHeld ) {

        this.isHeld = isHeld;
        // An unset or empty table falls back to the pizzeria exit times.
        if (ProperExitTimes == null || ProperExitTimes.isEmpty()) {
            ProperExitTimes = PizzeriaTableExits;
        }
        var currentTime = Animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime;
        var exitTime = ProperExitTimes.GetTime( currentClothSection.zone );

        if ( isHeld ) {

            // Before the exit time minus 0.07 (normalized), a hold keeps playing forward; from
            // then on it plays in reverse at 1.25 speed. With an exit time of 0.27, a hold at 0.15
            // plays forward and a hold at 0.22 reverses.
            if ( currentTime < exitTime - 0.07f ) {

                Animator.SetFloat( "Direction", 1f );
                Animator.SetBool( "IsHeld", true );
            }
            else {
                Debug.Log("~~ 1");
                Animator.SetFloat( "Direction", -5f / 4f );
                Animator.SetBool( "IsHeld", true );
            }
        } else {
            Animator.SetFloat( "Direction", 1 );
            Animator.SetBool( "IsHeld", false );
        }
    }
}
