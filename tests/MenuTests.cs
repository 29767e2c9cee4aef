/*
 * Tests the menu, screen and timer scripts on the stub engine. Each test builds objects with Make,
 * drives them by sending mouse messages or pressing keys, runs frames with Run, and checks text,
 * loaded level names, colours or the console output that Output captures. A pressed key stays held
 * until Release. GetKeyDown sees it only in the first frame after Press, because the engine clears
 * the pressed set at the end of each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Menus and screens.
public class MenuTests : Scene {
	[Fact]
	public void LevelButtonClickPlaysItsSoundAndLoadsTheLevel() {
		LevelButton button = Make<LevelButton>();
		button.clickSound = button.gameObject.AddComponent<AudioSource>();
		button.levelName = "Hangar";
		button.gameObject.SendMessage("OnMouseDown");
		// The stub counts a played sound as playing only until the next Step, so this is read
		// before any frame runs.
		Assert.True(button.clickSound.isPlaying);
		Assert.Equal("Hangar", Application.loadedLevelName);
	}

	[Fact]
	public void LevelButtonInRandomModeLoadsEachOfItsLevelNames() {
		LevelButton button = Make<LevelButton>();
		button.randomMode = true;
		button.levelNames = new[] { "Deck", "Brig" };
		var loaded = new HashSet<string>();
		// There are fifty clicks. If each pick were even between the two names, the chance that
		// one never comes up would be 2 in 2^50.
		for(int i = 0; i < 50; i++) {
			button.gameObject.SendMessage("OnMouseDown");
			loaded.Add(Application.loadedLevelName);
		}
		Assert.Equal(new HashSet<string> { "Deck", "Brig" }, loaded);
	}

	[Fact]
	public void ExitButtonLogsAndQuits() {
		GameObject button = Make<ExitButton>().gameObject;
		// The stub's Application.Quit prints "Quit", so the quit shows up as the last line of the
		// captured text.
		string said = Output(() => { button.SendMessage("OnMouseEnter"); button.SendMessage("OnMouseDown"); });
		Assert.Equal("MOUSE ENTERED ON LEVEL BUTTOn!\nMOUSE DOWNED ON LEVEL BUTTON!\nQuit\n", said);
	}

	[Fact]
	public void URLClickOpensTheUrl() {
		URLClick link = Make<URLClick>();
		link.url = "https://example.org/credits";
		Assert.Equal("Opening URL https://example.org/credits\n", Output(() => link.gameObject.SendMessage("OnMouseDown")));
	}

	[Fact]
	public void ActionButtonSendsItsMessageToTheTarget() {
		ScoreScript score = Make<ScoreScript>();
		ActionButton button = Make<ActionButton>();
		// The button's message goes to the ScoreClick's object, and one click there is expected to
		// add 1 to the score.
		button.triggetObj = Make<ScoreClick>().gameObject;
		button.triggetObj.GetComponent<ScoreClick>().myScore = score;
		button.actionMessage = "OnMouseDown";
		button.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(1, score.score);
	}

	[Fact]
	public void ScoreClicksShowOnTheTextMesh() {
		ScoreScript score = Make<ScoreScript>();
		TextMesh text = score.gameObject.AddComponent<TextMesh>();
		score.label = "Kills";
		ScoreClick click = Make<ScoreClick>();
		click.myScore = score;
		click.gameObject.SendMessage("OnMouseDown");
		click.gameObject.SendMessage("OnMouseDown");
		Run(1);
		Assert.Equal("Kills 2", text.text);
	}

	[Fact]
	public void EscapeExiterQuitsOncePerPress() {
		Make<EscapeExiter>();
		Input.Press(KeyCode.Escape);
		// Escape stays held over both frames, yet only one "Quit" is expected: the key counts only
		// in the first frame, while it is in the pressed set.
		Assert.Equal("Quit\n", Output(() => Run(2)));
	}

	[Fact]
	public void EscLvlLoaderLoadsItsLevel() {
		Make<EscLvlLoader>().levelName = "Menu";
		Input.Press(KeyCode.Escape);
		Run(1);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MainLogoTurnsWhiteAtHalfAlpha() {
		Renderer logo = Make<Renderer>();
		logo.material.color = new Color(1, 0, 0, 1);
		logo.gameObject.AddComponent<MainLogo>();
		Run(1);
		Assert.Equal(new Color(1, 1, 1, 0.5f), logo.material.color);
	}

	[Fact]
	public void TextMeshPropagateTextReachesNestedChildren() {
		TextMesh top = Make<TextMesh>("top");
		top.gameObject.AddComponent<TextMeshPropagateText>();
		top.text = "PAUSED";
		top.fontSize = 40;
		TextMesh child = Make<TextMesh>("child"), grandchild = Make<TextMesh>("grandchild");
		child.transform.parent = top.transform;
		grandchild.transform.parent = child.transform;
		Run(1);
		Assert.Equal("PAUSED", grandchild.text);
		Assert.Equal(40, grandchild.fontSize);
	}

	[Fact]
	public void TextureScrollsWithTime() {
		Renderer belt = Make<Renderer>();
		TextureScrolling scrolling = belt.gameObject.AddComponent<TextureScrolling>();
		scrolling.xSpeed = 2;
		scrolling.ySpeed = 3;
		// Two frames of 0.5 s make 1 s, so speeds of 2 and 3 give an offset of (2, 3).
		Run(2, 0.5f);
		Assert.Equal(new Vector2(2, 3), belt.material.mainTextureOffset);
	}

	[Fact]
	public void TimeSpeederRunsTimeFasterWhileHeld() {
		Make<TimeSpeeder>();
		Input.Press(KeyCode.E);
		Run(2);
		// The engine sets deltaTime to the step times Time.timeScale, so these asserts check the
		// scale while E is held and after it is released.
		Assert.Equal(2.5f, Time.deltaTime, 4);
		Input.Release(KeyCode.E);
		Run(2);
		Assert.Equal(0.1f, Time.deltaTime, 4);
	}

	static Timer MakeTimer(GameObject end) {
		Timer timer = Make<Timer>();
		timer.gameObject.AddComponent<TextMesh>();
		timer.activeObj = new GameObject("player");
		timer.timerStopActiveObj = end;
		var child = new GameObject("child");
		child.transform.parent = end.transform;
		// Both the end object and its child start inactive; the countdown test expects all of them
		// active once the timer ends.
		child.SetActive(false);
		end.SetActive(false);
		return timer;
	}

	[Fact]
	public void TimerCountsDownToZeroThenShowsTheStopObject() {
		GameObject end = new GameObject("end");
		Timer timer = MakeTimer(end);
		timer.countdownMode = true;
		timer.timer = 2;
		Run(1, 0.7654f);
		// The text has five characters: 2 - 0.7654 = 1.2346 shows as 1.234, and 11.2345 in the
		// next test shows as 11.23, so further digits are cut, not rounded.
		Assert.Equal("1.234", timer.GetComponent<TextMesh>().text);
		Run(3, 0.7654f);
		// Three more frames of 0.7654 would take the value to -1.0616; the timer is expected to
		// stop at 0.
		Assert.Equal(0, timer.timer);
		Assert.True(end.active);
		foreach(Transform child in end.transform)
			Assert.True(child.gameObject.active);
	}

	[Fact]
	public void TimerCountsUpAndStopsOnceActiveObjIsGone() {
		GameObject end = new GameObject("end");
		Timer timer = MakeTimer(end);
		timer.timer = 10;
		Run(1, 1.2345f);
		Assert.Equal("11.23", timer.GetComponent<TextMesh>().text);
		Assert.False(end.active);
		// The stub's Destroy takes effect only at the end of a frame. 13.70 is 10 plus three steps
		// of 1.2345, so the timer is expected to count during two of the frames run after this
		// call.
		GameObject.Destroy(timer.activeObj);
		Run(3, 1.2345f);
		Assert.Equal("13.70", timer.GetComponent<TextMesh>().text);
		Assert.True(end.active);
	}
}
