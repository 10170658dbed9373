/*
 * Exercises the sound manager, the music object that persists across scenes, the blinking and
 * fading UI loops, the particle kit and the camera capture kit across the menu, selection and
 * level scenes. Each test starts from GameTest's reset state. Blink loops are measured by counting
 * how often a GameObject's active state changes over a fixed run of frames, so the expected counts
 * are ranges that allow for the loop's phase at the start. The particle and camera tests fetch
 * scene objects by name through Host and compare their state across single frames.
 */
using System;
using System.Linq;
using AdvancedParticleKit;
using StandIns;
using UnityEngine;
using Xunit;

public class EverySceneTests : GameTest
{
    /// <summary>
    /// Maps a SoundGame value to the SoundMenager field with the same lowercased name through
    /// reflection. Button is the one member whose field is named differently. GetField looks only
    /// at public instance fields and returns null when none matches, so GetValue on it throws
    /// NullReferenceException.
    /// </summary>
    static AudioSource Source(SoundGame sound)
    {
        string name = sound == SoundGame.Button ? "buttonclick" : sound.ToString().ToLowerInvariant();
        return (AudioSource)typeof(SoundMenager).GetField(name).GetValue(SoundMenager.Singlton);
    }

    /// <summary>
    /// Single-state shortcut: it runs the multi-state overload and returns the one count.
    /// </summary>
    static int Flips(Func<bool> state, float seconds)
    {
        return Flips(seconds, state)[0];
    }

    /// <summary>
    /// Counts how many times each state's value changes while frames run. Each state is sampled
    /// once before the first frame and again after every frame, so a value that changes and changes
    /// back within one frame adds nothing.
    /// </summary>
    static int[] Flips(float seconds, params Func<bool>[] states)
    {
        int[] flips = new int[states.Length];
        bool[] last = states.Select(state => state()).ToArray();
        // The frame count is seconds divided by Host.FrameTime, rounded to the nearest whole
        // number. For example, if FrameTime were 0.02, a 2-second run would be 100 frames.
        for (int i = 0; i < (int)Math.Round(seconds / Host.FrameTime); i++)
        {
            Host.Frame();
            for (int j = 0; j < states.Length; j++)
            {
                if (states[j]() != last[j])
                {
                    flips[j]++;
                    // Because the state is a bool, negating the stored value is the same as
                    // storing the new reading, so the next comparison is against what was just
                    // seen.
                    last[j] = !last[j];
                }
            }
        }
        return flips;
    }

    /// <summary>
    /// Writes levelno as 3 before the Level scene loads, so every level-scene test in this class
    /// runs with that value.
    /// </summary>
    static void LoadLevel()
    {
        PlayerPrefs.SetInt("levelno", 3);
        Load("Level");
    }

    [Fact]
    public void EachSoundPlaysItsOwnSourceAndOnlyTheLongOnesStop()
    {
        // These are the sounds whose source StopSound halts. For every other sound, the source is
        // expected to keep playing after StopSound.
        SoundGame[] stoppable =
        {
            SoundGame.eagle, SoundGame.hummingbird, SoundGame.sparrow, SoundGame.parrot, SoundGame.wheelslow, SoundGame.wheelfast,
            SoundGame.startingstory, SoundGame.endingstory, SoundGame.chest, SoundGame.newcollision, SoundGame.coincollection
        };
        SoundGame[] all = (SoundGame[])Enum.GetValues(typeof(SoundGame));
        foreach (SoundGame sound in all)
        {
            // Every source is stopped before each PlaySound, so the check that follows sees only
            // what that one call started.
            foreach (SoundGame other in all)
                Source(other).Stop();
            SoundMenager.Singlton.PlaySound(sound);
            // Only the played sound's source may be playing. This would also catch two enum
            // members that share one source.
            Assert.All(all, other => Assert.Equal(other == sound, Source(other).isPlaying));
            SoundMenager.Singlton.StopSound(sound);
            Assert.Equal(!stoppable.Contains(sound), Source(sound).isPlaying);
        }
    }

    [Fact]
    public void SliderVolumesReachTheSoundsAtEachSceneStart()
    {
        // Both sliders are set on the main menu before any load. The asserts show that
        // othersound's slider reaches the effect sources and VolumeValueChange's slider reaches
        // main1. Each scene sets only its own sources: eagle is still 1 in MainMenu but 0.4 in
        // Selection, and coin is 1 in Selection but 0.4 in Level.
        Find<othersound>().slide1.value = 0.4f;
        Find<VolumeValueChange>().slide.value = 0.6f;
        SoundMenager sounds = SoundMenager.Singlton;

        Load("MainMenu");
        Assert.Equal(0.4f, sounds.parrot.volume);
        Assert.Equal(1f, sounds.eagle.volume);
        Assert.Equal(0.6f, sounds.main1.volume);

        Load("Selection");
        Assert.Equal(0.4f, sounds.eagle.volume);
        Assert.Equal(0.4f, sounds.startingstory.volume);
        Assert.Equal(1f, sounds.coin.volume);

        LoadLevel();
        Assert.Equal(0.4f, sounds.coin.volume);
        Assert.Equal(0.4f, sounds.newcollision.volume);
        Assert.Equal(0.6f, sounds.main1.volume);
    }

