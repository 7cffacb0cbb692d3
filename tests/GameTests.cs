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
		PlayerPrefs.DeleteAll();
		Start();
	}

	void Start()
	{
		game = Example.Scene();
		Example.Command("wait 2");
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
}
