/*
 * Each SoundGame value names one AudioSource field set in the Inspector, and PlaySound and
 * StopSound turn a value into a Play or Stop call on that field. Awake publishes the first
 * instance through the static Singlton property, which scripts such as stikesscript and wheel use
 * for their effects. Those callers check othersound.slidval before most PlaySound calls, so muting
 * is decided on their side, not here.
 */
using UnityEngine;

/// <summary>
/// Values are matched to fields case by case in the two switches, not by position, so reordering
/// them does not change which clip plays; Button maps to buttonclick and Gameover to gameover.
/// </summary>
public enum SoundGame
{
    Button,
    Gameover,
    coin,
    complete,
    chest,
    dailyreward,
    boost,
    ropecollision,
    eagle,
    hummingbird,
    sparrow,
    parrot,
    wheelslow,
    wheelfast,
    startingstory,
    endingstory,
    boostbutton,
    newcollision,
    coincollection,
    main1
}
public class SoundMenager : MonoBehaviour
{
    /// <summary>
    /// One field per SoundGame value; a field left unassigned throws when its case is reached in
    /// PlaySound or StopSound.
    /// </summary>
    public AudioSource main1,buttonclick,gameover, chest, coin, complete, dailyreward, boost,
        ropecollision, eagle, hummingbird, sparrow, parrot, wheelslow, wheelfast, startingstory, endingstory, boostbutton,
        newcollision, coincollection;
    public static SoundMenager Singlton
    {
        get; private set;
    }

    private void Awake()
    {
        // Only the first instance to wake is stored; a later instance finds Singlton already set
        // and is not reachable through the property.
        if (Singlton == null)
        {
            Singlton = this;
        }
    }
    public void PlaySound(SoundGame sound)
    {
        // Every SoundGame value has a case, each calling Play on its own field; Play restarts a
        // source that is already playing.
        switch (sound)
        {
            case SoundGame.Button:
                buttonclick.Play();
                break;
            case SoundGame.Gameover:
                gameover.Play();
                break;
            case SoundGame.coin:
                coin.Play();
                break;
            case SoundGame.complete:
                complete.Play();
                break;
            case SoundGame.chest:
                chest.Play();
                break;
            case SoundGame.dailyreward:
                dailyreward.Play();
                break;
            case SoundGame.boost:
                boost.Play();
                break;
            case SoundGame.ropecollision:
                ropecollision.Play();
                break;
            case SoundGame.eagle:
                eagle.Play();
                break;
            case SoundGame.hummingbird:
                hummingbird.Play();
                break;
            case SoundGame.sparrow:
                sparrow.Play();
                break;
            case SoundGame.parrot:
                parrot.Play();
                break;
            case SoundGame.wheelslow:
                wheelslow.Play();
                break;
            case SoundGame.wheelfast:
                wheelfast.Play();
                break;
            case SoundGame.startingstory:
                startingstory.Play();
                break;
            case SoundGame.endingstory:
                endingstory.Play();
                break;
            case SoundGame.boostbutton:
                boostbutton.Play();
                break;
            case SoundGame.newcollision:
                newcollision.Play();
                break;
            case SoundGame.coincollection:
                coincollection.Play();
                break;
            case SoundGame.main1:
                main1.Play();
                break;
        }
    }
    public void StopSound(SoundGame sound)
    {
        // Only eleven values have a case here; Button, Gameover, coin, complete, dailyreward,
        // boost, ropecollision, boostbutton and main1 match nothing, so those clips are not
        // stopped by this method.
        switch (sound)
        {
            case SoundGame.eagle:
                eagle.Stop();
                break;
            case SoundGame.hummingbird:
                hummingbird.Stop();
                break;
            case SoundGame.sparrow:
                sparrow.Stop();
                break;
            case SoundGame.parrot:
                parrot.Stop();
                break;
            case SoundGame.wheelslow:
                wheelslow.Stop();
                break;
            case SoundGame.wheelfast:
                wheelfast.Stop();
                break;
            case SoundGame.startingstory:
                startingstory.Stop();
                break;
            case SoundGame.endingstory:
                endingstory.Stop();
                break;
            case SoundGame.chest:
                chest.Stop();
                break;
            case SoundGame.newcollision:
                newcollision.Stop();
                break;
            case SoundGame.coincollection:
                coincollection.Stop();
                break;
        }
    }
}