    [Fact]
    public void MusicObjectOutlivesSceneLoadsAndLaterCopiesDestroyThemselves()
    {
        // Captured before three scene loads, this must still be the only live object tagged music
        // afterwards, and the home of both the SoundMenager and BGMusicScript singletons.
        GameObject music = GameObject.FindGameObjectWithTag("music");
        Load("Selection");
        LoadLevel();
        Load("MainMenu");
        Assert.Same(music, Host.LiveObjects().Single(go => go.tag == "music"));
        Assert.Same(music, SoundMenager.Singlton.gameObject);
        Assert.Same(music, BGMusicScript.Instance.gameObject);
        Assert.True(SoundMenager.Singlton.main1.isPlaying);
    }

    [Fact]
    public void MenuFadesInAndOutAndItsParrotBlinksWhilePaused()
    {
        // The asserts trace the fade: alpha is about 0.5 after 0.75 s and fully 1 by 1.55 s, and
        // FadeOut brings it back to 0 within 1.6 s.
        CanvasGroup fade = Find<myFadePanelClass>().uiElement;
        Wait(0.75f);
        Assert.InRange(fade.alpha, 0.45f, 0.55f);
        Wait(0.8f);
        Assert.Equal(1f, fade.alpha);
        Tap("myFadePanelClass.FadeOut");
        Wait(1.6f);
        Assert.Equal(0f, fade.alpha);

        Topborderscript parrot = Find<Topborderscript>();
        // With timeScale at 0 the parrot is still expected to flip 3 to 5 times in 2 seconds, so
        // its loop keeps running while the game is paused.
        Time.timeScale = 0f;
        Assert.InRange(Flips(() => parrot.mouthopen.activeSelf, 2f), 3, 5);
        Assert.NotEqual(parrot.mouthopen.activeSelf, parrot.mouthclose.activeSelf);
        // The eye fill follows the mouth: 0 while the mouth is open, 1 while it is closed.
        Assert.Equal(parrot.mouthopen.activeSelf ? 0f : 1f, parrot.openeye.fillAmount);
    }

    [Fact]
    public void SelectionBirdLoopsRunUntilSelectRaisesTheStopFlag()
    {
        Load("Selection");
        Tap("Levelselection.LEVELS");
        Levelselection levels = Find<Levelselection>();
        // Each bird's eye loop is measured separately over its own 2 seconds after LEVELS opens
        // the level list.
        Assert.InRange(Flips(() => levels.Eopeneye.activeSelf, 2f), 3, 5);
        Assert.InRange(Flips(() => levels.SparowEyeOpen.activeSelf, 2f), 3, 5);
        Assert.NotEqual(levels.Eopeneye.activeSelf, levels.Ecloseeye.activeSelf);

        // After select and a 1.1 s wait, zero flips over 2 seconds shows that the loop has stopped
        // rather than just paused between blinks.
        Tap("SelectionScript.select");
        Wait(1.1f);
        Assert.Equal(0, Flips(() => levels.Eopeneye.activeSelf, 2f));
    }

    [Fact]
    public void LevelBirdsBlinkAndTheFailPanelParrotTalks()
    {
        LoadLevel();
        BabyBirdsAnim birds = Find<BabyBirdsAnim>();
        ropetouch touch = Find<ropetouch>();
        // Two rope hits end the run, which brings up the fail panel whose parrot is checked at the
        // end of this test.
        Program.Hit("ropetouch", "rope");
        Program.Hit("ropetouch", "rope");
        // Both eye states are sampled in the same frames, so one 2.1 s run measures both birds.
        int[] flips = Flips(2.1f, () => birds.eyeopen.activeSelf, () => birds.EagleOpenEye.activeSelf);
        Assert.InRange(flips[0], 4, 5);
        Assert.InRange(flips[1], 3, 5);
        Assert.NotEqual(birds.eyeopen.activeSelf, birds.eyeclose.activeSelf);
        Assert.NotEqual(birds.beakOpen.activeSelf, birds.beakClose.activeSelf);

        Assert.True(touch.failpanel.activeSelf);
        Assert.InRange(Flips(() => touch.mouthopen.activeSelf, 2f), 3, 5);
        Assert.Equal(touch.mouthopen.activeSelf ? 0f : 1f, touch.openeye.fillAmount);
    }

