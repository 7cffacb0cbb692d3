using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays a new scene through the start, with no saved settings unless it saves them.
/// </summary>
public class GameTests
{
	GameCtrl game;

	public GameTests()
	{
		// Saved top scores, mode and sound would otherwise carry over between tests; the first
		// test expects TOP 0 and Normal.
		PlayerPrefs.DeleteAll();
		NewScene();
	}

	void NewScene()
	{
		game = Example.Scene();
		Example.Command("wait 2");
	}

	static void Click(TileCtrl tile)
	{
		// The index is looked up in the current Tiles() array, so a tile from an earlier board
		// gives -1.
		Example.Command("click " + Array.IndexOf(Example.Tiles(), tile));
		// Waiting lets the turn finish, so the next tap is not made while this tile still turns.
		Example.Command("wait 0.55");
	}

	/// <summary>
	/// The tiles grouped by fruit.
	/// </summary>
	static TileCtrl[][] Sets()
	{
		// GroupBy keeps first-appearance order, so sets[0] is the fruit of the first tile in
		// Tiles().
		return Example.Tiles().GroupBy(tile => tile.ImageID).Select(set => set.ToArray()).ToArray();
	}

	/// <summary>
	/// Taps every tile, fruit by fruit, then waits for the next level.
	/// </summary>
	static void ClearLevel()
	{
		// Sorting by fruit keeps each set together, so every set completes before the next starts
		// and no life is lost.
		foreach (TileCtrl tile in Example.Tiles().OrderBy(tile => tile.ImageID).ToArray())
		{
			Click(tile);
		}
		Example.Command("wait 2");
	}

