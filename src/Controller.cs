/*
 * Runs a snake game on a grid of Square cells, with a settings panel and ads. Start builds the
 * board and restores saved settings. While the game runs, Update calls Move every repeatRate
 * seconds, and Move picks Fill, Eat or GameOver from the state of the cell ahead. The snake list,
 * tail first and head last, must stay in step with the cell states. currentPanel decides whether
 * the same buttons steer the snake or edit settings.
 */
using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds.Api;

public class Controller : MonoBehaviour
{
	public GameObject ConfirmPanel;
	public AudioClip soundEatFood;
	public AudioClip soundPad;
	public AudioClip soundDie;

	public static int GRID_SIZE_WIDTH = 20; // columns
	public static int GRID_SIZE_HEIGHT = 10; // rows
	public static int SQUARE_SIZE = 36;

	/// <summary>
	/// Indexed [x, y]; every cell needs Square and Die components, because Move and GameOver fetch
	/// both.
	/// </summary>
	private GameObject[,] board = new GameObject[GRID_SIZE_WIDTH, GRID_SIZE_HEIGHT];
	public UILabel consoleLog;
	public UILabel scoreLbl;
	public UILabel highscoreLbl;
	public GameObject displayPanel;
	public GameObject square;
	public UILabel soundLbl;
	public UILabel vibrateLbl;
	public bool canWalkThrough = false;
	public UILabel modeLbl;
	/// <summary>
	/// Pending walk-through setting; UpdateSetting applies it and resets the grid only when it
	/// differs from canWalkThrough.
	/// </summary>
	private bool modeValue = false;
	public bool soundEnable = true;
	public bool vibrateEnable = true;
	/// <summary>
	/// Ranges 1 to 6; a higher value means faster moves and more points per food.
	/// </summary>
	public int speedValue = 4;
	public GameObject GamePanel;
	public GameObject SettingPanel;
	public UISprite[] speedSquares;

	private bool isRunning = false;
	private bool gameOver = false;

	/// <summary>
	/// Advanced by repeatRate after each move rather than reset, so a late frame does not delay
	/// later moves.
	/// </summary>
	private float nextCall = 0;

	private int score = 0;
	private int highScore = 0;

	private List<Vector2> snake = new List<Vector2>();
	/// <summary>
	/// currentDirection is the requested direction and lastDirection the one actually moved. When
	/// moving right, pressing up and then left before the next move leaves up, since left is
	/// checked against right.
	/// </summary>
	private string currentDirection = "right";
	private string lastDirection = "right";
	private float repeatRate = 0.3f;

	private InterstitialAd interstitial;
	private AdRequest request;
	private string adUnitId;
	private BannerView bannerView;

	void Awake()
	{
		GrowthPush.Initialize(0, "YOUR_GROWTHPUSH_CREDENTIAL_ID", GrowthPush.Environment.Production, false, "YOUR_GCM_SENDER_ID");
		GrowthPush.TrackEvent("Launch");
		GrowthPush.SetDeviceTags();
		GrowthPush.ClearBadge();

		// Loaded at startup; GameOver shows it only if IsLoaded reports it ready.
		adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd(adUnitId);
		request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);

