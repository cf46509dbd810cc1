using System.Linq;
using UnityEngine;

/// <summary>
/// Spiders drop while the player hides: one that falls fails the round, and the round is won once
/// every spider is done and none has lost.
/// </summary>
public class SpiderHidingMinigame : MechanicHidingMinigame
{
    [SerializeField] FallingSpider[] Spiders;
    public bool IsTemporarySpeedBoostPossible = true;

    protected override void Initialize()
    {
        foreach (var spider in Spiders)
        {
            if (isAutoMode)
                spider.SetToAutoDie();
            // Activating a spider starts its drop (FallingSpider.OnEnable).
            spider.gameObject.SetActive(true);
        }
    }

    public void SpiderFell() => Fail();

    void Update()
    {
        if (!HasWon && Spiders.All(s => s.IsDone()) && !Spiders.Any(s => s.HasLost()))
            Win();
    }

    public override void OnApplicationFocus(bool hasFocus)
    {
    }

    protected override void DifficultyLevel1()
    {
    }

    protected override void DifficultyLevel2()
    {
    }

    protected override void DifficultyLevel3()
    {
    }
}