	/// <summary>
	/// Runs the commands and returns what they wrote to the console.
	/// </summary>
	static string Log(Action commands)
	{
		TextWriter stdout = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			commands();
		}
		finally
		{
			// Restored in finally so that a failing assertion inside commands does not leave later
			// tests writing into this log.
			Console.SetOut(stdout);
		}
		return log.ToString();
	}

	[Fact]
	public void NewGameShowsLevelOneFaceDown()
	{
		Assert.Equal("Level 1", game.txtLevel.text);
		Assert.Equal("0", game.txtScore.text);
		Assert.Equal("TOP 0", game.txtScoreTop.text);
		Assert.Equal(2, game.transformLives.childCount);
		Assert.Equal("Normal", game.txtGameType.text);
		Assert.Equal(4, Example.Tiles().Length);
		Assert.DoesNotContain(Example.Tiles(), Example.IsFaceUp);
	}

	[Fact]
	public void PairsMatchAndMistakesCostALife()
	{
		TileCtrl[][] sets = Sets();
		// The second tap comes while the first tile still turns.
		Example.Command("click " + Array.IndexOf(Example.Tiles(), sets[0][0]));
		Click(sets[1][0]);
		Assert.True(Example.IsFaceUp(sets[0][0]));
		Assert.False(Example.IsFaceUp(sets[1][0]));

		// The earlier tap on this tile was ignored, so this one makes the wrong pair; the extra
		// wait lets both tiles turn back.
		Click(sets[1][0]);
		Example.Command("wait 0.55");
		Assert.DoesNotContain(Example.Tiles(), Example.IsFaceUp);
		Assert.Equal(1, game.transformLives.childCount);

		Click(sets[0][0]);
		Click(sets[0][1]);
		Assert.True(Example.IsFaceUp(sets[0][0]) && Example.IsFaceUp(sets[0][1]));
		Assert.Equal("1", game.txtScore.text);
		Assert.Equal("TOP 1", game.txtScoreTop.text);
		Assert.Equal(1, PlayerPrefs.GetInt("TOP_SCORE", 0));
	}

	[Theory]
	[InlineData("threes", 3)]
	[InlineData("fours", 4)]
	public void LargerSetsWaitForTheLastTile(string mode, int size)
	{
		Example.Command("toggle " + mode + " on");
		Example.Command("press new");
		Example.Command("wait 2");
		TileCtrl[][] sets = Sets();
		int lives = game.transformLives.childCount;

		foreach (TileCtrl tile in sets[1].Take(size - 1))
		{
			Click(tile);
		}
		Assert.All(sets[1].Take(size - 1), tile => Assert.True(Example.IsFaceUp(tile)));
		Click(sets[0][0]);
		Example.Command("wait 0.55");
		Assert.DoesNotContain(Example.Tiles(), Example.IsFaceUp);
		Assert.Equal(lives - 1, game.transformLives.childCount);

		foreach (TileCtrl tile in sets[0])
		{
			Click(tile);
		}
		Assert.Equal("1", game.txtScore.text);
	}

	[Fact]
	public void LevelsGrowAndEveryFourthShowsTheInterstitial()
	{
		ClearLevel();
		Assert.Equal("Level 2", game.txtLevel.text);
		Assert.Equal(6, Example.Tiles().Length);
		Assert.Equal(3, game.transformLives.childCount);

		string log = Log(() =>
		{
			ClearLevel();
			ClearLevel();
			ClearLevel();
		});
		// Levels 2, 3 and 4 are cleared inside the log, and the interstitial opens exactly once
		// among them.
		Assert.Single(log.Split('\n'), line => line.Trim() == "HandleInterstitialOpened event received");
		Assert.Contains("HandleInterstitialClosed event received", log);
		Assert.Equal("Level 5", game.txtLevel.text);
		// The board grows by 2 tiles per level: 4 + 2 × 4 = 12 on level 5.
		Assert.Equal(12, Example.Tiles().Length);
	}

	[Fact]
	public void ReplayKeepsTheBoardAndNewGameStartsOver()
	{
		ClearLevel();
		TileCtrl[][] sets = Sets();
		int[] layout = Example.Tiles().Select(tile => tile.ImageID).ToArray();
		Click(sets[0][0]);
		Click(sets[0][1]);
		for (int life = 0; life < 3; life++)
		{
			// Each round first lets the previous wrong pair turn back; three mismatches use up the
			// three lives of level 2.
			Example.Command("wait 0.55");
			Click(sets[1][0]);
			Click(sets[2][0]);
		}
		Assert.True(game.pnlEndGame.activeSelf);
		Assert.Equal("GAME OVER", game.txtGameOver.text);

		// Pressed while the losing tiles still turn back.
		Example.Command("press replay");
		Assert.False(game.pnlEndGame.activeSelf);
		// Each set scores 1: level 1's two pairs give 2, and the pair matched on this board is
		// dropped by the replay.
		Assert.Equal("2", game.txtScore.text);
		Example.Command("wait 2");
		Assert.Equal(layout, Example.Tiles().Select(tile => tile.ImageID));
		Assert.Equal(3, game.transformLives.childCount);
		Click(Example.Tiles()[0]);
		Assert.True(Example.IsFaceUp(Example.Tiles()[0]));

		// Pressed with a tile face up.
		Example.Command("press new");
		Example.Command("wait 2");
		Assert.Equal("Level 1", game.txtLevel.text);
		Assert.Equal("0", game.txtScore.text);
		foreach (TileCtrl tile in Sets()[0])
		{
			Click(tile);
		}
		Assert.Equal("1", game.txtScore.text);
		Assert.Equal(2, game.transformLives.childCount);
	}

	[Fact]
	public void SettingsChangeModeAndSoundAndQuit()
	{
		int quits = 0;
		Action quit = () => quits++;
		Application.quitting += quit;
		PlayerPrefs.SetInt("TOP_SCORE_THREES", 7);
		try
		{
			Example.Command("key escape");
			Assert.True(game.pnlSettings.activeSelf);
			Example.Command("toggle threes on");
			Assert.Equal("333s", game.txtGameType.text);
			Assert.Equal("New 333s", game.txtNewGame.text);
			Assert.Equal("TOP 7", game.txtScoreTop.text);

			string log = Log(() =>
			{
				Example.Command("toggle sound off");
				Example.Command("key escape");
				Example.Command("press ok");
				Assert.False(game.pnlSettings.activeSelf);
				Example.Command("wait 2");
				// The mode takes a new board with sets of three.
				Assert.Equal(6, Example.Tiles().Length);
				Example.Command("press exit");
				Example.Command("press exitend");
				TileCtrl[][] sets = Sets();
				for (int life = 0; life < 3; life++)
				{
					Click(sets[0][0]);
					Click(sets[1][0]);
					Example.Command("wait 0.55");
				}
				Assert.True(game.pnlEndGame.activeSelf);
				Example.Command("key escape");
			});
			Assert.Equal(0, PlayerPrefs.GetInt("SOUND", 1));
			Assert.DoesNotContain("sound:", log);
			Assert.Equal(4, quits);
		}
		finally
		{
			// The event is static, so the handler is removed even when an assertion fails.
			Application.quitting -= quit;
		}
	}

	[Fact]
	public void DraggingAWideBoardSpringsBack()
	{
		Transform camera = game.dragCtrl.gameCamera.transform;
		Example.Command("drag -500 0");
		Assert.Equal(0f, camera.position.x);

		Example.Command("toggle fours on");
		Example.Command("press new");
		Example.Command("wait 2");
		ClearLevel();
		ClearLevel();
		Assert.True(game.dragCtrl.BoundX > 0f);
		Example.Command("drag -1000 -1000");
		// While dragging, the camera is held at ClampX and never moves vertically; afterwards it
		// eases back to BoundX.
		Assert.Equal(game.dragCtrl.ClampX, camera.position.x);
		Assert.Equal(0f, camera.position.y);
		Example.Command("wait 0.25");
		Assert.Equal(game.dragCtrl.BoundX, camera.position.x, 3);
	}

	[Fact]
	public void SavedSettingsAreKeptAtStart()
	{
		// GAME_TYPE 2 is fours: the first board has 8 tiles, two sets of four.
		PlayerPrefs.SetInt("GAME_TYPE", 2);
		PlayerPrefs.SetInt("TOP_SCORE_FOURS", 5);
		PlayerPrefs.SetInt("SOUND", 0);
		string log = Log(() =>
		{
			NewScene();
			Click(Example.Tiles()[0]);
		});
		Assert.Equal("4444s", game.txtGameType.text);
		Assert.Equal("TOP 5", game.txtScoreTop.text);
		Assert.Equal(8, Example.Tiles().Length);
		Assert.DoesNotContain("sound:", log);
	}
}