    [Fact]
    public void ParticleKitMovesTheEmitterAndSteersItsParticles()
    {
        LoadLevel();
        GameObject effect = Host.Find("effect");
        ParticleSystem system = effect.GetComponent<ParticleSystem>();
        Vector3 center = Host.Find("effectcenter").transform.position;
        Assert.True(system.isPlaying);
        Assert.Equal(Vector3.one * 0.5f, effect.transform.localScale);
        Assert.Equal(0.5f, system.startSize);
        Assert.Equal(2.5f, system.startSpeed);

        // Elapsed time is read from the particle system's own clock, not from the 1 second waited.
        // The expected spin (90 degrees per second) and the orbit (45 degrees per second about the
        // vertical axis through effectcenter) then match the time the system actually advanced.
        float time = system.time;
        float turn = effect.transform.eulerAngles.y;
        Vector3 offset = effect.transform.position - center;
        Wait(1f);
        float elapsed = system.time - time;
        Assert.InRange(effect.transform.eulerAngles.y - turn - 90f * elapsed, -0.1f, 0.1f);
        Vector3 orbit = Quaternion.AngleAxis(45f * elapsed, Vector3.up) * offset + center;
        Assert.True(Vector3.Distance(orbit, effect.transform.position) < 0.01f);

        // Particles are read before and after a single frame into arrays of the same length, and
        // are compared index by index.
        ParticleSystem.Particle[] before = new ParticleSystem.Particle[system.particleCount];
        system.GetParticles(before);
        Host.Frame();
        ParticleSystem.Particle[] after = new ParticleSystem.Particle[before.Length];
        system.GetParticles(after);
        for (int i = 0; i < before.Length; i++)
        {
            Vector3 toCenter = center - before[i].position;
            float age = before[i].startLifetime - before[i].remainingLifetime;
            // A particle younger than 0.19 s must gain exactly FrameTime of speed toward the
            // center in one frame. One older than 0.21 s keeps its speed within 0.04 while its
            // angle to the center shrinks by at least the fraction power = 0.5 × min(1, age). For
            // example, at age 0.5 the power is 0.25, so a 40-degree angle must fall to at most 30
            // degrees plus 0.01. Ages between 0.19 and 0.21 are not checked.
            if (age < 0.19f)
            {
                Vector3 pull = after[i].velocity - before[i].velocity;
                Assert.InRange(pull.magnitude - Host.FrameTime, -0.001f, 0.001f);
                Assert.True(Vector3.Distance(pull.normalized, toCenter.normalized) < 0.01f);
            }
            else if (age > 0.21f)
            {
                float power = 0.5f * Mathf.Min(1f, age);
                Assert.InRange(after[i].velocity.magnitude - before[i].velocity.magnitude, -0.04f, 0.04f);
                Assert.True(Angle(after[i].velocity, toCenter) <= (1f - power) * Angle(before[i].velocity, toCenter) + 0.01f);
            }
        }
        // Makes sure at least one particle went through the older-particle branch.
        Assert.Contains(before, p => p.startLifetime - p.remainingLifetime > 0.2f);
        Assert.Equal(Vector3.one * 0.5f, effect.transform.localScale);
    }

    /// <summary>
    /// Returns the angle in degrees from the dot product. The clamp keeps float rounding from
    /// pushing the cosine past ±1, where Acos would return NaN.
    /// </summary>
    static float Angle(Vector3 a, Vector3 b)
    {
        float cos = (a.x * b.x + a.y * b.y + a.z * b.z) / (a.magnitude * b.magnitude);
        return MathF.Acos(Math.Clamp(cos, -1f, 1f)) * 180f / MathF.PI;
    }

    [Fact]
    public void CameraKitCapturesFramesAndCopiesItsSettings()
    {
        LoadLevel();
        // One extra frame past the level's first, so the capture has run before anything is read.
        Host.Frame();
        Camera camera = Host.Find("Main Camera").GetComponent<Camera>();
        Camera copy = Host.Find("effectcamera").GetComponent<Camera>();
        Material material = Host.Find("effect").GetComponent<SetCapturedTexture>().material;
        Assert.Equal(DepthTextureMode.Depth, camera.depthTextureMode);
        Texture2D shown = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        shown.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        // The pixels read from the screen must encode to the same PNG as a new, untouched texture
        // of the same size.
        Assert.Equal(new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG(), shown.EncodeToPNG());
        Assert.Equal(Screen.width, ScreenCapturing.texture.width);
        Assert.Equal(Screen.height, ScreenCapturing.texture.height);
        Assert.Same(ScreenCapturing.texture, material.GetTexture("_ScreenTex"));

        // After the scale and camera settings change, two frames run. The capture texture is then
        // rebuilt at half size with integer division (for example, 801 wide gives 400), the
        // material is pointed at the new texture, and the effect camera has copied the field of
        // view and clip planes.
        camera.GetComponent<ScreenCapturing>().textureScale = 0.5f;
        camera.fieldOfView = 40f;
        camera.nearClipPlane = 0.1f;
        camera.farClipPlane = 50f;
        Host.Frame();
        Host.Frame();
        Assert.Equal(Screen.width / 2, ScreenCapturing.texture.width);
        Assert.Equal(Screen.height / 2, ScreenCapturing.texture.height);
        Assert.Same(ScreenCapturing.texture, material.GetTexture("_ScreenTex"));
        Assert.Equal(40f, copy.fieldOfView);
        Assert.Equal(0.1f, copy.nearClipPlane);
        Assert.Equal(50f, copy.farClipPlane);
    }
}
