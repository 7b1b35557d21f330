/*
 * Tests that build single game scripts by hand on fresh or inactive GameObjects, drive them
 * through the Host engine's frames, clicks and timed runs, and assert on positions, active states,
 * chosen clips, saved prefs and tween values. Small helpers at the top make the common fixtures:
 * objects that start inactive, managers that are woken but disabled, and buttons wired to a script
 * method by name. Later helpers build tween, hurdle and coin-layout fixtures for groups of tests.
 * Each test sets up its objects, then advances time with Host.Frame or Host.Run and checks state
 * at chosen instants, so the lengths of the time splits are what the assertions depend on.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

// The components that no scene holds, run alone in the engine stand-in.
public class ComponentTests : TestBase
{
	/// <summary>
	/// The range is closed, so Near(5, 5.3f, 0.3f) passes and Near(5, 5.4f, 0.3f) fails. The
	/// default tolerance is 0.01.
	/// </summary>
	static void Near(float expected, float actual, float within = 0.01f)
	{
		Assert.InRange(actual, expected - within, expected + within);
	}

	/// <summary>
	/// Starting inactive lets a test fill a script's fields before it activates the object, as the
	/// sound test does, and lets a test see a script turn the object on.
	/// </summary>
	static GameObject Hidden(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// A scene's managers, woken (so their instance is set) but kept from running.
	static T Asleep<T>() where T : MonoBehaviour
	{
		// Disabling after Make keeps the manager's per-frame code from running, while whatever it
		// set up on waking, such as its instance, stays.
		T script = Make<T>(typeof(T).Name);
		script.enabled = false;
		return script;
	}

	/// <summary>
	/// The button object takes the method's name. The tests press it with Host.Click on the
	/// returned object. A null sound gives a silent button.
	/// </summary>
	static GameObject Button(MonoBehaviour script, string method, AudioSource sound = null)
	{
		MyButtonScript button = Make<MyButtonScript>(method);
		button.scriptToCall = script;
		button.methodToInvoke = method;
		button.soundOnClick = sound;
		return button.gameObject;
	}

	[Fact]
	public void PauseScreen_ButtonsSlideItInAndResumeSlidesItOutAndRemovesIt()
	{
		// Both start inactive, so the test can see the resume path bring them back.
		GameObject player = Hidden("Player"), hud = Hidden("HUD");
		Asleep<GameManager>().player = player;
		Asleep<GamePlayGUI>().hud = hud;
		PauseScreenScript pause = Make<PauseScreenScript>("Pause");
		AudioSource tap = pause.gameObject.AddComponent<AudioSource>();
		GameObject forward = Button(pause, "BringItForward", tap), resume = Button(pause, "ResumeButtonClicked");
		// One frame lets the pause script start. It registers itself as the instance and sits at
		// its parked position (-20, 0, 3).
		Host.Frame();
		Assert.Same(pause, PauseScreenScript.instance);
		Assert.Equal(new Vector3(-20, 0, 3), pause.transform.position);

		Host.Click(forward);
		Assert.True(tap.isPlaying);
		// 0.1 s after the click the screen hasn't moved. At 0.3 s it is part way up with
		// easeOutBack as the shared ease, and at 1.1 s it rests at (-20, 20, 2).
		Host.Run(0.1f);
		Assert.Equal(new Vector3(-20, 0, 3), pause.transform.position);
		Host.Run(0.2f);
		Assert.Equal(iTween.EaseType.easeOutBack, iTween.Defaults.easeType);
		Assert.InRange(pause.transform.position.y, 1, 19);
		Host.Run(0.8f);
		Assert.Equal(new Vector3(-20, 20, 2), pause.transform.position);

		// The test sets the Pause state by hand, so resume starts from it.
		Game.gameState = Game.GameState.Pause;
		Host.Click(resume);
		// At 0.3 s after resume the state is Playing and the ease is easeInBack, but the player is
		// still inactive.
		Host.Run(0.3f);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.Equal(iTween.EaseType.easeInBack, iTween.Defaults.easeType);
		Assert.False(player.activeSelf);
		// The playing objects come back 0.5 s into the 0.8 s slide-out.
		Host.Run(0.5f);
		Assert.True(player.activeSelf && hud.activeSelf);
		// At 1.1 s after the resume click the screen has moved from x -20 to -14 and still exists.
		// By 1.3 s it has been destroyed, which Unity's overloaded == reports as null.
		Host.Run(0.3f);
		Assert.Equal(new Vector3(-14, 20, 2), pause.transform.position);
		Assert.True(pause != null);
		Host.Run(0.2f);
		Assert.True(pause == null);
		// None of the entries in Host.log may start with "Error".
		Assert.DoesNotContain(Host.log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void PauseScreen_RestartReloadsTheLevelAndMainMenuLoadsTheMenu()
	{
		// Counts how many times the Game Play builder has run, which means how many times the
		// level has loaded.
		int builds = 0;
		GameObject restart = null, home = null;
		Host.AddScene("Main Menu", () => { });
		// Each load builds a new pause screen and reassigns restart and home, so later clicks go
		// to the buttons of the current build.
		Host.AddScene("Game Play", () => {
			builds++;
			Asleep<GamePlayGUI>();
			PauseScreenScript pause = Make<PauseScreenScript>("Pause");
			restart = Button(pause, "RestartButtonClicked");
			home = Button(pause, "MainMenuButtonClicked");
		});
		Host.LoadScene("Game Play");
		Host.Frame();

		Host.Click(restart);
		// The reload lands between 0.15 s and 0.25 s after the restart click.
		Host.Run(0.15f);
		Assert.Equal(1, builds);
		Host.Run(0.1f);
		Assert.Equal(2, builds);
		Assert.Equal(1, Application.loadedLevel);

		// Main Menu waits a further second for the slide-out.
		Host.Click(home);
		// home is the button from the second build. The menu load lands between 1.1 s and 1.3 s
		// after the click, and builds stays at 2 because the Main Menu builder is empty.
		Host.Run(1.1f);
		Assert.Equal("Game Play", Host.SceneName);
		Host.Run(0.2f);
		Assert.Equal("Main Menu", Host.SceneName);
		Assert.Equal(2, builds);
	}

	[Fact]
	public void GameOverPopup_ShowsTheScoreRestartsAndGoesToTheMenu()
	{
		int builds = 0;
		GameOverPopupScript popup = null;
		Host.AddScene("Main Menu", () => { });
		Host.AddScene("Game Play", () => {
			builds++;
			// The score is set on the disabled GUI manager for the popup to read on start. The
			// frame after loading shows it as "Score\n42".
			Asleep<GamePlayGUI>().score = 42;
			popup = Make<GameOverPopupScript>("Popup");
			popup.scoreText = new GameObject("Score").AddComponent<TextMesh>();
		});
		Host.LoadScene("Game Play");
		// The instance is already set by LoadScene, before any frame runs.
		Assert.Same(popup, GameOverPopupScript.instance);
		Host.Frame();
		Assert.Equal("Score\n42", popup.scoreText.text);
		Assert.Equal(new Vector3(-50, 0, 0), popup.transform.position);

		// Invoke with no delay runs on the next frame. The rebuild reassigns popup, so the second
		// Invoke goes to the popup of the reloaded level.
		popup.Invoke("RestartButtonClicked", 0);
		Host.Frame();
		Assert.Equal(2, builds);
		Assert.Equal(1, Application.loadedLevel);
		popup.Invoke("MainMenuButtonClicked", 0);
		Host.Frame();
		Assert.Equal("Main Menu", Host.SceneName);
		Assert.Equal(2, builds);
	}

	[Fact]
	public void SoundManager_PlaysMenuMusicOnWakeAndEachSoundOnItsSource()
	{
		GameObject go = Hidden("Sound");
		_SoundManager sound = go.AddComponent<_SoundManager>();
		sound._audioSource = go.AddComponent<AudioSource>();
		sound.BG_Source = go.AddComponent<AudioSource>();
		sound.TickAudioSource = go.AddComponent<AudioSource>();
		// Each public AudioClip field gets its own clip, named after the field, so Assert.Same can
		// tell which field a source was given.
		foreach (FieldInfo f in typeof(_SoundManager).GetFields())
			if (f.FieldType == typeof(AudioClip))
				f.SetValue(sound, new AudioClip { name = f.Name });
		// Activation wakes the script only now, after all its fields are filled. It then sets
		// Instance and starts the menu music on BG_Source.
		go.SetActive(true);
		Assert.Same(sound, _SoundManager.Instance);
		Assert.Same(sound.MenuSounds, sound.BG_Source.clip);
		Assert.True(sound.BG_Source.isPlaying);

		sound.Play_Gameplay_Sound();
		Assert.Same(sound._gameplaySounds, sound.BG_Source.clip);
		sound.SlideSound();
		Assert.Same(sound._SlideSound, sound._audioSource.clip);
		// Stopping first means isPlaying afterwards can only come from Play_LevelComplete_Sound,
		// which is expected to load _jumpSound.
		sound._audioSource.Stop();
		sound.Play_LevelComplete_Sound();
		Assert.Same(sound._jumpSound, sound._audioSource.clip);
		Assert.True(sound._audioSource.isPlaying);
		// With the clip cleared, the next assertion shows that JumpSound sets _jumpSound itself.
		sound._audioSource.clip = null;
		sound.JumpSound();
		Assert.Same(sound._jumpSound, sound._audioSource.clip);

		// Pairs each one-shot method with the clip it is expected to hand to _audioSource, read
		// back from lastOneShot after each call.
		var shots = new (Action play, AudioClip clip)[] {
			(sound.Play_ButtonClick_Sound, sound._buttonClickSound), (sound.DeathSound, sound._deathSound),
			(sound.FlyingSound, sound._flying), (sound.HitCarSound, sound._hitCar),
			(sound.ObjectPickUp, sound._objectPickUp), (sound.CoinPickUp, sound._coinsPickIp),
			(sound.FallingSound, sound._FallScreaming), (sound.WaterFall, sound._WaterFall) };
		foreach (var shot in shots) {
			shot.play();
			Assert.Same(shot.clip, sound._audioSource.lastOneShot);
		}
		// The tick sound is the one that goes through TickAudioSource rather than _audioSource.
		sound.TickSound();
		Assert.Same(sound.tickSound, sound.TickAudioSource.lastOneShot);

		// Pausing mutes the effect and music sources but leaves the music playing and the tick
		// source unmuted. Passing false unmutes both again.
		sound.Pause_Resume_GameplaySounds(true);
		Assert.True(sound._audioSource.mute && sound.BG_Source.mute && sound.BG_Source.isPlaying);
		Assert.False(sound.TickAudioSource.mute);
		sound.Pause_Resume_GameplaySounds(false);
		Assert.False(sound._audioSource.mute || sound.BG_Source.mute);
	}

	static TutorialManager Tutorial()
	{
		// The hint objects start inactive, so a hint method has to show them.
		TutorialManager tutorial = Make<TutorialManager>("Tutorial");
		tutorial.upArrow = Hidden("Up").AddComponent<Image>();
		tutorial.DownArrow = Hidden("Down").AddComponent<Image>();
		tutorial.LeftRight = Hidden("LeftRight");
		return tutorial;
	}

	[Fact]
	public void Tutorial_EachHintShowsForTwoSeconds()
	{
		TutorialManager tutorial = Tutorial();
		var hints = new (Action show, GameObject hint)[] {
			(tutorial.JumpText, tutorial.upArrow.gameObject), (tutorial.SlideText, tutorial.DownArrow.gameObject),
			(tutorial.TiltLeftRight, tutorial.LeftRight) };
		// Each hint is visible at once, still visible at 1.9 s and gone by 2.1 s. The next hint
		// starts only after the previous one has timed out.
		foreach (var h in hints) {
			h.show();
			Assert.True(h.hint.activeSelf);
			Host.Run(1.9f);
			Assert.True(h.hint.activeSelf);
			Host.Run(0.2f);
			Assert.False(h.hint.activeSelf);
		}
	}

	[Fact]
	public void Tutorial_SwitchedOffStaysOffForANewManager()
	{
		// The pref is set before the manager wakes, and Setvalue then reads 3.
		PlayerPrefs.SetInt("SETCOUNT", 3);
		TutorialManager first = Tutorial();
		Assert.Equal(3, TutorialManager.Setvalue);
		first.TutorailOff();
		first.JumpText();
		Assert.False(first.upArrow.gameObject.activeSelf);

		// The switch-off is expected to hold for a manager made afterwards, which also takes over
		// Instance. None of its three hints may appear.
		TutorialManager second = Tutorial();
		Assert.Same(second, TutorialManager.Instance);
		second.JumpText();
		second.SlideText();
		second.TiltLeftRight();
		Assert.False(second.upArrow.gameObject.activeSelf || second.DownArrow.gameObject.activeSelf || second.LeftRight.activeSelf);
	}

	[Fact]
	public void Timer_RestartWaitCountsDownAndShowsThePlayerAfterFourSeconds()
	{
		Timer timer = Make<Timer>("Timer");
		timer.timerText = Hidden("TimerText").AddComponent<Text>();
		timer.Player = new GameObject("Player");
		// RestartWait shows the text at once. Sampled at 0.5, 1.5, 2.5 and 3.5 s, it reads "3",
		// "2", "1" and "Go!!" with the player hidden. At 4.5 s the text is gone and the player is
		// active.
		timer.RestartWait();
		Assert.True(timer.timerText.gameObject.activeSelf);
		Host.Run(0.5f);
		foreach (string shown in new[] { "3", "2", "1", "Go!!" }) {
			Assert.Equal(shown, timer.timerText.text);
			Assert.False(timer.Player.activeSelf);
			Host.Run(1);
		}
		Assert.False(timer.timerText.gameObject.activeSelf);
		Assert.True(timer.Player.activeSelf);
	}

	static TransitionMove Move(TweenType type, float from, float to, bool oneTime = true)
	{
		// Only x differs between from and to. The object is named after the tween type.
		TransitionMove move = Make<TransitionMove>(type.ToString());
		move.type = type;
		move.from = new Vector2(from, 0);
		move.to = new Vector2(to, 0);
		move.oneTime = oneTime;
		return move;
	}

	/// <summary>
	/// The cast needs the object's transform to be a RectTransform. anchoredPosition.x is
	/// localPosition.x in the RectTransform shown.
	/// </summary>
	static float X(Component c) { return ((RectTransform)c.transform).anchoredPosition.x; }

	[Fact]
	public void TransitionMove_PlaysOnceLoopPingPongReverseAndDelayed()
	{
		int onceEnds = 0, loopEnds = 0;
		TransitionMove once = Move(TweenType.Once, 0, 10);
		once.easing = EaseType.EaseInQuad;
		once.completeAction.AddListener(() => onceEnds++);
		TransitionMove loop = Move(TweenType.Loop, 0, 10, false);
		loop.completeAction.AddListener(() => loopEnds++);
		TransitionMove pingPong = Move(TweenType.PingPong, 0, 10, false);
		TransitionMove reverse = Move(TweenType.Once, 0, 10);
		reverse.runOnStart = false;
		reverse.playReverse();
		TransitionMove delayed = Move(TweenType.Once, 10, 20);
		delayed.delay = 0.5f;

		// The readings fit a one-second run. EaseInQuad at 0.5 s gives 10 × 0.5² = 2.5, the linear
		// runs give 5, and the reverse run gives 10 − 5 = 5. The delayed move hasn't been applied
		// yet, so it still reads its starting x of 0, not its from value of 10.
		Host.Run(0.5f);
		Near(2.5f, X(once), 0.3f);
		Near(5, X(loop), 0.3f);
		Near(5, X(pingPong), 0.3f);
		Near(5, X(reverse), 0.3f);
		Assert.Equal(0, X(delayed));

		// At 1.25 s the loop is 0.25 s into its second pass (2.5) after one completion. The
		// ping-pong turned at 1 s and has come back 2.5 from 10 (7.5). The delayed move is 0.75 s
		// into its run, about 17.5.
		Host.Run(0.75f);
		Assert.Equal(10, X(once));
		Assert.Equal(1, onceEnds);
		Near(2.5f, X(loop), 0.3f);
		Assert.Equal(1, loopEnds);
		Near(7.5f, X(pingPong), 0.3f);
		Assert.Equal(0, X(reverse));
		Assert.InRange(X(delayed), 16.5f, 18);
		// oneTime removes the component at its first end.
		Assert.True(once == null && reverse == null);
		Assert.True(loop != null && pingPong != null && delayed != null);
	}

	[Fact]
	public void TransitionAlphaColorScaleRotate_TweenTheirTargetToTheEnd()
	{
		Image image = Make<Image>("Image");
		image.color = new Color(1, 0, 0, 1);
		// With no colour given, the alpha tween on the Image is expected to fade only alpha and
		// leave red and green alone.
		TransitionAlpha alpha = image.gameObject.AddComponent<TransitionAlpha>();
		CanvasGroup group = new GameObject("Group").AddComponent<CanvasGroup>();
		group.gameObject.AddComponent<TransitionAlpha>();
		SpriteRenderer sprite = new GameObject("Sprite").AddComponent<SpriteRenderer>();
		TransitionColor color = sprite.gameObject.AddComponent<TransitionColor>();
		color.to = new Color(0, 0, 1, 0);
		GameObject ui = new GameObject("Scale");
		ui.AddComponent<RectTransform>();
		TransitionScale scale = ui.AddComponent<TransitionScale>();
		scale.from = Vector3.one;
		scale.to = new Vector3(3, 3, 3);
		TransitionRotate rotate = Make<TransitionRotate>("Rotate");
		rotate.to = 90;

		// The half-way readings fit a one-second run from the defaults. Alpha 1 → 0 gives 0.5; the
		// sprite colour from white to (0, 0, 1, 0) gives red and alpha 0.5, while blue stays 1
		// because both ends are 1; scale 1 → 3 gives 2; rotation 0 → 90 gives 45.
		Host.Run(0.5f);
		Near(0.5f, image.color.a);
		Assert.True(image.color.r == 1 && image.color.g == 0);
		Near(0.5f, group.alpha);
		Near(0.5f, sprite.color.r);
		Near(1, sprite.color.b);
		Near(0.5f, sprite.color.a);
		Near(2, ui.transform.localScale.x);
		Near(45, rotate.transform.eulerAngles.z, 0.5f);

		Host.Run(0.6f);
		Assert.Equal(0, image.color.a);
		Assert.Equal(0, group.alpha);
		Assert.Equal(new Color(0, 0, 1, 0), sprite.color);
		Assert.Equal(new Vector3(3, 3, 3), ui.transform.localScale);
		Near(90, rotate.transform.eulerAngles.z);
		// Each of the four tweens removes itself at its end, so each reads as null.
		Assert.True(alpha == null && color == null && scale == null && rotate == null);
	}

	// Each of the five tweens, to run from 0 to 10 as read (alpha and colour from 0 to 1, read × 10),
	// started by the test.
	static (dynamic tween, Func<float> value)[] EachTween(TweenType type)
	{
		TransitionMove move = Move(type, 0, 10, false);
		GameObject ui = new GameObject("Scale");
		ui.AddComponent<RectTransform>();
		TransitionScale scale = ui.AddComponent<TransitionScale>();
		scale.to = Vector3.one * 10;
		TransitionRotate rotate = Make<TransitionRotate>("Rotate");
		rotate.to = 10;
		CanvasGroup group = Make<CanvasGroup>("Alpha");
		TransitionAlpha alpha = group.gameObject.AddComponent<TransitionAlpha>();
		alpha.from = 0;
		alpha.to = 1;
		SpriteRenderer sprite = Make<SpriteRenderer>("Color");
		TransitionColor color = sprite.gameObject.AddComponent<TransitionColor>();
		color.from = new Color(0, 0, 0, 1);
		var all = new (dynamic tween, Func<float> value)[] {
			(move, () => X(move)), (scale, () => ui.transform.localScale.x), (rotate, () => rotate.transform.eulerAngles.z),
			(alpha, () => group.alpha * 10), (color, () => sprite.color.r * 10)
		};
		// dynamic lets one loop set the same-named fields on five unrelated tween types. A name
		// missing on any of them would fail only at run time. runOnStart is off, so nothing moves
		// until the test calls start.
		foreach (var each in all) {
			each.tween.type = type;
			each.tween.oneTime = false;
			each.tween.runOnStart = false;
		}
		return all;
	}

	[Fact]
	public void Tweens_AReverseLoopRunsFromToToFromEachPassAndCompletesOncePerPass()
	{
		int ends = 0;
		var tweens = EachTween(TweenType.Loop);
		foreach (var each in tweens) {
			((UnityEngine.Events.UnityEvent)each.tween.completeAction).AddListener(() => ends++);
			each.tween.start(false, -1);
		}
		// Run backwards, each pass goes from 10 to 0 over one second. At 0.5 s every value is 5,
		// and 0.25 s into the second pass it is 10 − 2.5 = 7.5. Five tweens that each finish one
		// pass by 1.25 s give ends = 5.
		Host.Run(0.5f);
		foreach (var each in tweens)
			Near(5, each.value(), 0.3f);
		Host.Run(0.75f);
		foreach (var each in tweens)
			Near(7.5f, each.value(), 0.3f);
		Assert.Equal(5, ends);
	}

	[Fact]
	public void Tweens_PingPongAndDelayFollowTheParameterSet()
	{
		var tweens = EachTween(TweenType.PingPong);
		float[] before = tweens.Select(each => each.value()).ToArray();
		foreach (var each in tweens) {
			// Each tween gets a one-entry parameter set with a 2 s duration and a 0.5 s delay.
			each.tween.transitionParams = new[] { new TransitionParams { duration = 2, delay = 0.5f } };
			each.tween.start(true, 0);
		}
		// At 0.45 s the delay hasn't passed, so every value still matches its reading from before
		// start. At 1.5 s each tween is 1 s into its 2 s pass, half way, so it reads 5.
		Host.Run(0.45f);
		Assert.Equal(before, tweens.Select(each => each.value()));
		Host.Run(1.05f);
		foreach (var each in tweens)
			Near(5, each.value(), 0.3f);
		// Turned at 2.5 s, half a second back from the end.
		Host.Run(1.5f);
		foreach (var each in tweens)
			Near(7.5f, each.value(), 0.3f);
	}

	[Fact]
	public void Easing_LinearInQuadOutQuadAndUnknownType()
	{
		// The results fit (start, end, time, duration). Half way from 2 to 12, linear gives 2 + 10
		// × 0.5 = 7, in-quad gives 2 + 10 × 0.25 = 4.5 and out-quad gives 2 + 10 × 0.75 = 9.5. An
		// undefined ease type gives zero, for single values and vectors alike.
		Assert.Equal(7, Easing.changeValue(2, 12, 1, 2, EaseType.Linear));
		Assert.Equal(4.5f, Easing.changeValue(2, 12, 1, 2, EaseType.EaseInQuad));
		Assert.Equal(9.5f, Easing.changeValue(2, 12, 1, 2, EaseType.EaseOutQuad));
		Assert.Equal(0, Easing.changeValue(2, 12, 1, 2, (EaseType)7));
		Assert.Equal(new Vector2(3, 15), Easing.changeVector2(new Vector2(2, 10), new Vector2(4, 20), 1, 2, EaseType.Linear));
		Assert.Equal(Vector2.zero, Easing.changeVector2(Vector2.right, Vector2.up, 1, 2, (EaseType)7));
		Assert.Equal(Vector3.zero, Easing.changeVector3(Vector3.one, Vector3.up, 1, 2, (EaseType)7));
	}

	static SpriteAnimation Animated(Sprite[] sprites, bool loop)
	{
		SpriteAnimation animation = Make<SpriteAnimation>("Animation");
		animation.image = animation.gameObject.AddComponent<Image>();
		animation.sprites = sprites;
		animation.animationSpeed = 0.1f;
		animation.isLoop = loop;
		return animation;
	}

	[Fact]
	public void SpriteAnimation_CyclesSpritesAtItsSpeedAndLoopsOnlyWhenAsked()
	{
		Sprite[] sprites = { new Sprite(), new Sprite(), new Sprite() };
		SpriteAnimation looped = Animated(sprites, true), once = Animated(sprites, false);
		// Sampled mid-frame at 0.05, 0.15 and 0.25 s with 0.1 s per sprite, both animations show
		// sprites 0, 1 and 2. After the loop's last Run, at 0.35 s, the looping one has wrapped to
		// sprite 0 and the other holds sprite 2.
		Host.Run(0.05f);
		foreach (Sprite sprite in sprites) {
			Assert.Same(sprite, looped.image.sprite);
			Assert.Same(sprite, once.image.sprite);
			Host.Run(0.1f);
		}
		Assert.Same(sprites[0], looped.image.sprite);
		Assert.Same(sprites[2], once.image.sprite);
	}

	static BoxCollider Box(GameObject go, string tag, float x, float z, bool trigger = false)
	{
		go.tag = tag;
		go.transform.position = new Vector3(x, 0, z);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = trigger;
		return box;
	}

	// A trigger with script T and, half overlapping it, a hurdle with an Animator and a first child.
	static Animator Hurdle<T>(string tag, string parameter, float x, bool on, out Transform trigger) where T : MonoBehaviour
	{
		// The trigger box is untagged, so it is the hurdle's tag that decides what happens.
		trigger = Box(Make<T>("Trigger").gameObject, "Untagged", x, 0, true).transform;
		Animator hurdle = Box(new GameObject("Hurdle"), tag, x, 0.5f).gameObject.AddComponent<Animator>();
		hurdle.SetBool(parameter, on);
		// The first child starts in the opposite state from the one each script is expected to
		// set, just as the animator bool does.
		GameObject child = new GameObject("Effect");
		child.transform.parent = hurdle.transform;
		child.SetActive(on);
		return hurdle;
	}

	[Theory]
	[InlineData("SmallHurdleAnim", "OnAnim")]
	[InlineData("MashroomHurdle", "MashroomAnim")]
	[InlineData("BoxHurdle", "BoxAnim")]
	[InlineData("RockHurdle", "RockAnim")]
	public void SmallHurdleAnim_OnAndOffTriggersSwitchTheHurdleByTag(string tag, string parameter)
	{
		PlayerScript player = Asleep<PlayerScript>();
		player.speed = 45;
		Transform trigger;
		// At player speed 45 the on trigger turns the bool on, shows the child and sets animator
		// speed 1.3. Only a SmallHurdleAnim hurdle also moves the trigger to z 5.
		Animator on = Hurdle<SmallHurdleAnimScript>(tag, parameter, 0, false, out trigger);
		Host.Frame();
		Assert.True(on.GetBool(parameter));
		Assert.True(on.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(1.3f, on.speed);
		Assert.Equal(tag == "SmallHurdleAnim" ? 5 : 0, trigger.position.z);

		player.speed = 40;
		// The second pair sits at x 100, away from the first, so each trigger meets only its own
		// hurdle. At speed 40 the off trigger gives animator speed 1.
		Animator off = Hurdle<SmallHurdleAnimOffScript>(tag, parameter, 100, true, out trigger);
		Host.Frame();
		Assert.False(off.GetBool(parameter));
		Assert.False(off.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(1, off.speed);
	}

	[Theory]
	[InlineData("SmallHurdleAnim", "OnAnim", 2)]
	[InlineData("MashroomHurdle", "MashroomAnim", 3)]
	[InlineData("BoxHurdle", "BoxAnim", 3)]
	[InlineData("RockHurdle", "RockAnim", 3)]
	public void SmallHurdleAnim_AtSpeed60TheHighestStepReachedSetsTheAnimatorSpeed(string tag, string parameter, float onSpeed)
	{
		Asleep<PlayerScript>().speed = 60;
		Transform trigger;
		// At speed 60 the on trigger gives 2 for SmallHurdleAnim and 3 for the other tags, and the
		// off trigger gives 3.
		Animator on = Hurdle<SmallHurdleAnimScript>(tag, parameter, 0, false, out trigger);
		Animator off = Hurdle<SmallHurdleAnimOffScript>(tag, parameter, 100, true, out trigger);
		Host.Frame();
		Assert.Equal(onSpeed, on.speed);
		Assert.Equal(3, off.speed);
	}

	[Fact]
	public void TouchWithHurdle_IsDestroyedOnlyByATrain()
	{
		TouchWithHurdle touch = Make<TouchWithHurdle>("Hurdle");
		Box(touch.gameObject, "Untagged", 0, 0, true);
		Box(new GameObject("Coin"), "Coin", 0, 0.5f);
		// Overlapping a Coin for 0.1 s leaves the hurdle in place. Only the Train that is added
		// next destroys it, within one frame.
		Host.Run(0.1f);
		Assert.True(touch != null);
		Box(new GameObject("Train"), "Train", 0, -0.5f);
		Host.Frame();
		Assert.True(touch == null);
	}

	static Paths Layouts(int count)
	{
		Paths path = Make<Paths>("Path");
		path.coinPath = Enumerable.Range(0, count).Select(i => new GameObject("Coins" + i)).ToArray();
		return path;
	}

	// The layouts left active after the call, starting from all of them active.
	static string After(Paths path, Action call)
	{
		// Every layout is switched on first, so the result shows exactly what the call turned off.
		foreach (GameObject coins in path.coinPath)
			coins.SetActive(true);
		call();
		return string.Concat(path.coinPath.Select(c => c.activeSelf ? "1" : "0"));
	}

	[Fact]
	public void Paths_EnableOneCoinLayoutOfTwoOrThree()
	{
		Paths three = Layouts(3), two = Layouts(2);
		Assert.Equal("000", After(three, three.DisableAll));
		Assert.Equal("100", After(three, three.EnableSingle));
		Assert.Equal("010", After(three, three.EnableDouble));
		Assert.Equal("001", After(three, three.EnableTriple));
		Assert.Equal("10", After(two, two.EnableSingle));
		Assert.Equal("01", After(two, two.EnableDouble));
		// With only two layouts, EnableTriple falls on the last one, just as EnableDouble does.
		Assert.Equal("01", After(two, two.EnableTriple));
	}

	[Fact]
	public void SetShaderOffsets_WritesTheCurveToTheSharedMaterial()
	{
		GameManager manager = Asleep<GameManager>();
		manager.platformCurveAmount = new Vector4(1, -2, 3, 0);
		Material shared = new Material(new Shader());
		MeshRenderer renderer = Make<SetShaderOffsets>("Platform").gameObject.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = shared;
		Host.Frame();
		// The same shared material has to remain, so the offset is written to it and not to a
		// per-renderer copy.
		Assert.Same(shared, renderer.sharedMaterial);
		Assert.Equal(manager.platformCurveAmount, shared.GetVector("_QOffset"));
	}

	static float Blur(ExampleWheelController wheel) { return wheel.motionVectorRenderer.material.GetFloat("_MotionAmount"); }

	[Fact]
	public void WheelController_ArrowsSpinTheWheelAndTheBlurIsClamped()
	{
		ExampleWheelController wheel = Make<ExampleWheelController>("Wheel");
		Rigidbody body = wheel.gameObject.AddComponent<Rigidbody>();
		wheel.acceleration = 600;
		wheel.motionVectorRenderer = wheel.gameObject.AddComponent<MeshRenderer>();
		wheel.motionVectorRenderer.sharedMaterial = new Material(new Shader());
		Host.keys.Add(KeyCode.UpArrow);
		Host.Frame();
		// The readings fit a 1/60 s frame: 600 × 1/60 = 10, negative for the up arrow, with a blur
		// of 0.1. After 0.5 s the spin reads 100 rather than 10 + 600 × 0.5 = 310, and the blur
		// stops at 0.25.
		Near(-10, body.angularVelocity.x);
		Near(0.1f, Blur(wheel));
		Host.Run(0.5f);
		Near(-100, body.angularVelocity.x);
		Near(0.25f, Blur(wheel));

		Host.keys.Clear();
		Host.keys.Add(KeyCode.DownArrow);
		Host.Run(0.5f);
		// The down arrow turns the spin to +100 within 0.5 s, and the blur flips sign to −0.25.
		Near(100, body.angularVelocity.x);
		Near(-0.25f, Blur(wheel));
	}

	[Fact]
	public void MaterialFactory_KeepsOneMaterialPerShaderUntilDisposed()
	{
		Host.AddShader("Hidden/Post FX/Bloom");
		MaterialFactory factory = new MaterialFactory();
		// Repeated calls with one shader name return the same material, named "PostFX - " followed
		// by the last part of the shader path.
		Material bloom = factory.Get("Hidden/Post FX/Bloom");
		Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
		Assert.Equal("PostFX - Bloom", bloom.name);
		Assert.Same(Shader.Find("Hidden/Post FX/Bloom"), bloom.shader);

		// A shader that hasn't been registered with Host.AddShader makes Get throw.
		Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Fog"));
		Host.AddShader("Hidden/Fog");
		Assert.Equal("PostFX - Fog", factory.Get("Hidden/Fog").name);

		factory.Dispose();
		// Dispose leaves the material alive until the end of the frame. After that frame it is
		// destroyed, and Get builds a new material, so the cache was emptied.
		Assert.True(bloom != null);
		Host.Frame();
		Assert.True(bloom == null);
		Material again = factory.Get("Hidden/Post FX/Bloom");
		Assert.True(again != null);
		Assert.NotSame(bloom, again);
	}

	[Fact]
	public void Game_ResetWipesPrefsAndSavesABestScoreOfZero()
	{
		PlayerPrefs.SetInt("coins", 500);
		Game.bestScore = 900;
		Game.Reset();
		Assert.False(PlayerPrefs.HasKey("coins"));
		Assert.Equal(0, Game.bestScore);
		// The default of −1 shows that Reset writes a Best Score key of 0, not just a missing key.
		Assert.Equal(0, PlayerPrefs.GetInt("Best Score", -1));
	}

	[Fact]
	public void Game_LoadKeepsTheCurrentValuesOfAbsentKeys()
	{
		Game.bestScore = 7;
		Game.boostPowerCount = 2;
		Game.MegnetPowerCount = 3;
		PlayerPrefs.SetInt("Best Score", 40);
		Game.LoadGameSettings();
		// Only Best Score was stored, so the other two keep their values from before the load.
		Assert.Equal(new[] { 40, 2, 3 }, new[] { Game.bestScore, Game.boostPowerCount, Game.MegnetPowerCount });
	}

	// SaveGameSettings once only read "Boost Power" and "Megnet Power", so they never came back.
	[Fact]
	public void Game_SavedSettingsLoadBack()
	{
		Game.bestScore = 120;
		Game.boostPowerCount = 4;
		Game.MegnetPowerCount = 6;
		Game.SaveGameSettings();
		// Zeroing between save and load means the final values can only come from the saved prefs.
		Game.bestScore = Game.boostPowerCount = Game.MegnetPowerCount = 0;
		Game.LoadGameSettings();
		Assert.Equal(new[] { 120, 4, 6 }, new[] { Game.bestScore, Game.boostPowerCount, Game.MegnetPowerCount });
	}

	[Fact]
	public void GameStats_NewInstallDefaultsAndStoredValuesReadBack()
	{
		GameStats stats = Make<GameStats>("Stats");
		// A fresh install reads 0 coins, RemoveAds "False" and IsSoundOn "True", as strings.
		Assert.Equal(0, stats.CoinsCount);
		Assert.Equal("False", stats.RemoveAds);
		Assert.Equal("True", stats.IsSoundOn);
		stats.CoinsCount = 250;
		stats.IsSoundOn = "False";
		// A second instance reads the values set through the first, so they are kept outside
		// either instance.
		GameStats later = Make<GameStats>("Later");
		Assert.Equal(250, later.CoinsCount);
		Assert.Equal("False", later.IsSoundOn);
	}
}
