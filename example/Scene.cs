/*
 * Builds the object tree of a scene the way loaded scene data would, then lets Engine run its
 * first frame. Every root is created inactive, so its scripts get Awake and OnEnable only after
 * all their public fields are wired; just four roots are switched on at the end, and the rest wait
 * for game code to show them. Children are active by default and appear with their parent. Find,
 * Tap and Type then let the input loop act only on objects that are active in the hierarchy.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scenes as Unity would load them: the objects, their scripts and the public fields
/// that the scene fills. Scenes are not written; this is the host's part.
/// </summary>
public static class Scene
{
    public const string GAME = "Game";

    /// <summary>Loads a scene: GAME, or any other name for the ad test screen (SampleScene...).</summary>
    public static void Load(string level)
    {
        // loadScene must be set before Engine.Load, which clears all objects, calls it and then
        // runs a frame.
        Engine.loadScene = Build;
        Engine.Load(level);
    }

    static void Build(string level)
    {
        // Any name other than Game builds the ad test screen.
        if (level != GAME)
        {
            // The root is built inactive, so ChartboostAdTest gets Awake and OnEnable only when
            // SetActive turns it on.
            Root("ChartboostAdTest").AddComponent<ChartboostAdTest>().gameObject.SetActive(true);
            return;
        }

        var hub = Root("ControlHub").AddComponent<ControlHub>();
        var menu = Root("MainMenu").AddComponent<MainMenuControl>();
        Buttons(menu.gameObject, "playButton", "leaderboardButton", "settingsButton");
        // The leaderboard is a child and would otherwise show with the menu, so it is switched off
        // by hand.
        menu.leaderboardObj = Child("Leaderboard", menu.gameObject);
        menu.leaderboardObj.SetActive(false);
        Buttons(menu.leaderboardObj, "closeButton");
        menu._settingsControl = Root("Settings").AddComponent<SettingsControl>();
        Buttons(menu._settingsControl.gameObject, "settingsCloseButton");
        menu._controlHub = hub;

        var sound = Root("Sound").AddComponent<SoundHandler>();
        sound._musicSource = Add<AudioSource>("Music", sound.gameObject);
        sound._musicSource.clip = new AudioClip { name = "music" };
        sound._effectsSource = Add<AudioSource>("Effects", sound.gameObject);
        sound._rightClip = new AudioClip { name = "right" };
        sound._wrongClip = new AudioClip { name = "wrong" };

        var play = Root("PlayScreen").AddComponent<Gameplay>();
        var screen = play.gameObject;
        // One clip per number from 1 to MAX_NUMBER, named "number 1" upward, which is the order
        // SoundHandler indexes.
        sound._numberClips = Enumerable.Range(1, play.MAX_NUMBER).Select(n => new AudioClip { name = "number " + n }).ToArray();
        play.backgroundTexture = Add<dfSlicedSprite>("background", screen);
        play.redSprite = Add<dfSlicedSprite>("redSprite", screen);
        play.redSprite.Color = Color.red;
        play.questionLabel = Add<dfLabel>("questionLabel", screen);
        play.scoreValueLabel = Add<dfLabel>("scoreValueLabel", screen);
        play.answer1Button = Add<dfButton>("Button_1", screen);
        play.answer2Button = Add<dfButton>("Button_2", screen);
        Buttons(screen, "MenuButton");
        play.timeSliderContainer = Add<dfSlicedSprite>("timeSlider", screen);
        // Lives under the time slider, so it shows and hides with it.
        play.progressBarFill = Add<dfSlicedSprite>("progressBarFill", play.timeSliderContainer.gameObject);
        play._livesControl = Add<LivesUIControl>("lives", screen);
        // Each life slot gets a "heart" child at index 0, the child that Show checks to draw o or
        // dot.
        for (int i = 0; i < LivesUIControl.MAX_LIVES; i++)
        {
            var slot = Child("life" + (i + 1), play._livesControl.gameObject);
            Child("heart", slot);
            play._livesControl.livesTransforms[i] = slot.transform;
        }

        var end = Root("GameEnd").AddComponent<GameEndUIControl>();
        end._scoreLabel = Add<dfLabel>("scoreLabel", end.gameObject);
        Buttons(end.gameObject, "closeButton", "playAgainButton", "postFacebookButton", "shareSMSButton", "shareEmailButton");
        var enterName = Root("EnterName").AddComponent<EnterNameControl>();
        enterName._nameTextbox = Add<dfTextbox>("nameTextbox", enterName.gameObject);
        Buttons(enterName.gameObject, "okNameButton");
        end._enterNameScreen = enterName.gameObject;
        end._livesControl = play._livesControl;
        end._controlHub = hub;
        end._soundHandler = sound;

        var tutorial = Root("Tutorial").AddComponent<TutorialControl>();
        Buttons(tutorial.gameObject, "tutorialDoneButton");
        tutorial._controlHub = hub;
        var offer = Root("WatchAd").AddComponent<watchAd>();
        Buttons(offer.gameObject, "watchButton", "noThanksButton");
        var timer = Root("Timer").AddComponent<Timer>();
        timer._countLabel = Add<dfLabel>("countLabel", timer.gameObject);

        play._soundHandler = sound;
        play.gameEndScreen = end.gameObject;
        play._controlHub = hub;
        play._settings = menu._settingsControl;
        play._tutorialObject = tutorial.gameObject;
        play._enterNameObject = enterName.gameObject;
        play._watchAdObject = offer.gameObject;
        play._Timer = timer.gameObject;
        // Kept inactive, so LoadingScreen's delayed call starts only when gameplay turns the
        // screen on.
        play._loadingScreen = Root("Loading");
        play._loadingScreen.AddComponent<LoadingScreen>();
        hub._gameplayObject = screen;
        hub._mainMenuObject = menu.gameObject;

        var listener = Root("AdListener").AddComponent<ChartboostAdListener>();
        // Only these four roots start active, in this order, so their Awake and OnEnable run in
        // this order after every field above is set.
        foreach (var on in new Component[] { sound, listener, hub, menu })
            on.gameObject.SetActive(true);
    }

    /// <summary>
    /// Inactive so that AddComponent on it does not run Awake or OnEnable before the fields are
    /// filled.
    /// </summary>
    static GameObject Root(string name)
    {
        var o = new GameObject(name);
        o.SetActive(false);
        return o;
    }

    /// <summary>
    /// A child is active by default, so it is shown whenever its parent is.
    /// </summary>
    static GameObject Child(string name, GameObject parent) { return new GameObject(name, parent.transform); }

    static T Add<T>(string name, GameObject parent) where T : Component, new() { return Child(name, parent).AddComponent<T>(); }

    static void Buttons(GameObject parent, params string[] names)
    {
        foreach (var name in names) Add<dfButton>(name, parent);
    }

    /// <summary>The shown object of that name, or null.</summary>
    public static GameObject Find(string name)
    {
        // Several objects share a name, such as closeButton under Leaderboard and GameEnd, so only
        // an active one in the hierarchy is matched, the first in creation order.
        return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    /// <summary>A tap (or double tap) on a shown control, then a frame. False when none is shown.</summary>
    public static bool Tap(string name, bool twice = false)
    {
        var shown = Find(name);
        // An object without a dfControl counts as not shown.
        var control = shown == null ? null : shown.GetComponent<dfControl>();
        if (control == null) return false;
        // The frame afterwards lets the click handlers' effects run through Update and OnGUI.
        if (twice) control.DoubleClick(); else control.Click();
        Engine.Frame();
        return true;
    }

    /// <summary>Types into the shown text box.</summary>
    public static bool Type(string text)
    {
        // Takes the first active text box in creation order and sets its text with no frame.
        var box = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<dfTextbox>()).FirstOrDefault(b => b != null);
        if (box == null) return false;
        box.Text = text;
        return true;
    }
}
