/*
 * Builds the main menu scene: music, then the menu, rewards and wheel scripts, with panels that
 * two scripts share created once and given to both before each Fill. The wheel gets a model whose
 * four tagged 2D-collider segments sit a quarter turn apart, and the volume sliders start at full
 * and report their changes to their scripts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>The main menu: panels, rewards, the spin wheel, volume sliders and the offer timer.</summary>
public static class MainMenuScene
{
    public static void Build()
    {
        Music();
        MainMenuScript menu = Script<MainMenuScript>("MainMenu");
        Rewards rewards = Script<Rewards>("Rewards");
        wheel spin = Script<wheel>("wheel");

        GameObject spinPanel = Blank("SPINPANEL", false);
        GameObject freeSpin = Blank("freespin", false);
        GameObject rewardPanel = Blank("dailyRewardPanel", false);
        // Each panel is one object shared by two scripts, so showing it from one is seen by the
        // other.
        menu.SPINPANEL = spin.SPINPANEL = spinPanel;
        menu.freespin = rewards.freespin = freeSpin;
        menu.dailyRewardP = rewards.dailyRewardPanel = rewardPanel;
        // The wheel script reference must be set before Fill(menu), which would throw on it.
        menu.wheelScriptObj = spin;
        menu.valueX = menu.valueY = 10000;
        menu.warningTxt = With<Text>("warningTxt", false);
        // TopTextSprite gets eleven elements; the named panels start hidden.
        Fill(menu,
            new Dictionary<string, int> { { "TopTextSprite", 11 } },
            Names("settingpanel", "quitpanel", "MOREGAMESPANEL", "SHOPPANEL", "COINPANEL", "STIKEPANEL", "loadingpanel", "volumepanel",
                "extrapanel", "coinmoveimg", "shopmoveimg", "Maincoinmoveimg", "dummyimage", "NetText", "Adtext", "textpanel100coinmain"));

        rewards.dailyrewardbtn = Blank("dailyrewardbtn", true, typeof(Button));
        // freespin and dailyRewardPanel were set above, so Fill leaves them as they are and sizes
        // only the image and coin arrays.
        Fill(rewards,
            new Dictionary<string, int> { { "dailyrewardimg", 5 }, { "dailyrewardnotimg", 5 }, { "chesscoins", 2 } },
            Names("specialofferpanel", "dailyrewardimg"));

        Fill(spin,
            new Dictionary<string, int> { { "chesscoins", 2 } },
            Names("chesscoins", "SPINBTN"),
            new Dictionary<string, System.Type[]> { { "spinin50", new[] { typeof(Button) } } });
        GameObject model = Obj("wheelmodel");
        string[] segments = { "DANGER", "25COINS", "50COINS", "100COINS" };
        for (int i = 0; i < segments.Length; i++)
        {
            // Each segment's tag is its label, which the hit command searches by.
            GameObject segment = Obj("segment" + segments[i], model.transform, segments[i], true, typeof(Collider2D));
            // Segment i is rotated 90°·i about z from straight up: 0 gives (0,1,0), 1 gives
            // (-1,0,0), 2 gives (0,-1,0), 3 gives (1,0,0).
            segment.transform.localPosition = Quaternion.AngleAxis(90f * i, Vector3.forward) * Vector3.up;
        }
        spin.transform.position = new Vector3(0, 1.2f, 0);

        VolumeValueChange music = Script<VolumeValueChange>("VolumeValueChange");
        music.slide = With<Slider>("musicslider");
        // The start value is set before the listener is added, so SetVolume isn't called for it.
        music.slide.value = 1f;
        music.slide.onValueChanged.AddListener(music.SetVolume);
        othersound effects = Script<othersound>("othersound");
        // The effects script gets its own AudioSource on its object.
        effects.gameObject.AddComponent<AudioSource>();
        effects.slide1 = With<Slider>("soundslider");
        effects.slide1.value = 1f;
        effects.slide1.onValueChanged.AddListener(effects.SetVolume);

        Fill(Script<stikesscript>("stikesscript"));
        specialofferTimerText timer = Script<specialofferTimerText>("specialofferTimerText");
        timer.minutes = 5f;
        timer.seconds = 0f;
        Fill(Script<Topborderscript>("Topborderscript"));
        myFadePanelClass fade = Script<myFadePanelClass>("myFadePanelClass");
        fade.uiElement = With<CanvasGroup>("fadepanel");
        fade.uiElement.alpha = 0f;
    }
}
