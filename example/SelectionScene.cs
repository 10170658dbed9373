/*
 * Builds the selection scene: the selection and level-selection scripts point at each other, share
 * the bird, hoop and panel objects, and are filled in an order that lets the level script take
 * objects that Fill created for the selection script. A stikes script and a daily reward script
 * end the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>The selection screen: modes, the four birds, the seven hoops and the ten levels.</summary>
public static class SelectionScene
{
    public static void Build()
    {
        Music();
        SelectionScript selection = Script<SelectionScript>("SelectionScript");
        Levelselection levels = Script<Levelselection>("Levelselection");
        selection.levelselectionobj = levels;
        // The level script is given the selection script's GameObject, not the script itself.
        levels.selectionScript = selection.gameObject;

        // The birds are bird0 to bird3 and the hoops hoop0 to hoop6, all hidden.
        GameObject[] birds = Blanks("bird", 4, false);
        GameObject[] hoops = Blanks("hoop", 7, false);
        GameObject modes = Blank("MODESPANEL");
        GameObject birdPanel = Blank("BirdSelPanel", false);
        GameObject hoopPanel = Blank("ringselectionpanel", false);
        GameObject loading = Blank("loadingpanel", false);
        selection.birdspanel = levels.birdspanel = birds;
        selection.ringpanel = levels.ringpanel = hoops;
        selection.MODESPANEL = levels.MODESPANEL = modes;
        selection.BirdSelPanel = levels.BirdSelPanel = birdPanel;
        // Three fields across two scripts hold the one hoop panel.
        selection.ringselectionpanel = selection.RingSelPanel = levels.RingSelPanel = hoopPanel;
        selection.loadingpanel = levels.loadingpanel = loading;
        selection.birdselectionpanel = birdPanel;
        selection.ContinueBtn = selection.bselect = Blank("ContinueBtn");
        selection.ContinueBtn1 = selection.rselect = Blank("ContinueBtn1");
        Fill(selection, null, Names("BuyBtn", "BuyBtn1", "LockImg", "LockImg1", "birdHpartical", "birdfeather", "rewardpanel"));
        // These three lines must follow Fill(selection), since BuyBtn and LockImg are still null
        // before it.
        levels.selectbtn = selection.ContinueBtn;
        levels.buyImage = selection.BuyBtn;
        levels.cageimage = selection.LockImg;

        // Levels and birdsandkids are both sized and listed as inactive, so all their elements
        // start hidden.
        Fill(levels,
            new Dictionary<string, int> { { "locks", 10 }, { "Levels", 10 }, { "birdsandkids", 3 }, { "topborder", 3 }, { "TopTextSprite", 5 } },
            Names("levelselectionpanel", "startinstorypanel", "startstoryparticle", "coinpanel", "stickspanel", "TIP1", "TIP2", "TIP3",
                "dummyimage", "coinmoveimg", "Levels", "birdsandkids", "loadingtxt", "gamestarttext", "NetText", "Adtext", "plane2"));

        Fill(Script<stikesscript>("stikesscript"));
        dailyRewardEndless reward = Script<dailyRewardEndless>("dailyRewardEndless");
        reward.dailyrewardbtn = Blank("dailyrewardbtn", true, typeof(Button));
        // Here the reward panel and free spin badge come from Fill and start hidden; the main menu
        // creates them itself for Rewards.
        Fill(reward,
            new Dictionary<string, int> { { "dailyrewardimg", 5 }, { "dailyrewardnotimg", 5 }, { "chesscoins", 2 } },
            Names("dailyRewardPanel", "freespin", "specialofferpanel", "dailyrewardimg"));
    }
}
