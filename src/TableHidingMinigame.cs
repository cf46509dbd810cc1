/*
 * Runs a table-hiding minigame. After activating the cloth sections it spawns a random number of
 * blows. Each blow waits a random delay and for the blower to be idle, then targets a cloth the
 * cursor is not over. Once every blow has been spawned and no cloth or warning is still playing,
 * onGameEnd fires and the game is won unless it failed. Move input goes both to the base class and
 * to the hand.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TableHidingMinigame : MechanicHidingMinigame {

    [SerializeField] private FloatRange RandomDelay = new FloatRange(3f, 6f);
    [SerializeField] private FloatRange RandomDelayFirst = new FloatRange( 2, 4 );
    [SerializeField, Tooltip( "Min inclusive, Max exclusive" )]private IntRange RandomFrequency = new IntRange(3, 6);
    [SerializeField] private string idleAnimName = "Idle";

    [Header( "Debug" )]
    [SerializeField] private int frequency;
    [SerializeField] private int numSpawned;
    [SerializeField] private int[] spawnOrder;
    [SerializeField] private OneDimensionalMovementMinigame Hand;
    [SerializeField] private WavingCloth[] ClothSections;
    [SerializeField] private TableclothAnimatorManager Blower;

    [SerializeField] UnityEngine.Events.UnityEvent onGameEnd;
    protected override void Initialize() {

        foreach ( var c in ClothSections ) {
            c.Activate();
        }

        // When Bonnie is near the hiding spot, the minigame disables itself before spawning
        // anything.
        if (SingletonMB<HidingLocationManager>.Instance != null && SingletonMB<HidingLocationManager>.Instance.IsBonnieNearby() ) {
            gameObject.SetActive( false );
            return;
        }
        // The int overload of Random.Range excludes Max, so the defaults 3 and 6 give 3, 4 or 5
        // blows.
        frequency = Random.Range( RandomFrequency.Min, RandomFrequency.Max );
        StartCoroutine( Spawning() );
    }
    WavingCloth getRandomCloth() {
        // Shuffles the cloths outside the cursor's range using random sort keys and takes the
        // first. First throws if every cloth is in range.
        return ClothSections
           .Where( ( Cloth ) => Cloth.isCursorInRange() == false )
           .OrderBy( ( Cloth ) => Random.Range( 0f, 1f ) ).First();
    }

    public void OnFail() {

        Fail();
        foreach ( var cloth in ClothSections) {
            cloth.alreadyFailed = true;
        }
    }

    private IEnumerator Spawning() {

        yield return Job();

        // This wait covers blows still running, because Job returns as soon as the last blow has
        // been started.
        yield return new WaitUntil( () => AllDone() ) ;

        onGameEnd?.Invoke();
        if ( !HasFailed) {
            m_HasWon = true;
        } else {
            yield return Job();
        }
    }

    private bool AllDone() {
        if (Blower.IsPreparingToBlow ) {
            return false;
        }
        for ( int i = 0; i < ClothSections.Length; i++ ) {
            if ( ClothSections[i].IsPlaying() ) {
                return false;
            }
        }
        return true;
    }

    public override void Clear() {
        onGameEnd?.Invoke();
        gameObject.SetActive( false );
    }

    private IEnumerator Job() {
        while ( numSpawned < frequency ) {

            // === Wait to give player a chance to get to the table and inspect it ===
            if (numSpawned == 0) {
                yield return new WaitForSeconds( Random.Range( RandomDelayFirst.Min, RandomDelayFirst.Max ) );
            }
            else {
                yield return new WaitForSeconds( Random.Range( RandomDelay.Min, RandomDelay.Max ) );
            }
            // === Blow, when ready ===
            yield return new WaitUntil( () => Blower.IsReady() );
            WavingCloth randomCloth = getRandomCloth();
            // Blow runs as its own coroutine so the loop can count the spawn at once; the next
            // blow still waits on IsReady.
            StartCoroutine( Blower.Blow( randomCloth ) );
            ++numSpawned;
        }
    }
    public override void OnApplicationFocus(bool hasFocus) {
        
    }

    public override bool OnMoveInput(UnityEngine.InputSystem.InputAction.CallbackContext ctx) {
        OnGameInput( ctx );
        Hand.Move(ctx);
        return DefaultInputConsumption;
    }

    protected override void DifficultyLevel1() {
        
    }

    protected override void DifficultyLevel2() {
        
    }

    protected override void DifficultyLevel3() {
        
    }
}
