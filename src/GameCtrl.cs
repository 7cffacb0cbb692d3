/*
 * Runs a tile-matching memory game in Unity. It builds a grid of face-down tiles where each image
 * appears in sets of two, three or four, and it tracks lives and score. Tile clicks arrive through
 * Flip, which fills four selection slots in order, and EndFlip, which compares each new tile with
 * the first and then waits for more, scores a set, or spends a life. LevelSetup picks colors and
 * starts an overlay fade; once the overlay is opaque, Update calls NewLevel to rebuild lives,
 * tiles, board bounds and background. Interstitial ads appear every few finished levels, and a
 * rewarded video lets a lost game resume at its level; both ad callbacks rerun LevelSetup.
 */
using GoogleMobileAds.Api;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameCtrl : MonoBehaviour
{
	public Button butExit;
	public Button butExitEndGame;
	public Button butNewGame;
	public Button butOkay;
	public Button butReplay;
	public DragCtrl dragCtrl;
	public GameObject pnlEndGame;
	public GameObject pnlSettings;
	public GameObject prefabTile;
	public Image imgLevel;
	public Sprite spriteFlower;
	public Sprite spriteForest;
	public Sprite spriteMountain;
	public Sprite spriteNight;
	public Sprite spriteOcean;
	public Sprite spritePlain;
	public Sprite spriteSnow;
	public Sprite[] spritesFruit;
	public SpriteRenderer spriteRendBG;
	public Text prefabLife;
	public Text txtAd;
	public Text txtCredits;
	public Text txtExit;
	public Text txtExitEndGame;
	public Text txtGameOver;
	public Text txtGameType;
	public Text txtLevel;
	public Text txtNewGame;
	public Text txtOkay;
	public Text txtReplay;
	public Text txtScore;
	public Text txtScoreTop;
	public Text txtSettings;
	public Text txtSound;
	public Text txtTwos;
	public Text txtThrees;
	public Text txtFours;
	public Text txtVersion;
	public Texture[] texsWood;
	public Toggle togSound;
	public Toggle togTwos;
	public Toggle togThrees;
	public Toggle togFours;
	public Transform transformLives;

	public AudioClip clipClick;
	public AudioClip clipFail;
	public AudioClip clipMatch;
	public AudioClip clipMistake;
	public AudioClip clipSuccess;
	public AudioClip clipTile;

	/// <summary>
	/// Set by LevelSetup and read later by NewLevel: true means a new theme and new tile images,
	/// false means the board is rebuilt from the stored theme and tileImageIDs.
	/// </summary>
	bool newTiles;
	private bool soundOn;
	/// <summary>
	/// True from a Flip until EndFlip settles that tile, and exposed through IsWaitingForFlip.
	/// </summary>
	private bool waitingForFlip;

	/// <summary>
	/// Seconds into the level overlay; the IN, HOLD and OUT phases compare it against cumulative
	/// end times in Globals.LevelTransitionTimes.
	/// </summary>
	private float levelTransitionTime;

	/// <summary>
	/// Finished levels and lost games left before an interstitial is due; reset to AD_FREQUENCY
	/// when an ad is requested or a rewarded replay is granted.
	/// </summary>
	int adCount;
	int level;
	int numSets;
	int numSetsCorrect;
	int score;
	int scoreTop;
	/// <summary>
	/// Image index for each tile slot, kept between levels so a rewarded replay can rebuild the
	/// same layout.
	/// </summary>
	int[] tileImageIDs;

	AudioSource srcClick;
	AudioSource srcFail;
	AudioSource srcMatch;
	AudioSource srcMistake;
	AudioSource srcSuccess;
	AudioSource srcTile;

	Color32 colorBackground;
	Color32 colorDark;
	Color32 colorLight;
	GameType gameType;
	private Globals.SCREEN screen;

	InterstitialAd interstitial;

	LevelTransition levelTransition;
	List<Text> lives;
	RewardBasedVideoAd rewardBasedVideo;
	Theme theme;

	/// <summary>
	/// Selection slots filled in order by Flip; tile1 is the reference that every later tile is
	/// compared with.
	/// </summary>
	TileCtrl tile1;
	TileCtrl tile2;
	TileCtrl tile3;
	TileCtrl tile4;
	TileCtrl[] tiles;

	/// <summary>
	/// Phases of the level overlay; the numeric values index Globals.LevelTransitionTimes, and NONE
	/// means no overlay is animating.
	/// </summary>
	private enum LevelTransition
	{
		NONE,
		IN,
		HOLD,
		OUT
	}

	/// <summary>
	/// This count includes NONE, so Random.Range(1, NUM_THEMES) yields only the seven real themes.
	/// </summary>
	static readonly int NUM_THEMES = System.Enum.GetValues(typeof(Theme)).Length;

	private enum Theme
	{
		NONE,
		FLOWER,
		FOREST,
		MOUNTAIN,
		NIGHT,
		OCEAN,
		PLAIN,
		SNOW
	}

	private enum GameType
	{
		TWOS,
		THREES,
		FOURS
	}



	/// <summary>
	/// Saved mode, sound and top score load before the toggles and texts use them. The
	/// rewarded-video handlers are subscribed before NewGame requests the first video, and the
	/// interstitial request also sets adCount.
	/// </summary>
	void Start()
	{
		gameType = (GameType)PlayerPrefs.GetInt(Globals.PREF_GAME_TYPE, (int)GameType.TWOS);
		levelTransition = LevelTransition.NONE;
		levelTransitionTime = 0f;
		score = 0;
		scoreTop = PlayerPrefs.GetInt(GetHighScorePref(), 0);
		screen = Globals.SCREEN.GAME;
		soundOn = PlayerPrefs.GetInt(Globals.PREF_SOUND, 1) > 0;
		theme = Theme.NONE;

		togSound.isOn = soundOn;
		switch (gameType)
		{
			case GameType.TWOS:
				togTwos.isOn = true;
				break;
			case GameType.THREES:
				togThrees.isOn = true;
				break;
			case GameType.FOURS:
				togFours.isOn = true;
				break;
		}

		srcClick = Globals.CreateAudioSource(this.gameObject, clipClick);
		srcFail = Globals.CreateAudioSource(this.gameObject, clipFail);
		srcMatch = Globals.CreateAudioSource(this.gameObject, clipMatch);
		srcMistake = Globals.CreateAudioSource(this.gameObject, clipMistake);
		srcSuccess = Globals.CreateAudioSource(this.gameObject, clipSuccess);
		srcTile = Globals.CreateAudioSource(this.gameObject, clipTile);

		txtAd.text = GameText.WATCH_AD;
		txtCredits.text = GameText.CREDITS;
		txtExit.text = GameText.EXIT;
		txtExitEndGame.text = GameText.EXIT;
		txtGameOver.text = GameText.GAME_OVER;
		txtOkay.text = GameText.OKAY;
		txtReplay.text = GameText.REPLAY;
		txtScore.text = score.ToString();
		txtScoreTop.text = GameText.TOP_SCORE + " " + scoreTop;
		txtSettings.text = GameText.SETTINGS;
		txtSound.text = GameText.SOUND;
		txtTwos.text = GameText.TWOS;
		txtThrees.text = GameText.THREES;
		txtFours.text = GameText.FOURS;
		txtVersion.text = GameText.VERSION + Application.version;
		SetGameTypeText();

		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		RequestInterstitialAd();
		NewGame();
	}

	void Update()
	{
		// Escape opens settings during play and quits from the settings or end-game screen.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (screen == Globals.SCREEN.GAME)
			{
				ShowSettings(true);
			}
			else if (screen == Globals.SCREEN.END_GAME || screen == Globals.SCREEN.SETTINGS)
			{
				Quit();
			}
		}

		// The overlay fades in, calls NewLevel once fully opaque so the board is swapped out of
		// sight, holds, then fades out. The times are cumulative: HOLD ends at
		// LevelTransitionTimes[HOLD], and OUT spans from there to LevelTransitionTimes[OUT].
		if (levelTransition != LevelTransition.NONE)
		{
			float lerpVal;
			Color c1 = imgLevel.color;
			Color c2 = txtLevel.color;
			levelTransitionTime += Time.deltaTime;
			if (levelTransition == LevelTransition.IN)
			{
				lerpVal = levelTransitionTime / Globals.LevelTransitionTimes[(int)LevelTransition.IN];
				c1.a = Mathf.Lerp(0f, 1f, lerpVal);
				c2.a = Mathf.Lerp(0f, 1f, lerpVal);
				imgLevel.color = c1;
				txtLevel.color = c2;
				if (lerpVal >= 1f)
				{
					levelTransition = LevelTransition.HOLD;
					// Snapping to the IN end time keeps this frame's overshoot out of the HOLD and
					// OUT timing.
					levelTransitionTime = Globals.LevelTransitionTimes[(int)LevelTransition.IN];
					// The board is rebuilt only here, while the overlay covers the screen.
					NewLevel();
				}
			}
			else if (levelTransition == LevelTransition.HOLD)
			{
				if (levelTransitionTime >= Globals.LevelTransitionTimes[(int)LevelTransition.HOLD])
				{
					levelTransition = LevelTransition.OUT;
					levelTransitionTime = Globals.LevelTransitionTimes[(int)LevelTransition.HOLD];
					// The overlay stops catching clicks as soon as it starts fading, so the tiles
					// are usable during the fade-out.
					imgLevel.raycastTarget = false;
				}
			}
			else if (levelTransition == LevelTransition.OUT)
			{
				// For example, with HOLD ending at 2 s and OUT at 3 s, a time of 2.5 s gives
				// lerpVal 0.5 and half alpha.
				lerpVal = (levelTransitionTime - Globals.LevelTransitionTimes[(int)LevelTransition.HOLD]) / (Globals.LevelTransitionTimes[(int)LevelTransition.OUT] - Globals.LevelTransitionTimes[(int)LevelTransition.HOLD]);
				c1.a = Mathf.Lerp(1f, 0f, lerpVal);
				c2.a = Mathf.Lerp(1f, 0f, lerpVal);
				imgLevel.color = c1;
				txtLevel.color = c2;
				if (lerpVal >= 1f)
				{
					levelTransition = LevelTransition.NONE;
					levelTransitionTime = 0f;
				}
			}
		}
	}

	public void AcceptSettings()
	{
		ShowSettings(false);
		// A new mode starts a new game, as the board holds sets of the old size.
		if (tiles.Length != numSets * GetTileSetNum())
		{
			NewGame();
		}
	}

	public void Click()
	{
		PlaySound(srcClick);
	}

	/// <summary>
	/// Each newly revealed tile is compared with tile1. A match before the set is full only clears
	/// waitingForFlip so another tile may be turned, a match on the set's last tile scores it, and
	/// any mismatch costs a life. In THREES the third tile is checked against tile1, which has
	/// already matched tile2. Without two selected tiles, only the wait is cleared.
	/// </summary>
	public void EndFlip()
	{
		if (gameType == GameType.TWOS && tile1 != null && tile2 != null)
		{
			if (tile1.ImageID == tile2.ImageID)
			{
				HandleCorrect();
			}
			else
			{
				HandleMistake();
			}
		}
		else if (gameType == GameType.THREES && tile1 != null && tile2 != null)
		{
			if (tile3 == null)
			{
				if (tile1.ImageID == tile2.ImageID)
				{
					waitingForFlip = false;
				}
				else
				{
					HandleMistake();
				}
			}
			else
			{
				if (tile1.ImageID == tile3.ImageID)
				{
					HandleCorrect();
				}
				else
				{
					HandleMistake();
				}
			}
		}
		else if (gameType == GameType.FOURS && tile1 != null && tile2 != null)
		{
			if (tile3 == null)
			{
				if (tile1.ImageID == tile2.ImageID)
				{
					waitingForFlip = false;
				}
				else
				{
					HandleMistake();
				}
			}
			else if (tile4 == null)
			{
				if (tile1.ImageID == tile3.ImageID)
				{
					waitingForFlip = false;
				}
				else
				{
					HandleMistake();
				}
			}
			else
			{
				if (tile1.ImageID == tile4.ImageID)
				{
					HandleCorrect();
				}
				else
				{
					HandleMistake();
				}
			}
		}
		else
		{
			waitingForFlip = false;
		}
	}

	/// <summary>
	/// Stores the tile in the first empty slot and marks a flip as pending until EndFlip decides.
	/// </summary>
	public void Flip(TileCtrl tile)
	{
		waitingForFlip = true;
		PlaySound(srcTile);
		if (tile1 == null)
		{
			tile1 = tile;
		}
		else if (tile2 == null)
		{
			tile2 = tile;
		}
		else if (tile3 == null)
		{
			tile3 = tile;
		}
		else if (tile4 == null)
		{
			tile4 = tile;
		}
	}

	public bool IsWaitingForFlip()
	{
		return waitingForFlip;
	}

	/// <summary>
	/// Starts loading a rewarded video for a later replay, hides the end panel and restarts from
	/// START_LEVEL. Because this is the start level, LevelSetup shows the overlay already opaque,
	/// so the board is built on the next frame.
	/// </summary>
	public void NewGame()
	{
		RequestRewardBasedVideo();
		ShowEndGame(false);
		level = Globals.START_LEVEL;
		score = 0;
		txtScore.text = score.ToString();
		LevelSetup(true);
	}

	public void Quit()
	{
		Application.Quit();
	}

	public void Replay()
	{
		ShowRewardedAd();
	}

	/// <summary>
	/// Click plays after soundOn is updated, so switching sound on is audible and switching it off
	/// is silent.
	/// </summary>
	public void ToggleSound(bool toggleOn)
	{
		PlayerPrefs.SetInt(Globals.PREF_SOUND, toggleOn ? 1 : 0);
		soundOn = toggleOn;
		Click();
	}

	/// <summary>
	/// Called with false when the toggle turns off; only turning it on changes the mode.
	/// </summary>
	public void ToggleTwos(bool toggleOn)
	{
		if (toggleOn)
		{
			SetGameType(GameType.TWOS);
		}
	}

	public void ToggleThrees(bool toggleOn)
	{
		if (toggleOn)
		{
			SetGameType(GameType.THREES);
		}
	}

	public void ToggleFours(bool toggleOn)
	{
		if (toggleOn)
		{
			SetGameType(GameType.FOURS);
		}
	}
	
	/// <summary>
	/// A lost game also counts toward the next interstitial, though only EndLevel checks adCount.
	/// </summary>
	private void EndGame()
	{
		adCount--;
		PlaySound(srcFail);
		ShowEndGame(true);
	}

	/// <summary>
	/// Either an interstitial is shown, and its close handler sets up the next level, or the next
	/// level is set up at once.
	/// </summary>
	private void EndLevel()
	{
		adCount--;
		level++;
		PlaySound(srcSuccess);
		if (adCount <= 0)
		{
			ShowInterstitialAd();
		}
		else
		{
			LevelSetup(true);
		}
	}

	private string GetHighScorePref()
	{
		switch (gameType)
		{
			case GameType.THREES:
				return Globals.PREF_TOP_SCORE_THREES;
			case GameType.FOURS:
				return Globals.PREF_TOP_SCORE_FOURS;
			default:
				return Globals.PREF_TOP_SCORE;
		}
	}

	/// <summary>
	/// Shuffles the sprite indices, gives each consecutive group of GetTileSetNum slots one of
	/// them, then shuffles the slots. For example, in TWOS with 3 sprites and 4 sets, i/2 gives
	/// 0,0,1,1,2,2,3,3, which modulo 3 picks shuffled entries 0,0,1,1,2,2,0,0, so one image fills
	/// two sets and any two equal tiles still match.
	/// </summary>
	private int[] GetTileImageIDs()
	{
		int[] imageSetIDs = new int[spritesFruit.Length];
		for (int s = 0; s < imageSetIDs.Length; s++)
		{
			imageSetIDs[s] = s;
		}
		Globals.ShuffleIntArray(imageSetIDs);
		int[] imageIDs = new int[numSets * GetTileSetNum()];
		for (int i = 0; i < imageIDs.Length; i++)
		{
			imageIDs[i] = imageSetIDs[(i / GetTileSetNum()) % imageSetIDs.Length];
		}
		Globals.ShuffleIntArray(imageIDs);
		return imageIDs;
	}

	private int GetTileSetNum()
	{
		switch (gameType)
		{
			case GameType.THREES:
				return 3;
			case GameType.FOURS:
				return 4;
			default:
				return 2;
		}
	}

	/// <summary>
	/// Scores one point per set and saves a new top score under the current mode's key. ResetTiles
	/// runs last, after EndLevel, so the selection is cleared on either branch.
	/// </summary>
	private void HandleCorrect()
	{
		waitingForFlip = false;

		if (tile1 != null) tile1.PlayAnimationCorrect();
		if (tile2 != null) tile2.PlayAnimationCorrect();
		if (tile3 != null) tile3.PlayAnimationCorrect();
		if (tile4 != null) tile4.PlayAnimationCorrect();

		numSetsCorrect++;
		score++;
		txtScore.text = score.ToString();
		if (score > scoreTop)
		{
			scoreTop = score;
			txtScoreTop.text = GameText.TOP_SCORE + " " + scoreTop;
			PlayerPrefs.SetInt(GetHighScorePref(), scoreTop);
		}

		if (numSetsCorrect == numSets)
		{
			EndLevel();
		}
		else
		{
			PlaySound(srcMatch);
		}

		ResetTiles();
	}

	private void HandleMistake()
	{
		if (tile1 != null) tile1.FlipBack();
		if (tile2 != null) tile2.FlipBack();
		if (tile3 != null) tile3.FlipBack();
		if (tile4 != null) tile4.FlipBack();

		// Lives are removed from the end of the list, which is the rightmost icon; losing the last
		// one ends the game.
		Destroy(lives[lives.Count - 1].gameObject);
		lives.RemoveAt(lives.Count - 1);
		if (lives.Count == 0)
		{
			EndGame();
		}
		else
		{
			PlaySound(srcMistake);
		}

		ResetTiles();
	}

	/// <summary>
	/// Chooses theme and colors only when createNewTiles is true, then arms the overlay; the board
	/// itself is built later by NewLevel, called from Update.
	/// </summary>
	private void LevelSetup(bool createNewTiles)
	{
		newTiles = createNewTiles;
		if (newTiles)
		{
			Theme t;
			// Rerolls until the theme differs from the previous one, so consecutive new levels
			// never share a theme.
			do
			{
				t = (Theme)Random.Range(1, NUM_THEMES);
			} while (t == theme);
			theme = t;

			switch (theme)
			{
				case Theme.FLOWER:
					colorBackground = Globals.COLOR_FLOWER;
					break;
				case Theme.FOREST:
					colorBackground = Globals.COLOR_FOREST;
					break;
				case Theme.MOUNTAIN:
					colorBackground = Globals.COLOR_MOUNTAIN;
					break;
				case Theme.NIGHT:
					colorBackground = Globals.COLOR_NIGHT;
					break;
				case Theme.OCEAN:
					colorBackground = Globals.COLOR_OCEAN;
					break;
				case Theme.PLAIN:
					colorBackground = Globals.COLOR_PLAIN;
					break;
				case Theme.SNOW:
					colorBackground = Globals.COLOR_SNOW;
					break;
				default:
					colorBackground = Globals.COLOR_NONE;
					break;
			}

			// Convert.ToByte throws if a channel leaves 0..255, so every theme color must keep
			// each channel at least TILE_RGB_INCREASE away from both ends.
			colorDark = new Color32(System.Convert.ToByte(colorBackground.r - Globals.TILE_RGB_INCREASE), System.Convert.ToByte(colorBackground.g - Globals.TILE_RGB_INCREASE), System.Convert.ToByte(colorBackground.b - Globals.TILE_RGB_INCREASE), 255);
			colorLight = new Color32(System.Convert.ToByte(colorBackground.r + Globals.TILE_RGB_INCREASE), System.Convert.ToByte(colorBackground.g + Globals.TILE_RGB_INCREASE), System.Convert.ToByte(colorBackground.b + Globals.TILE_RGB_INCREASE), 255);
		}

		imgLevel.raycastTarget = true;
		levelTransition = LevelTransition.IN;
		txtLevel.text = GameText.LEVEL + " " + level;
		// The first level and a replay start fully opaque at the IN end time, so the next Update
		// moves straight to HOLD and builds the board without a fade-in.
		if (level == Globals.START_LEVEL || !newTiles)
		{
			levelTransitionTime = Globals.LevelTransitionTimes[(int)LevelTransition.IN];
			imgLevel.color = colorDark;
			txtLevel.color = colorLight;
		}
		else
		{
			levelTransitionTime = 0f;
			imgLevel.color = new Color32(colorDark.r, colorDark.g, colorDark.b, 0);
			txtLevel.color = new Color32(colorLight.r, colorLight.g, colorLight.b, 0);
		}
	}

	/// <summary>
	/// Clears the old lives and tiles, then rebuilds everything for the current level: background,
	/// lives row, tile images, grid, drag bounds and UI colors.
	/// </summary>
	private void NewLevel()
	{
		// The old board's pending selection goes with it.
		ResetTiles();
		waitingForFlip = false;
		if (lives != null)
		{
			foreach (Text life in lives)
			{
				Destroy(life.gameObject);
			}
			lives.Clear();
		}

		if (tiles != null)
		{
			foreach (TileCtrl tile in tiles)
			{
				Destroy(tile.gameObject);
			}
		}

		if (newTiles)
		{
			dragCtrl.gameCamera.backgroundColor = colorBackground;
		}

		// Resetting the scale to 1 means bounds.size below reflects the unscaled sprite, so the
		// rescale is absolute rather than compounding across levels.
		spriteRendBG.transform.localScale = new Vector3(1f, 1f, 1f);
		switch (theme)
		{
			case Theme.FLOWER:
				spriteRendBG.sprite = spriteFlower;
				break;
			case Theme.FOREST:
				spriteRendBG.sprite = spriteForest;
				break;
			case Theme.MOUNTAIN:
				spriteRendBG.sprite = spriteMountain;
				break;
			case Theme.NIGHT:
				spriteRendBG.sprite = spriteNight;
				break;
			case Theme.OCEAN:
				spriteRendBG.sprite = spriteOcean;
				break;
			case Theme.PLAIN:
				spriteRendBG.sprite = spritePlain;
				break;
			case Theme.SNOW:
				spriteRendBG.sprite = spriteSnow;
				break;
			default:
				spriteRendBG.sprite = null;
				break;
		}
		
		// Lives grow with level and set size; level 4, for example, gives 5 in TWOS, 6 in THREES
		// and 4 + 3 + 2 = 9 in FOURS.
		int numLives;
		switch (gameType)
		{
			case GameType.THREES:
				numLives = level + 2;
				break;
			case GameType.FOURS:
				numLives = level + 3 + level / 2;
				break;
			default:
				numLives = level + 1;
				break;
		}
		// If the row of icons would run past the margin, each step shrinks by offset so the row
		// ends at the margin, and the icons then overlap.
		float rightX = prefabLife.rectTransform.position.x + prefabLife.rectTransform.sizeDelta.x * numLives;
		float offset = 0f;
		float margin = Screen.width - prefabLife.rectTransform.position.x;
		if (rightX > margin)
		{
			offset = (rightX - margin) / (numLives - 1);
		}
		lives = new List<Text>();
		for (int l = 0; l < numLives; l++)
		{
			float x = prefabLife.rectTransform.position.x + (prefabLife.rectTransform.sizeDelta.x - offset) * l;
			float y = prefabLife.rectTransform.position.y;
			float z = prefabLife.rectTransform.position.z;
			Text life = Object.Instantiate(prefabLife, new Vector3(x, y, z), prefabLife.transform.rotation) as Text;
			life.rectTransform.SetParent(transformLives, false);
			life.color = colorLight;
			life.GetComponent<Outline>().effectColor = colorDark;
			lives.Add(life);
		}

		// Each level holds level + 1 sets, so numSets equals level + 1; level 2 in THREES, for
		// example, gives 9 tiles in 3 sets.
		int numTiles = (level + 1) * GetTileSetNum();
		tiles = new TileCtrl[numTiles];
		numSetsCorrect = 0;
		numSets = numTiles / GetTileSetNum();
		if (newTiles)
		{
			tileImageIDs = GetTileImageIDs();
		}

		// The rows and columns are chosen so the grid roughly matches the camera aspect. For
		// example, 4 tiles at aspect 0.5 gives round(sqrt(8)) = 3 rows and ceil(4 / 3) = 2 columns.
		int numRows = Mathf.RoundToInt(Mathf.Sqrt(numTiles / dragCtrl.gameCamera.aspect));
		int numCols = Mathf.CeilToInt((float)numTiles / numRows);
		// Pixels per world unit on the plane at CAMERA_DISTANCE, from the vertical field of view;
		// tilesDim is the board size in pixels, including a TILE_SPACE border on each side.
		float scale = Screen.height / (2f * Globals.CAMERA_DISTANCE * Mathf.Tan(0.5f * dragCtrl.gameCamera.fieldOfView * Mathf.Deg2Rad));
		Vector3 tilesDim = new Vector3((numCols * Globals.TILE_SIZE + (numCols + 1) * Globals.TILE_SPACE) * scale, (numRows * Globals.TILE_SIZE + (numRows + 1) * Globals.TILE_SPACE) * scale, 0f);
		// When the board is larger than the screen, the bound is half the overflow in world units,
		// which is how far the board may be dragged each way; otherwise it is zero. The clamp
		// allows DRAG_CLAMP_MARGIN beyond the bound.
		dragCtrl.BoundX = tilesDim.x > Screen.width ? (tilesDim.x - Screen.width) / (2f * scale) : 0f;
		dragCtrl.BoundY = tilesDim.y > Screen.height ? (tilesDim.y - Screen.height) / (2f * scale) : 0f;
		dragCtrl.ClampX = dragCtrl.BoundX + Globals.DRAG_CLAMP_MARGIN;
		dragCtrl.ClampY = dragCtrl.BoundY + Globals.DRAG_CLAMP_MARGIN;

		float z1 = dragCtrl.gameCamera.transform.position.z + Globals.CAMERA_DISTANCE;
		// The drag surface is scaled to the board's world size and placed at the tiles' depth.
		dragCtrl.transform.localScale = new Vector3(tilesDim.x / scale, tilesDim.y / scale, dragCtrl.transform.localScale.z);
		dragCtrl.transform.position = new Vector3(dragCtrl.transform.position.x, dragCtrl.transform.position.y, z1);

		if (spriteRendBG.sprite != null)
		{
			// The background is sized to the visible area at its own depth and widened by the full
			// clamp range on each draggable axis. It is then scaled by the larger ratio so it
			// covers both axes.
			float bgy = 2f * (spriteRendBG.transform.position.z - dragCtrl.gameCamera.transform.position.z) * Mathf.Tan(0.5f * dragCtrl.gameCamera.fieldOfView * Mathf.Deg2Rad);
			float bgx = bgy * dragCtrl.gameCamera.aspect;
			if (dragCtrl.BoundX > 0)
			{
				bgx += 2f * dragCtrl.ClampX;
			}
			if (dragCtrl.BoundY > 0)
			{
				bgy += 2f * dragCtrl.ClampY;
			}
			float scaleY = bgy / spriteRendBG.bounds.size.y;
			float scaleX = bgx / spriteRendBG.bounds.size.x;
			float rescale = Mathf.Max(scaleX, scaleY);
			spriteRendBG.transform.localScale = spriteRendBG.transform.localScale * rescale;
		}

		for (int i = 0; i < numTiles; i++)
		{
			// Tiles fill rows left to right, centered on the origin, with y negated so row 0 is at
			// the top. The last row is partly empty when numTiles is not a multiple of numCols.
			int x = i % numCols;
			int y = i / numCols;
			float x1 = (x - (numCols - 1) / 2f) * (Globals.TILE_SIZE + Globals.TILE_SPACE);
			float y1 = (y - (numRows - 1) / 2f) * -(Globals.TILE_SIZE + Globals.TILE_SPACE);
			GameObject tileObj = Object.Instantiate(prefabTile, new Vector3(x1, y1, z1), prefabTile.transform.rotation) as GameObject;
			tiles[i] = tileObj.AddComponent<TileCtrl>();
			tiles[i].DragCtrl = dragCtrl;
			tiles[i].GameCtrl = this;
			tiles[i].ImageID = tileImageIDs[i];
			tiles[i].gameObject.GetComponentInChildren<SpriteRenderer>().sprite = spritesFruit[tileImageIDs[i]];
			// Each tile gets a random wood texture, independent of its image.
			tiles[i].GetComponent<Renderer>().material.SetTexture(Globals.TEXTURE_MAIN, texsWood[Random.Range(0, texsWood.Length)]);
		}

		// One color block, taken from butExit, is shared by every button and toggle so all
		// controls follow the theme.
		ColorBlock colors = butExit.colors;
		colors.highlightedColor = colorLight;
		colors.normalColor = colorLight;
		colors.pressedColor = colorBackground;
		butExit.colors = colors;
		butExitEndGame.colors = colors;
		butNewGame.colors = colors;
		butOkay.colors = colors;
		butReplay.colors = colors;
		togSound.colors = colors;
		togTwos.colors = colors;
		togThrees.colors = colors;
		togFours.colors = colors;

		txtAd.color = colorLight;
		txtCredits.color = colorLight;
		txtExit.color = colorDark;
		txtExitEndGame.color = colorDark;
		txtGameType.color = colorLight;
		txtGameType.GetComponent<Outline>().effectColor = colorDark;
		txtGameOver.color = colorLight;
		txtNewGame.color = colorDark;
		txtOkay.color = colorDark;
		txtReplay.color = colorDark;
		txtScore.color = colorLight;
		txtScore.GetComponent<Outline>().effectColor = colorDark;
		txtScoreTop.color = colorLight;
		txtScoreTop.GetComponent<Outline>().effectColor = colorDark;
		txtSettings.color = colorLight;
		txtSound.color = colorLight;
		txtTwos.color = colorLight;
		txtThrees.color = colorLight;
		txtFours.color = colorLight;
		txtVersion.color = colorLight;
	}

	private void PlaySound(AudioSource src)
	{
		if (soundOn)
		{
			src.Play();
		}
	}

	/// <summary>
	/// Destroys the previous interstitial before creating and loading a new one, then restarts the
	/// level countdown.
	/// </summary>
	private void RequestInterstitialAd()
	{
		string adID = "ca-app-pub-0000000000000000/0000000000";
		if (interstitial != null)
		{
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(adID);
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
		adCount = Globals.AD_FREQUENCY;
	}

	private void RequestRewardBasedVideo()
	{
		string adID = "ca-app-pub-0000000000000000/1111111111";
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, adID);
	}

	private void ResetTiles()
	{
		tile1 = null;
		tile2 = null;
		tile3 = null;
		tile4 = null;
	}

	/// <summary>
	/// Stores the mode and shows its top score; the board is rebuilt only when AcceptSettings finds
	/// that the set size changed.
	/// </summary>
	private void SetGameType(GameType toggledGameType)
	{
		PlayerPrefs.SetInt(Globals.PREF_GAME_TYPE, (int)toggledGameType);
		gameType = toggledGameType;
		scoreTop = PlayerPrefs.GetInt(GetHighScorePref(), 0);
		txtScoreTop.text = GameText.TOP_SCORE + " " + scoreTop;
		SetGameTypeText();
	}

	/// <summary>
	/// TWOS shows the generic game label on the new-game button, while the other modes show their
	/// own names.
	/// </summary>
	private void SetGameTypeText()
	{
		string typeNew;
		string typeCur;

		switch (gameType)
		{
			case GameType.THREES:
				typeNew = GameText.THREES;
				typeCur = GameText.THREES;
				break;
			case GameType.FOURS:
				typeNew = GameText.FOURS;
				typeCur = GameText.FOURS;
				break;
			case GameType.TWOS:
			default:
				typeNew = GameText.GAME;
				typeCur = GameText.TWOS;
				break;
		}

		txtNewGame.text = GameText.NEW + " " + typeNew;
		txtGameType.text = typeCur;
	}
	
	/// <summary>
	/// Also sets screen, which decides what Escape does.
	/// </summary>
	private void ShowEndGame(bool show)
	{
		screen = show ? Globals.SCREEN.END_GAME : Globals.SCREEN.GAME;
		pnlEndGame.SetActive(show);
		if (show)
		{
			butReplay.Select();
			Click();
		}
	}

	/// <summary>
	/// If no ad is loaded, the game moves on to the next level at once and asks for another ad.
	/// </summary>
	private void ShowInterstitialAd()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			Debug.LogError("Interstitial ad is not ready yet");
			RequestInterstitialAd();
			LevelSetup(true);
		}
	}

	/// <summary>
	/// Without a loaded video, nothing happens beyond the log, and the end panel stays open.
	/// </summary>
	private void ShowRewardedAd()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
		else
		{
			Debug.LogError("Reward based video ad is not ready yet");
		}
	}

	private void ShowSettings(bool show)
	{
		screen = show ? Globals.SCREEN.SETTINGS : Globals.SCREEN.GAME;
		pnlSettings.SetActive(show);
		if (show)
		{
			butOkay.Select();
			Click();
		}
	}

	public void HandleInterstitialLoaded(object sender, System.EventArgs args)
	{
		print("HandleInterstitialLoaded event received");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, System.EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}

	/// <summary>
	/// Closing the interstitial continues the game after EndLevel: a new ad is requested and the
	/// next level is set up.
	/// </summary>
	public void HandleInterstitialClosed(object sender, System.EventArgs args)
	{
		print("HandleInterstitialClosed event received");
		RequestInterstitialAd();
		LevelSetup(true);
	}

	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
	{
		Debug.Log("HandleInterstitialLeftApplication event received");
	}

	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoLoaded event received");
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		Debug.LogError("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoOpened event received");
	}

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoStarted event received");
	}

	/// <summary>
	/// Requests the next video so a later replay has one ready.
	/// </summary>
	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoClosed event received");
		RequestRewardBasedVideo();
	}

	/// <summary>
	/// Resumes a lost game at its level. The score becomes (level² + level) / 2 - 1, the total of
	/// level + 1 sets over levels 1 to level - 1; level 3, for example, gives (9 + 3) / 2 - 1 = 5.
	/// LevelSetup(false) keeps the theme and tile layout, and NewLevel restores full lives.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		if (args != null)
		{
			string type = args.Type;
			double amount = args.Amount;
			Debug.Log("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
		}
		score = Mathf.RoundToInt((Mathf.Pow(level, 2f) + level) / 2f - 1);
		txtScore.text = score.ToString();
		adCount = Globals.AD_FREQUENCY;
		ShowEndGame(false);
		LevelSetup(false);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		Debug.Log("HandleRewardBasedVideoLeftApplication event received");
	}
}
