/*
 * Plays the nine-light puzzle from its starting pattern to the win and back through its reset,
 * checking the lit set, the dot and face objects, the sounds and the delayed win call.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class LightPuzzleTest
{
	[Fact]
	public void PlaysFromTheStartToTheWinAndBack()
	{
		Scene scene = new Scene();
		lightPuzzle puzzle = scene.Make<lightPuzzle>();
		// On a win the puzzle calls each methodName on the component at the same index, here
		// Enable on an EnableObj that shows winBox.
		EnableObj winner = scene.Make<EnableObj>(e => e.obj = new[] { scene.Obj("winBox", null, false) });
		puzzle.lightOn = new bool[9];
		puzzle.dot = Enumerable.Range(0, 9).Select(i => scene.Obj("dot" + i, puzzle.transform)).ToArray();
		puzzle.face = Enumerable.Range(0, 9).Select(i => scene.Obj("face" + i, puzzle.transform)).ToArray();
		puzzle.delay = 1f;
		puzzle.componentName = new Component[] { winner };
		puzzle.methodName = new[] { "Enable" };
		scene.Load();
		Host.Frame();

		Assert.Equal(new[] { 0, 4, 5 }, Enumerable.Range(0, 9).Where(i => puzzle.lightOn[i]).ToArray());
		// A lit light shows its face and hides its dot, and an unlit one shows its dot.
		Assert.True(puzzle.face[4].activeSelf && !puzzle.dot[4].activeSelf && puzzle.dot[1].activeSelf);

		int sounds = MasterAudio.SoundsPlayed.Count;
		puzzle.light02();	// toggles 2, 1 and 5
		Assert.Equal(new[] { 0, 1, 2, 4 }, Enumerable.Range(0, 9).Where(i => puzzle.lightOn[i]).ToArray());
		// One sound per toggled light, three here, the last being the dot touch.
		Assert.Equal(sounds + 3, MasterAudio.SoundsPlayed.Count);
		Assert.Equal("sfx_dot_touch", MasterAudio.SoundsPlayed.Last());

		puzzle.light02();	// back to the start; from there 0, 1, 4, 6 and 8 light all nine
		puzzle.light00();
		puzzle.light01();
		puzzle.light04();
		puzzle.light06();
		puzzle.light08();
		Assert.All(puzzle.lightOn, Assert.True);
		GameObject winBox = winner.obj[0];
		// The win call waits the 1 s delay: not yet made at 0.9 s, made by 1.1 s.
		Host.Run(0.9f);
		Assert.False(winBox.activeSelf);
		Host.Run(0.2f);
		Assert.True(winBox.activeSelf);

		// Once the puzzle is won, touches change nothing.
		puzzle.light04();
		Assert.All(puzzle.lightOn, Assert.True);

		// Reset restores the start pattern within 0.05 s, and touches work again.
		puzzle.resetCall();
		Host.Run(0.05f);
		Assert.Equal(new[] { 0, 4, 5 }, Enumerable.Range(0, 9).Where(i => puzzle.lightOn[i]).ToArray());
		puzzle.light04();
		Assert.False(puzzle.lightOn[4]);
	}
}