		bannerView = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest bannerRequest = new AdRequest.Builder().Build();
		bannerView.LoadAd(bannerRequest);
		// Stays hidden until a pause, a game over or the settings panel calls ShowBanner.
		HideBanner();
	}

	// Use this for initialization
	void Start ()
	{
		Screen.SetResolution (640, 1136, true);
			
		for (int x = 0; x < GRID_SIZE_WIDTH; x++)
		{
			for(int y = 0; y < GRID_SIZE_HEIGHT; y++)
			{
				board[x, y] = NGUITools.AddChild (displayPanel, square);
				board[x, y].GetComponent<Square>().Set (x, y);
			}
		}

		// The starting snake runs from tail (4,5) to head (7,5), facing right; food is placed
		// afterwards so RandomFood avoids it.
		for (int x = 4; x < 8; x++) 
		{
			Fill (board [x, 5]);
		}

		RandomFood();

		// Missing keys default to no high score, sound and vibrate on, walk-through off and speed
		// 3; booleans are stored as 1 or 0.
		highScore = PlayerPrefs.GetInt("highScore", 0);
		highscoreLbl.text = "High Score: " + highScore;

		soundEnable = PlayerPrefs.GetInt("soundEnable", 1) == 1;
		if(soundEnable)
		{
			soundLbl.text = "On";
		}
		else
		{
			soundLbl.text = "Off";
		}

		vibrateEnable = PlayerPrefs.GetInt("vibrateEnable", 1) == 1;
		if(vibrateEnable)
		{
			vibrateLbl.text = "On";
		}
		else
		{
			vibrateLbl.text = "Off";
		}

		canWalkThrough = PlayerPrefs.GetInt("xModeEnable", 0) == 1;
		// Must start equal to canWalkThrough, or leaving settings would see a change and reset the
		// grid.
		modeValue = canWalkThrough;
		if(canWalkThrough)
		{
			modeLbl.text = "On";
		}
		else
		{
			modeLbl.text = "Off";
		}

		speedValue = PlayerPrefs.GetInt("speedValue", 3);
		// Fills the first speedValue of six indicators, so speedSquares needs six entries; speed 3
		// shows three filled.
		for(int i=0;i<6;i++)
		{
			if(i < speedValue)
			{
				speedSquares[i].spriteName = "square";
			}
			else
			{
				speedSquares[i].spriteName = "empty";
			}
		}
		ConvertSpeedToRate (speedValue);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isRunning)
		{
			if(Time.time > nextCall)
			{
				Move();
				nextCall += repeatRate;
			}
		}

		// Pauses and shows the confirm panel when Escape or Menu is pressed; CancelBtn only hides
		// the panel, so play resumes through Numpad 5.
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
			isRunning = false;
			ConfirmPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Acts only on the game panel: 2, 4, 6 and 8 steer, 5 pauses or resumes, and after a game over
	/// 5 restarts; other keys only play the click.
	/// </summary>
	void NumpadHandle(int numpad)
	{
		if(currentPanel == 0)
		{
			PlaySound(soundPad);

			if(!gameOver)
			{
				switch(numpad)
				{
				case 2:
					if(lastDirection != "down")
					{
						currentDirection = "up";
					}
					break;
				case 6:
					if(lastDirection != "left")
					{
						currentDirection = "right";
					}
					break;
				case 8:
					if(lastDirection != "up")
					{
						currentDirection = "down";
					}
					break;
				case 4:
					if(lastDirection != "right")
					{
						currentDirection = "left";
					}
					break;
				case 5:
					if(isRunning)
					{
						isRunning = false;
						consoleLog.text = "Paused!";
						ShowBanner();
					}
					else
					{
						isRunning = true;
						// Reset from the current time, since a stale nextCall would make Update
						// run one catch-up move per frame.
						nextCall = Time.time + repeatRate;
						consoleLog.text = string.Empty;
						HideBanner();
					}
					break;
				}
			}
			else
			{
				if(numpad == 5)
				{
					HideBanner();
					ResetGrid();
				}
			}
		}
	}

	void Move()
	{
		Vector2 direction = Vector2.zero;

		switch (currentDirection)
		{
		case "up":
			direction = new Vector2 (0, 1);
			lastDirection = "up";
			break;
		case "right":
			direction = new Vector2 (1, 0);
			lastDirection = "right";
			break;
		case "down":
			direction = new Vector2 (0, -1);
			lastDirection = "down";
			break;
		case "left":
			direction = new Vector2 (-1, 0);
			lastDirection = "left";
			break;
		}

		Vector2 currentHead = snake[snake.Count-1];
		Vector2 followHead = currentHead + direction;

		// Wraps across edges: x -1 becomes 19 and x 20 becomes 0; y -1 becomes 9 and y 10 becomes
		// 0.
		if(canWalkThrough)
		{
			if(followHead.x == -1)
			{
				followHead.x = GRID_SIZE_WIDTH - 1;
			}
			else if(followHead.x == GRID_SIZE_WIDTH)
			{
				followHead.x = 0;
			}

			if(followHead.y == -1)
			{
				followHead.y = GRID_SIZE_HEIGHT - 1;
			}
			else if(followHead.y == GRID_SIZE_HEIGHT)
			{
				followHead.y = 0;
			} 
		}


		// Off the grid without walk-through: the current head cell is passed, so it is the one
		// that blinks.
		if(followHead.x == GRID_SIZE_WIDTH || followHead.x == -1
			|| followHead.y == GRID_SIZE_HEIGHT || followHead.y == -1)
		{	
			GameObject gameOverHead = board[(int)currentHead.x, (int)currentHead.y];
			GameOver(gameOverHead);
			
			return;
		}
		
		GameObject nextSquare = board[(int)followHead.x, (int)followHead.y];
		int nextState = nextSquare.GetComponent<Square>().state;
		
		// The cell's state picks the outcome: food grows the snake, empty shifts it, and filled
		// either follows the tail or ends the game.
		if(nextState == Square.FOOD)
		{
			Eat (nextSquare);
		}
		else if (nextState == Square.FILLED)
		{
			// Moving onto the tail cell is allowed: the tail is cleared first and that same cell
			// is refilled as the head.
			if(followHead == snake[0])
			{
				Vector2 tail = snake[0];
				board[(int)tail.x, (int)tail.y].GetComponent<Square>().Reset();
				snake.RemoveAt(0);

				Fill(nextSquare);
			}
			else
			{
				// Body collision: the tail still moves, then GameOver appends the hit cell as the
				// last entry.
				Vector2 tail = snake[0];
				board[(int)tail.x, (int)tail.y].GetComponent<Square>().Reset();
				snake.RemoveAt(0);

				GameOver(nextSquare);
			}
		}
		else if (nextState == Square.EMPTY)
		{
			Vector2 tail = snake[0];
			board[(int)tail.x, (int)tail.y].GetComponent<Square>().Reset();
			snake.RemoveAt(0);

			Fill (nextSquare);
		}
	}

	/// <summary>
	/// Appends a new head; the previous head gets the body sprite but stays FILLED.
	/// </summary>
	void Fill(GameObject square)
	{
		if(snake.Count > 0)
		{
			Vector2 oldHeadPos = snake[snake.Count-1];
			GameObject oldHead = board[(int)oldHeadPos.x, (int)oldHeadPos.y];
			oldHead.GetComponent<Square>().BackToSquare();
		}

		square.GetComponent<Square>().Fill();
		snake.Add(square.GetComponent<Square>().pos);
	}

	/// <summary>
	/// Move removes no tail on this path, so the snake grows by one; score rises by speedValue, for
	/// example 4 per food at speed 4.
	/// </summary>
	void Eat(GameObject square)
	{
		PlaySound(soundEatFood);

		if(snake.Count > 0)
		{
			Vector2 oldHeadPos = snake[snake.Count-1];
			GameObject oldHead = board[(int)oldHeadPos.x, (int)oldHeadPos.y];
			oldHead.GetComponent<Square>().BackToSquare();
		}

		square.GetComponent<Square>().Eat();
		score += speedValue;
		scoreLbl.text = score.ToString();
		
		snake.Add(square.GetComponent<Square>().pos);
		
		RandomFood();
	}

	/// <summary>
	/// Appends the given cell and makes it blink; ResetGrid relies on it being the last snake entry
	/// to stop the blink.
	/// </summary>
	void GameOver(GameObject square)
	{
		ShowBanner();
		PlaySound(soundDie);
		Vibrate();

		if(snake.Count > 0)
		{
			Vector2 oldHeadPos = snake[snake.Count-1];
			GameObject oldHead = board[(int)oldHeadPos.x, (int)oldHeadPos.y];
			oldHead.GetComponent<Square>().BackToSquare();
		}

		snake.Add(square.GetComponent<Square>().pos);
		square.GetComponent<Die>().StartChangeSprite();

		consoleLog.text = "Gameover!";
		if(highScore < score)
		{
			highScore = score;
			PlayerPrefs.SetInt("highScore", highScore);
			PlayerPrefs.Save();
			highscoreLbl.text = "High Score: " + highScore;
		}

		gameOver = true;
		isRunning = false;

		// Shown only from a score of 12 upward, and then half the time: Random.Range(0, 2) on ints
		// yields 0 or 1.
		if(score >= 12)
		{
			int showTime = Random.Range(0,2);
			if(interstitial.IsLoaded() && showTime == 1)
			{
				interstitial.Show();
			}
		}
	}

	/// <summary>
	/// Retries random cells until one lies outside the snake; the loop has no other exit.
	/// </summary>
	Vector2 RandomFood()
	{
		while(true)
		{
			int x = Random.Range(0, GRID_SIZE_WIDTH);
			int y = Random.Range(0, GRID_SIZE_HEIGHT);
			Vector2 randomPos = new Vector2(x, y);

			if(!snake.Contains(randomPos))
			{
				board[x, y].GetComponent<Square>().BecomeFood();
				return new Vector2(x, y);
			}
		}
	}

	/// <summary>
	/// Starts a new round in the paused state. Needs a non-empty snake, since its last entry is the
	/// blinking game-over cell to stop. Also called by UpdateSetting when the mode changes.
	/// </summary>
	public void ResetGrid()
	{
		gameOver = false;
		score = 0;
		currentDirection = "right";
		lastDirection = "right";
		isRunning = false;
		
		Vector2 head = snake[snake.Count-1];
		board[(int)head.x, (int)head.y].GetComponent<Die>().CancelChangeSprite();

		for (int x = 0; x < GRID_SIZE_WIDTH; x++)
		{
			for(int y = 0; y < GRID_SIZE_HEIGHT; y++)
			{
				board[x, y].GetComponent<Square>().Reset ();
			}
		}

		snake.Clear();

		for (int x = 4; x < 8; x++) 
		{
			Fill (board [x, 5]);
		}
		RandomFood ();

		consoleLog.text = string.Empty;
		score = 0;
		scoreLbl.text = score.ToString();


		interstitial.Destroy();
		interstitial = new InterstitialAd(adUnitId);
		request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	void Vibrate()
	{
		if(vibrateEnable)
		{
			Handheld.Vibrate();
		}
	}

	void PlaySound(AudioClip sound)
	{
		if(soundEnable)
		{
			audio.PlayOneShot(sound);
		}
	}

	// Settings logic
	public void Menu()
	{
		// Entering settings pauses the game; leaving applies the speed through ConvertSpeedToRate
		// and saves everything via UpdateSetting.
		PlaySound (soundPad);
		if (currentPanel == 0) {
			ShowBanner();
				
			if (isRunning) {
				isRunning = false;
				consoleLog.text = "Paused!";
			}
			SettingPanel.SetActive (true);
			GamePanel.SetActive (false);
			currentPanel = 1;
		} else {
			GamePanel.SetActive (true);
			SettingPanel.SetActive (false);
			changeSign[currentSelect].SetActive(false);
			settingState = 0;
			currentPanel = 0;
			ConvertSpeedToRate (speedValue);
			UpdateSetting();
		}
	}

	public void Choose()
	{
		PlaySound (soundPad);
		// On the settings panel this toggles the selected row between navigation and change mode;
		// on the game panel it opens settings.
		if (currentPanel == 1) {
			if (settingState == 0) {
				settingState = 1;
				changeSign[currentSelect].SetActive(true);
			} else if (settingState == 1) {
				settingState = 0;
				changeSign[currentSelect].SetActive(false);
			}
		} else {
			ShowBanner();
			if (isRunning) {
				isRunning = false;
				consoleLog.text = "Paused!";
			}
			SettingPanel.SetActive (true);
			GamePanel.SetActive (false);
			currentPanel = 1;
		}
	}

	public void ButtonUp()
	{
		PlaySound (soundPad);
		if (currentPanel == 1) {
			// In navigation the selection moves up, with 0 wrapping to 3; in change mode the row's
			// setting flips or speed rises, with 6 wrapping to 1.
			if (settingState == 0) {
				UnSelect();

				if(currentSelect > 0)
				{
					currentSelect--;
				}
				else
				{
					currentSelect = 3;
				}

				Select();
			}
			else if (settingState == 1) {
				switch(currentSelect)
				{
				case 0:
					soundEnable = !soundEnable;
					if(soundEnable)
					{
						soundLbl.text = "On";
					}
					else
					{
						soundLbl.text = "Off";
					}
					break;
				case 1:
					vibrateEnable = !vibrateEnable;
					if(vibrateEnable)
					{
						vibrateLbl.text = "On";
					}
					else
					{
						vibrateLbl.text = "Off";
					}
					break;
				case 2:
					// Only the pending value flips; canWalkThrough changes when settings close.
					modeValue = !modeValue;
					if(modeValue)
					{
						modeLbl.text = "On";
					}
					else
					{
						modeLbl.text = "Off";
					}
					break;
				case 3:
					if(speedValue < 6)
					{
						speedValue++;
					}
					else
					{
						speedValue = 1;
					}

					for(int i=0;i<6;i++)
					{
						if(i < speedValue)
						{
							speedSquares[i].spriteName = "square";
						}
						else
						{
							speedSquares[i].spriteName = "empty";
						}
					}
					break;
				}
			}
		}
		else
		{
			ShowBanner();
			if(isRunning)
			{
				isRunning = false;
				consoleLog.text = "Paused!";
			}
			SettingPanel.SetActive (true);
			GamePanel.SetActive (false);
			currentPanel = 1;
		}
	}

	public void ButtonDown()
	{
		PlaySound (soundPad);
		if (currentPanel == 1) {
			// Mirror of ButtonUp: the selection moves down with 3 wrapping to 0, and speed drops
			// with 1 wrapping to 6.
			if (settingState == 0) {
				UnSelect();

				if(currentSelect < 3)
				{
					currentSelect ++;
				}
				else
				{
					currentSelect = 0;
				}
			
				Select();
			}
			else if(settingState == 1){
					switch(currentSelect)
					{
					case 0:
						soundEnable = !soundEnable;
						if(soundEnable)
						{
							soundLbl.text = "On";
						}
						else
						{
							soundLbl.text = "Off";
						}
						break;
					case 1:
						vibrateEnable = !vibrateEnable;
						if(vibrateEnable)
						{
							vibrateLbl.text = "On";
						}
						else
						{
							vibrateLbl.text = "Off";
						}
						break;
					case 2:
						modeValue = !modeValue;
						if(modeValue)
						{
							modeLbl.text = "On";
						}
						else
						{
							modeLbl.text = "Off";
						}
						break;
					case 3:
						if(speedValue > 1)
						{
							speedValue--;
						}
						else
						{
							speedValue = 6;
						}

						for(int i=0;i<6;i++)
						{
							if(i < speedValue)
							{
								speedSquares[i].spriteName = "square";
							}
							else
							{
								speedSquares[i].spriteName = "empty";
							}
						}
						break;
					}
				}
			}
		else
		{
			ShowBanner();
			if(isRunning)
			{
				isRunning = false;
				consoleLog.text = "Paused!";
			}
			SettingPanel.SetActive (true);
			GamePanel.SetActive (false);
			currentPanel = 1;
		}
	}

	void Select()
	{
		selectSign[currentSelect].SetActive(true);
	}

	void UnSelect()
	{
		changeSign[currentSelect].SetActive(false);
		selectSign[currentSelect].SetActive(false);
	}

	void ConvertSpeedToRate(int speed)
	{
		// Seconds per move: speed 6 gives 0.08, speed 3 gives 0.08 + 0.05 * 3 = 0.23, and speed 1
		// gives 0.33.
		repeatRate = 0.08f + 0.05f * (6 - speed);
	}
	
	public void Numpad1()
	{
		NumpadHandle (1);
	}
	
	public void Numpad2()
	{
		NumpadHandle(2);
	}
	
	public void Numpad3()
	{
		NumpadHandle(3);
	}
	
	public void Numpad4()
	{
		NumpadHandle (4);
	}
	
	public void Numpad5()
	{
		NumpadHandle (5);
	}
	
	public void Numpad6()
	{
		NumpadHandle(6);
	}
	
	public void Numpad7()
	{
		NumpadHandle(7);
	}
	
	public void Numpad8()
	{
		NumpadHandle(8);
	}
	
	public void Numpad9()
	{
		NumpadHandle(9);
	}

	private int currentPanel = 0; // 0 = game 1 = setting
	private int settingState = 0; // 0 = navigation 1 = changing
	/// <summary>
	/// Row 0 is sound, 1 vibrate, 2 walk-through and 3 speed; selectSign and changeSign need four
	/// entries.
	/// </summary>
	private int currentSelect = 0;
	public GameObject[] selectSign;
	public GameObject[] changeSign;

	/// <summary>
	/// bool.GetHashCode gives 1 for true and 0 for false, matching how Start reads these keys.
	/// </summary>
	void UpdateSetting()
	{
		if(modeValue != canWalkThrough)
		{
			canWalkThrough = modeValue;
			ResetGrid();
		}
		PlayerPrefs.SetInt("soundEnable", soundEnable.GetHashCode());
		PlayerPrefs.SetInt("vibrateEnable", vibrateEnable.GetHashCode());
		PlayerPrefs.SetInt("xModeEnable", canWalkThrough.GetHashCode());
		PlayerPrefs.SetInt ("speedValue", speedValue);
		PlayerPrefs.Save();
	}

	public void HideBanner()
	{
		bannerView.Hide();
	}

	public void ShowBanner()
	{
		bannerView.Show();
	}

	public void RateAppBtn()
	{
		Application.OpenURL ("market://details?id=com.jalvatec.snake");
	}

	public void CancelBtn()
	{
		ConfirmPanel.SetActive(false);
	}
}
