// The start: does the Unity host's part for the game's scripts. It builds the scene in code as the
// scene file would hold it, runs its frames and takes the button presses typed on standard input.
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Scene
{
	/// <summary>
	/// Seconds per frame; waits run as whole frames of this length, so "wait 0.1" runs 5 frames.
	/// </summary>
	public const float FRAME = 0.02f;
	/// <summary>
	/// Parallel to CELLS: the sprite at index i is drawn as CELLS[i], e.g. "head" as 'H'.
	/// </summary>
	private static readonly string[] SPRITES = { "empty", "food", "square", "head" };
	private const string CELLS = ".*oH";

	public Controller controller;

	/// <summary>
	/// Builds the scene and runs its first frame.
	/// </summary>
	public Scene()
	{
		// Drops the behaviours of any earlier scene and resets game time, so each new Scene starts
		// at time zero.
		Engine.NewScene();
		GameObject host = new GameObject("Controller");
		host.AddComponent<AudioSource>();
		controller = host.AddComponent<Controller>();
		// These fields are set after AddComponent has run the Controller's Awake and OnEnable, but
		// before the first frame runs its Start.
		controller.soundEatFood = Clip("eat");
		controller.soundPad = Clip("pad");
		controller.soundDie = Clip("die");
		controller.consoleLog = Label("");
		controller.scoreLbl = Label("0");
		controller.highscoreLbl = Label("");
		controller.soundLbl = Label("");
		controller.vibrateLbl = Label("");
		controller.modeLbl = Label("");
		controller.GamePanel = new GameObject("GamePanel");
		controller.SettingPanel = new GameObject("SettingPanel");
		controller.SettingPanel.SetActive(false);
		controller.ConfirmPanel = new GameObject("ConfirmPanel");
		controller.ConfirmPanel.SetActive(false);
		controller.displayPanel = new GameObject("displayPanel");
		controller.square = new GameObject("square");
		controller.square.AddComponent<UISprite>();
		controller.square.AddComponent<Square>();
		controller.square.AddComponent<Die>();
		controller.speedSquares = new UISprite[6];
		controller.selectSign = new GameObject[4];
		controller.changeSign = new GameObject[4];
		for (int i = 0; i < 6; i++)
		{
			controller.speedSquares[i] = new GameObject("speed" + i).AddComponent<UISprite>();
		}
		for (int i = 0; i < 4; i++)
		{
			controller.selectSign[i] = new GameObject("select" + i);
			controller.selectSign[i].SetActive(i == 0);
			controller.changeSign[i] = new GameObject("change" + i);
			controller.changeSign[i].SetActive(false);
		}
		// Runs the first frame, so the Controller's Start and Update have run before the first
		// command or Draw.
		Engine.RunFrame(FRAME);
	}

	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	static UILabel Label(string text)
	{
		UILabel label = new GameObject("label").AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Carries out one typed command and returns the screen after it.
	/// </summary>
	public string Run(string command)
	{
		string[] words = command.Split(' ');
		// A command that names a public method declared on Controller is a button press; otherwise
		// it must be "key X" or "wait S".
		MethodInfo button = typeof(Controller).GetMethod(command, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		float seconds;
		if (button != null)
		{
			// The method is called without arguments and without running a frame, so anything the
			// Controller does in Update shows only after a later key or wait command.
			button.Invoke(controller, null);
		}
		else if (words.Length == 2 && words[0] == "key" && System.Enum.IsDefined(typeof(KeyCode), words[1]))
		{
			Engine.RunFrame(FRAME, (KeyCode)System.Enum.Parse(typeof(KeyCode), words[1]));
		}
		else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			// Seconds are rounded to whole frames: "wait 0.1" runs 5 and "wait 0.005" runs none,
			// so the clock never advances by part of a frame.
			for (int frame = (int)System.Math.Round(seconds / FRAME); frame > 0; frame--)
			{
				Engine.RunFrame(FRAME);
			}
		}
		else
		{
			return "unknown command: " + command;
		}
		return Draw();
	}

	/// <summary>
	/// The active panels as text: the board with its labels, the settings rows, the confirm line.
	/// </summary>
	public string Draw()
	{
		StringBuilder screen = new StringBuilder();
		if (controller.GamePanel.activeSelf)
		{
			char[,] cells = new char[Controller.GRID_SIZE_WIDTH, Controller.GRID_SIZE_HEIGHT];
			foreach (Transform cell in controller.displayPanel.transform)
			{
				// Positions are centred on the panel, so adding half the grid gives columns from
				// 0; for a width of 20, x = -10 squares gives column 0.
				int x = (int)System.Math.Floor(cell.localPosition.x / Controller.SQUARE_SIZE + Controller.GRID_SIZE_WIDTH * 0.5f);
				int y = (int)System.Math.Floor(cell.localPosition.y / Controller.SQUARE_SIZE + Controller.GRID_SIZE_HEIGHT * 0.5f);
				cells[x, y] = CELLS[System.Array.IndexOf(SPRITES, cell.GetComponent<UISprite>().spriteName)];
			}
			// The highest y is printed first, so row 0 is the last board line.
			for (int y = Controller.GRID_SIZE_HEIGHT - 1; y >= 0; y--)
			{
				for (int x = 0; x < Controller.GRID_SIZE_WIDTH; x++)
				{
					screen.Append(cells[x, y]);
				}
				screen.AppendLine();
			}
			screen.AppendLine("console: " + controller.consoleLog.text + " | score: " + controller.scoreLbl.text + " | " + controller.highscoreLbl.text);
		}
		if (controller.SettingPanel.activeSelf)
		{
			// One character per speed square: '#' where its sprite is "square" and '-' otherwise,
			// e.g. "##----".
			string speed = "";
			foreach (UISprite speedSquare in controller.speedSquares)
			{
				speed += speedSquare.spriteName == "square" ? "#" : "-";
			}
			Row(screen, 0, "sound: " + controller.soundLbl.text);
			Row(screen, 1, "vibrate: " + controller.vibrateLbl.text);
			Row(screen, 2, "mode: " + controller.modeLbl.text);
			Row(screen, 3, "speed: " + speed);
		}
		if (controller.ConfirmPanel.activeSelf)
		{
			screen.AppendLine("confirm: RateAppBtn or CancelBtn");
		}
		// TrimEnd drops the final line break, so a screen with no active panel is an empty string.
		return screen.ToString().TrimEnd();
	}

	/// <summary>
	/// '&gt;' marks the selected row and '*' an active change mark, with a space otherwise, e.g.
	/// "&gt;*speed: #-----".
	/// </summary>
	void Row(StringBuilder screen, int row, string text)
	{
		screen.Append(controller.selectSign[row].activeSelf ? '>' : ' ');
		screen.Append(controller.changeSign[row].activeSelf ? '*' : ' ');
		screen.AppendLine(text);
	}

	public static void Main()
	{
		Scene scene = new Scene();
		System.Console.WriteLine(scene.Draw());
		string line;
		while ((line = System.Console.ReadLine()) != null)
		{
			System.Console.WriteLine(scene.Run(line.Trim()));
		}
	}
}
