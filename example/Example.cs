// The start: does the engine's part for the game's scripts. It builds in code the objects that the
// scene would hold, runs frames, routes typed commands to the scripts and prints what the screen
// shows.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
	static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	static GameCtrl game;

	public static void Main()
	{
		Application.quitting += () => Environment.Exit(0);
		Scene();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Command(line);
			Console.Write(Show());
		}
	}

	/// <summary>
	/// Clears the scene and builds it anew, as the scene file would hold it.
	/// </summary>
	public static GameCtrl Scene()
	{
		foreach (Transform t in Object.FindObjectsOfType<Transform>())
		{
			Object.Destroy(t.gameObject);
		}
		started.Clear();
		UnityEngine.Screen.width = 1080;
		UnityEngine.Screen.height = 1920;
		Application.version = "1.0";
		Time.deltaTime = 1f / 60f;

		game = new GameObject("GameCtrl").AddComponent<GameCtrl>();
		foreach (FieldInfo field in typeof(GameCtrl).GetFields())
		{
			Type type = field.FieldType;
			if (type == typeof(Text))
			{
				field.SetValue(game, new GameObject(field.Name, typeof(RectTransform), typeof(Text), typeof(Outline)).GetComponent<Text>());
			}
			else if (type.IsSubclassOf(typeof(Selectable)) || type == typeof(Image))
			{
				field.SetValue(game, new GameObject(field.Name, typeof(RectTransform)).AddComponent(type));
			}
			else if (type == typeof(Sprite))
			{
				field.SetValue(game, new Sprite { name = field.Name, bounds = new Bounds { size = new Vector3(19.2f, 10.8f, 0f) } });
			}
			else if (type == typeof(AudioClip))
			{
				field.SetValue(game, new AudioClip { name = field.Name });
			}
			else if (type == typeof(GameObject))
			{
				GameObject panel = new GameObject(field.Name);
				panel.SetActive(false);
				field.SetValue(game, panel);
			}
		}
		game.prefabLife.rectTransform.position = new Vector3(40f, 1880f, 0f);
		game.prefabLife.rectTransform.sizeDelta = new Vector2(60f, 60f);
		game.transformLives = new GameObject("lives").transform;
		// The tile's back faces the camera at rotation 0; its fruit is on a child.
		game.prefabTile = new GameObject("prefabTile", typeof(Renderer));
		new GameObject("fruit", typeof(SpriteRenderer)).transform.SetParent(game.prefabTile.transform, false);
		game.spriteRendBG = new GameObject("background", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		game.spriteRendBG.transform.position = new Vector3(0f, 0f, 10f);
		game.spritesFruit = new[] { "apple", "banana", "cherry", "grape", "lemon", "orange", "pear", "plum" }
			.Select(name => new Sprite { name = name }).ToArray();
		game.texsWood = new[] { new Texture { name = "wood1" }, new Texture { name = "wood2" } };

		game.dragCtrl = new GameObject("board").AddComponent<DragCtrl>();
		game.dragCtrl.gameCamera = new GameObject("camera", typeof(Camera)).GetComponent<Camera>();
		game.dragCtrl.gameCamera.transform.position = new Vector3(0f, 0f, -150f);
		return game;
	}

	/// <summary>
	/// The tiles in the order NewLevel made them.
	/// </summary>
	public static TileCtrl[] Tiles()
	{
		return Object.FindObjectsOfType<TileCtrl>();
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The UI takes taps and drags while a panel is open or the level overlay takes raycasts.
		bool tilesReached = !game.pnlSettings.activeSelf && !game.pnlEndGame.activeSelf && !game.imgLevel.raycastTarget;
		switch (words.FirstOrDefault())
		{
			case "wait":
				for (int i = (int)Math.Round(float.Parse(words[1]) * 60f); i > 0; i--)
				{
					Frame();
				}
				break;
			case "click":
				if (tilesReached)
				{
					Tiles()[int.Parse(words[1])].OnPointerClick(new PointerEventData());
				}
				break;
			case "drag":
				if (tilesReached)
				{
					PointerEventData data = new PointerEventData { delta = new Vector2(float.Parse(words[1]), float.Parse(words[2])) };
					TileCtrl tile = Tiles()[0];
					tile.OnBeginDrag(data);
					tile.OnDrag(data);
					tile.OnEndDrag(data);
				}
				break;
			case "key":
				Input.keysDown.Add(KeyCode.Escape);
				Frame();
				break;
			case "press":
				Action press = words[1] switch
				{
					"ok" => game.AcceptSettings,
					"new" => game.NewGame,
					"replay" => game.Replay,
					"exit" or "exitend" => game.Quit,
					_ => null
				};
				press?.Invoke();
				break;
			case "toggle":
				bool on = words[2] == "on";
				Toggle[] modes = { game.togTwos, game.togThrees, game.togFours };
				Action<bool>[] handlers = { game.ToggleTwos, game.ToggleThrees, game.ToggleFours };
				int mode = Array.IndexOf(new[] { "twos", "threes", "fours" }, words[1]);
				if (mode < 0)
				{
					game.togSound.isOn = on;
					game.ToggleSound(on);
					break;
				}
				// The mode toggles are one group: turning one on turns the others off.
				for (int m = 0; m < modes.Length && on; m++)
				{
					modes[m].isOn = false;
				}
				modes[mode].isOn = on;
				handlers[mode](on);
				break;
			default:
				Console.WriteLine("commands: wait S, click N, drag DX DY, key escape, press ok|new|replay|exit|exitend, toggle sound|twos|threes|fours on|off");
				break;
		}
	}

	/// <summary>
	/// One frame: Start once for each new script, then Update for every script.
	/// </summary>
	static void Frame()
	{
		MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
		foreach (MonoBehaviour behaviour in behaviours.Where(started.Add))
		{
			Call(behaviour, "Start");
		}
		foreach (MonoBehaviour behaviour in behaviours)
		{
			Call(behaviour, "Update");
		}
		Input.keysDown.Clear();
	}

	static void Call(MonoBehaviour behaviour, string method)
	{
		behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
	}

	/// <summary>
	/// What the screen shows: face-up tiles by their fruit, face-down ones as #.
	/// </summary>
	static string Show()
	{
		StringBuilder screen = new StringBuilder();
		if (game.imgLevel.color.a > 0f)
		{
			screen.AppendLine($"{game.txtLevel.text} (alpha {game.imgLevel.color.a:0.00})");
		}
		screen.AppendLine($"score {game.txtScore.text} | {game.txtScoreTop.text} | lives {game.transformLives.childCount} | {game.txtGameType.text} | {game.txtNewGame.text}");
		if (game.pnlSettings.activeSelf)
		{
			screen.AppendLine("[" + game.txtSettings.text + "]");
		}
		if (game.pnlEndGame.activeSelf)
		{
			screen.AppendLine("[" + game.txtGameOver.text + "]");
		}
		foreach (IGrouping<float, TileCtrl> row in Tiles().GroupBy(tile => tile.transform.position.y))
		{
			screen.AppendLine(string.Join(" ", row.Select(tile => IsFaceUp(tile) ? tile.gameObject.GetComponentInChildren<SpriteRenderer>().sprite.name : "#")));
		}
		Vector3 camera = game.dragCtrl.gameCamera.transform.position;
		screen.AppendLine($"camera {camera.x:0.00} {camera.y:0.00}");
		return screen.ToString();
	}

	public static bool IsFaceUp(TileCtrl tile)
	{
		float x = tile.transform.rotation.eulerAngles.x;
		return x > 90f && x < 270f;
	}
}
