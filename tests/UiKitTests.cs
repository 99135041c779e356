/*
 * Checks the shared UI and scene kit parts: popups with music fading, soundtracks, the mixer and
 * the pause manager, car and world props, the arena's chopper sledge, the showroom turntable and
 * lights, and in-game HUD and camera helpers. Tests see what the game asked for through the host
 * log and the calls lists kept on animators, animations and the pause manager's paused and
 * unpaused objects. They reach each scene through menu clicks, Drive, Relaunch or
 * ArenaTests.ToArena.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class UiKitTests : GameTest
{
    [Fact]
    public void PopupsOpenUnderTheCanvasWhileTheMusicFadesOutAndBackIn()
    {
        AudioSource music = Obj("BackgroundMusic").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // After 1.1 s the popup sits under the Canvas, starts at scale zero with its Open
        // animation played, and the music has faded to 0.
        Run("click OpenPromoPopup", "wait 1.1");
        GameObject popup = Obj("PromoPopup(Clone)");
        Assert.Equal("Canvas", popup.transform.parent.name);
        Assert.Equal(Vector3.zero, popup.transform.localScale);
        Assert.Contains("Play Open", popup.GetComponent<Animator>().calls);
        Assert.Equal(0f, music.volume);

        // The press animation runs at once, but the link opens only after a tenth of a second.
        Run("click PromoButton");
        Assert.Contains("SetTrigger Pressed", Obj("PromoButton").GetComponent<Animator>().calls);
        Assert.False(Logged("OpenURL"));
        Run("wait 0.1");
        Assert.True(Logged("OpenURL https://apps.example/details?id=com.example.gameone"));
        Run("click SwitchAd");
        Assert.Equal("icon2", Obj("PromoImage").GetComponent<Image>().sprite.name);

        // 1.6 s after closing, the popup is gone and the music is back at full volume.
        Run("click Close", "wait 1.6");
        Assert.False(Shown("PromoPopup(Clone)"));
        Assert.Equal(1f, music.volume);

        // The play popup lights two of its three stars.
        Run("click OpenPlayPopup");
        Assert.True(Shown("Star1") && Shown("Star2"));
        Assert.False(Shown("Star3"));
    }

    [Fact]
    public void MusicPlaysInTurnAndButtonsMixerAndPauseMakeTheirSounds()
    {
        Assert.Equal("MainMenuMusic", Obj("Soundtracks").GetComponent<AudioSource>().clip.name);
        // The mixer's sfxVol parameter takes the given level.
        Run("call MixLevels.SetSfxLvl -10");
        Assert.True(Find<MixLevels>().masterMixer.GetFloat("sfxVol", out float sfx));
        Assert.Equal(-10f, sfx);
        PauseManager pause = Find<PauseManager>();
        // Escape stops time, shows the pause canvas and makes one transition of 0.01; a second
        // Escape resumes with one unpaused call.
        Run("key Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.GetComponent<Canvas>().enabled);
        Assert.Equal(new[] { "TransitionTo 0.01" }, pause.paused.calls);
        Run("key Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.Single(pause.unpaused.calls);

        Drive("JungleButton");
        AudioSource track = Obj("Soundtracks").GetComponent<AudioSource>();
        Assert.Equal("HighwayMusic1", track.clip.name);
        // The first highway track gives way to the second within 1.1 s; the Ambient object spawns
        // its wolf sound within 20 s.
        Run("wait 1.1");
        Assert.Equal("HighwayMusic2", track.clip.name);
        Assert.True(WaitUntil(() => Obj("Ambient").transform.childCount > 0, 20f));
        Assert.Equal("Ambient SFX Wolf", Obj("Ambient").transform.GetChild(0).name);

        Run("click Horn", "click PauseButton");
        Assert.True(Logged("Beetle(Clone) horn"));
        Assert.NotNull(Obj("Camera").transform.Find("ButtonClick"));
    }

    [Fact]
    public void CarAndWorldPartsDoTheirJobs()
    {
        // Saved car 7 spawns the Police in City, with its centre of mass set to (0, -0.2, 0.1).
        Relaunch(() => PlayerPrefs.SetInt("car", 7));
        Run("click GameTypes", "click Stages", "click SelectCity", "click StartScene", "wait 0.2");
        GameObject police = Obj("Police(Clone)");
        Assert.Equal(new Vector3(0f, -0.2f, 0.1f), police.GetComponent<Rigidbody>().centerOfMass);
        Light streetLight = Obj("StreetLight").GetComponent<Light>();
        Assert.False(streetLight.enabled);
        Assert.Equal("Battery", Obj("Battery").tag);
        Assert.Equal("FiveHundredCoins", Obj("500 Coins").tag);

        // After three seconds of steering, the projector stays pitched at 90 and turns with the
        // car's yaw, and some siren or head light has changed intensity.
        Run("axis Vertical 1", "axis Horizontal 0.3", "wait 3", "axis Horizontal 0");
        Vector3 projector = police.transform.Find("Projector").eulerAngles;
        Assert.Equal(90f, projector.x, 1);
        Assert.Equal(police.transform.eulerAngles.y, projector.y, 1);
        Assert.NotEqual(0f, police.transform.eulerAngles.y);
        Assert.Contains(police.GetComponent<TCS_LightsSiren>().lightGroup1.Concat(police.GetComponent<TCS_LightsSiren>().headLights), l => l.intensity != 1f);
        Assert.True(Obj("MagicBox").GetComponent<BoxCollider>().enabled);
        // With the police car 5 m under it, the street light turns on within a tenth of a second.
        streetLight.transform.position = police.transform.position + Vector3.up * 5f;
        Run("wait 0.1");
        Assert.True(streetLight.enabled);
        Assert.DoesNotContain(Host.Objects, o => o.name == "StartEffect");
        Assert.Contains(Obj("Collectables").GetComponentsInChildren<Transform>().Skip(1), t => t.eulerAngles.y != 0f);
    }

    [Fact]
    public void TheChopperSledgeHangsBelowItsWheelAndBrakes()
    {
        ArenaTests.ToArena();
        TCS_ChopperSledge sledge = Find<TCS_ChopperSledge>();
        // The sledge hangs 3 m minus the wheel's suspension distance high, with a brake torque of
        // 100.
        Assert.Equal(3f - sledge.col.suspensionDistance, sledge.sledge.position.y, 3);
        Assert.Equal(100f, sledge.col.brakeTorque);
    }

    [Fact]
    public void ShowroomTurnsAndLightsUpAndTheHudMoves()
    {
        // After 3.5 s the turntable has turned past 10 degrees, the lit material's colour has
        // changed and the showroom camera has moved.
        Run("click KitShowroomMenu", "wait 3.5");
        Assert.True(Obj("Turntable").transform.eulerAngles.y > 10f);
        Assert.NotEqual(Color.white.r, Find<TCS_LightsShowroom>().illuminMaterial.color.r);
        Assert.NotEqual(Vector3.zero, Obj("ShowroomCamera").transform.position);

        Drive();
        // Mouse X tilts the paddle. With freeCam, mouse Y stops at maximumY. Rain keeps within 1 m
        // of the camera's z. C swaps to the second demo camera.
        Run("axis Mouse X 1", "wait 0.5");
        Assert.NotEqual(0f, Obj("Paddle").transform.localEulerAngles.z);
        Find<MouseLook>().freeCam = true;
        Run("axis Mouse Y 1", "wait 0.5");
        Assert.Equal(Find<MouseLook>().maximumY, Find<MouseLook>().rotationY);
        Assert.Equal(Obj("Camera").transform.position.z, Obj("Rain").transform.position.z, 1f);
        Run("key C");
        Assert.True(Obj("DemoCamera2").GetComponent<Camera>().enabled);
        Assert.False(Obj("DemoCamera1").GetComponent<Camera>().enabled);
        Assert.Contains("Play", Obj("Points").GetComponent<Animation>().calls);

        // A fresh launch into the arena shows that Total.Display writes the number as text.
        Relaunch();
        ArenaTests.ToArena();
        Run("call Total.Display 5");
        Assert.Equal("5", Text("Total"));
    }
}
