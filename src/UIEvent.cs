/*
 * Drives the game's screens: title, play, game over, settings with score upload, character
 * selection and a lottery that unlocks characters, with the current screen kept in uiState. Start
 * subscribes to six GameEvent notifications and OnDestroy removes the same six. On game over the
 * run is ranked locally through JumperGameDate. Offline, the local top five from PlayerPrefs keys
 * "0" to "4" is shown. Online, a coroutine walks the WriteIn component through requests one at a
 * time, waiting on the finishGetDate flag that getDatetableFinish sets. The start button calls
 * startButtonEvent, which asks for a name first and is then rewired to GameReset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIEvent : MonoBehaviour
{
    /// <summary>
    /// ConnectiFaild chooses its fallback by this state, and CloseSetting restores the state saved
    /// before settings opened.
    /// </summary>
    private enum UIState
    {
        Title,
        Playing,
        GameOver,
        Setting,
        UploadMessage,
    }

    /// <summary>
    /// Placeholders compared against stored fields: NULLTIME marks an empty slot's date,
    /// NULLLIVETIME fills empty score cells and marks an empty score, and NULLID marks a local
    /// score that has no upload id.
    /// </summary>
    private const string NULLTIME = "-- / -- / ---- --:--:-- --";
    private const string NULLLIVETIME = "------";
    private const string NULLID = "00000000";

    private UIState uiState;
    /// <summary>
    /// Set by OpenSetting so that CloseSetting can go back to the screen that was open before.
    /// </summary>
    private UIState prvUiState;
    public GoogleAnalyticsV4 googleAnalytics;

    public Animator startNumber;

    public GameObject GameOverUI;
    public GameObject resetButton;
    public GameObject ToTitleButton;

    public GameObject sorceUI;

    public GameObject ConnectingUI;

    public GameObject deadCamera;

    public RenderTexture deadImageCam;

    public RawImage deathImage;

    public Text gameOverTitle;

    /// <summary>
    /// Both are set in GameOver and read later by ConnectiFaild or UpdateToSev, once the upload
    /// ends or fails.
    /// </summary>
    string nowDate;
    int playerRank;

    public Text liveTimeText;

    public Image liveTimePad;

    public Image gameTeach;

    /// <summary>
    /// Taken from this same GameObject in Start; its replies arrive as GameEvent notifications, not
    /// as return values.
    /// </summary>
    WriteIn datebaseCtrl;

    /// <summary>
    /// Set only by FinishGetDate; the upload coroutines wait on it and clear it after each step.
    /// </summary>
    bool finishGetDate;
    // The running upload coroutine; ConnectiFaild stops it, as its reply never comes.
    IEnumerator upload;

    public GameObject SettingUI;

    public InputField inputField;

    public GameObject settingSorceUI;
    public GameObject SettingButton;

    public GameObject uploadMessageUI;
    public GameObject dateExistsUI;
    public GameObject connectingUI;
    public GameObject uploadMessageCloseButton;

    public Text uploadMessageDate;
    public Text uploadMessageRank;

    public GameObject titleButton;

    public GameObject setNameUI;
    public InputField userName;

    /// <summary>
    /// Holds CheckPlayerName until a name exists, then GameReset (see StartTeachOrGame).
    /// </summary>
    Action startButtonEvent;

    public Button PlayerSelectionButton;
    public GameObject playerSetUI;

    public GameObject unlockTips;
    public GameObject unlockTipsGameOverUI;

    /// <summary>
    /// Filled in Start from the pool's children; a list index is the same character index used by
    /// Player001, Player002, playerIconList and the "UsePlayer_" keys.
    /// </summary>
    List<Image> playerPool001List = new List<Image>();
    public Image playerPool001;
    List<Image> playerPool002List = new List<Image>();
    public Image playerPool002;

    public Sprite[] playerIconList;
    public Image player001Icon;
    public Image player002Icon;

    public GameObject drawButton;
    public GameObject lotteryDrawUI;
    public Image[] lotteryDrawButtumImage;
    public GameObject[] lotteryDrawButtumEffect;
    public Button[] lotteryDrawButtum;
    public GameObject[] lotterNewIntro;

    Color selectionNormalColor = new Color(0.6392157f, 0.47843137f, 0.32156864f);
    Color selectionSelectColor = new Color(0.8f, 0.1f, 0.2f);
    public Sprite whatIsItCha;
    public GameObject applyButton;
    /// <summary>
    /// Index of the lottery button the player picked; LotteryDraw and showAnotherLotterDrawLogo
    /// treat that button apart from the others.
    /// </summary>
    int lotteryDrawSelectionButtonNumber;

    public Button closeSoundButtom;
    public AudioListener audioListener;
    public Sprite soundClose;
    public Sprite soundOpen;
    /// <summary>
    /// Starts true, matching full volume; CloseSound flips it.
    /// </summary>
    bool audioListenerOpen = true;
    #region UnityMessage

    private void Start()
    {
        GoogleMobileAdsDemoScript.InitADS();

        // Keeps the screen awake and caps the frame rate at 60.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
        
        datebaseCtrl = GetComponent<WriteIn>();

        uiState = UIState.Playing;

        // StartGameDate runs first, so that on first launch StartPlayerDate has run before
        // CheckPlayerDate.
        StartGameDate();
        JumperGameDate.GetInstance().CheckPlayerDate();

        titleButton.SetActive(true);
        // Every child except the last of each pool becomes a slot. The bound comes from
        // playerPool001 alone, so playerPool002 needs at least as many children.
        for (int i = 0; i < playerPool001.transform.childCount - 1; i++)
        {
            playerPool001List.Add(playerPool001.transform.GetChild(i).gameObject.GetComponent<Image>());
            playerPool002List.Add(playerPool002.transform.GetChild(i).gameObject.GetComponent<Image>());
        }

        googleAnalytics.LogTiming("Loading", 50, "Main Menu", "First Load");
        googleAnalytics.LogTiming(new TimingHitBuilder().
            SetTimingCategory("StartGame").
            SetTimingInterval(50).
            SetTimingName("Main Menu").
            SetTimingLabel("First load"));
        
        // The first press of the start button goes to the name check.
        startButtonEvent += CheckPlayerName;

        // OnDestroy removes each of these handlers, so the static events stop calling this object
        // once it is gone.
        GameEvent.gameOver += GameOver;
        GameEvent.playerDead += setDeathImage;
        GameEvent.gameStart += GameStart;
        GameEvent.getDatetableFinish += FinishGetDate;
        GameEvent.connectFaild += ConnectiFaild;
        GameEvent.unlockPlayer += UnlockCha;
    }

    private void OnDestroy()
    {
        GameEvent.gameOver -= GameOver;
        GameEvent.playerDead -= setDeathImage;
        GameEvent.gameStart -= GameStart;
        GameEvent.getDatetableFinish -= FinishGetDate;
        GameEvent.connectFaild -= ConnectiFaild;
        GameEvent.unlockPlayer -= UnlockCha;
    }

    private void Update()
    {
        // Shown each frame with six decimals, for example 12.345678.
        liveTimeText.text = JumperGameDate.GetInstance().liveTime.ToString("f6");
    }
    #endregion

    #region StartTeach
    /// <summary>
    /// Ends the tutorial and shows the countdown. The stored "firstTimePlay" key makes
    /// StartGameDate skip the tutorial flag on later launches.
    /// </summary>
    public void OverTeach()
    {
        startNumber.gameObject.SetActive(true);
        gameTeach.gameObject.SetActive(false);
        PlayerPrefs.SetInt("firstTimePlay", 1);
        JumperGameDate.GetInstance().firstTimePlay = false;
    }
    #endregion

    #region Start/Reset
    /// <summary>
    /// Raised when the countdown ends: hides it and shows the live-time pad.
    /// </summary>
    private void GameStart()
    {
        startNumber.gameObject.SetActive(false);
        liveTimePad.gameObject.SetActive(true);
        uiState = UIState.Playing;
    }
    #endregion

    #region GameOver
    private void GameOver()
    {
        // A run counts toward the lottery only if it lasted over 15 seconds and the counter is
        // below its cap. With a cap of 3 and a counter at 2, a 20 s run raises it to 3; a later
        // run leaves it at 3, and a 10 s run never counts.
        if(JumperGameDate.GetInstance().timeToLotteryDraw < JumperGameDate.GetInstance().allowLotteryTime && JumperGameDate.GetInstance().liveTime > 15)
        {
            JumperGameDate.GetInstance().timeToLotteryDraw++;
        }

        uiState = UIState.GameOver;

        GameOverUI.SetActive(true);

        // ShowResetButton raises unlockPlayer, so UnlockCha sees the counter as updated above.
        StartCoroutine(ShowResetButton());

        nowDate = DateTime.UtcNow.ToString();

        // Returns the local rank of this run; NULLID is stored as its id until an upload gives it
        // a real one.
        playerRank = JumperGameDate.GetInstance().SetPlayerDate(nowDate, JumperGameDate.GetInstance().liveTime,NULLID);

        // Offline, only the local table is shown. Otherwise the upload runs, kept in upload so
        // that ConnectiFaild can stop it.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            gameOverTitle.text = "Loacl Rank";
            ShowLocalDate(playerRank, nowDate);
        }
        else
        {
            gameOverTitle.text = "World Rank";

            ConnectingUI.SetActive(true);

            StartCoroutine(upload = UpdateToSev(JumperGameDate.GetInstance().liveTime,99999));

        }
    }

    /// <summary>
    /// Shows the unlock tips on both screens once enough counted runs give the player a draw.
    /// </summary>
    private void UnlockCha()
    {
        if (JumperGameDate.GetInstance().timeToLotteryDraw >= JumperGameDate.GetInstance().allowLotteryTime)
        {
            unlockTips.SetActive(true);
            unlockTipsGameOverUI.SetActive(true);
        }
    }

    /// <summary>
    /// Falls back by screen: game over shows the local table, the upload message lets the player
    /// close it, and settings needs nothing more than stopping the upload.
    /// </summary>
    private void ConnectiFaild()
    {
        if(uiState == UIState.GameOver)
        {
            gameOverTitle.text = "Loacl Rank";
            ShowLocalDate(playerRank, nowDate);
        }
        else if(uiState == UIState.Setting)
        {
        }
        else if(uiState == UIState.UploadMessage)
        {
            connectingUI.SetActive(false);
            uploadMessageCloseButton.SetActive(true);
        }

        StopCoroutine(upload);
        ConnectingUI.SetActive(false);
    }

    /// <summary>
    /// Each datebaseCtrl request answers through GameEvent.getDatetableFinish, which sets
    /// finishGetDate. Each step waits for that flag and clears it before the next request, so a
    /// late reply cannot satisfy the wait of a later step. A failed request answers through
    /// connectFaild instead, which stops this coroutine; a reply left over from a stopped one is
    /// cleared at the start.
    /// </summary>
    IEnumerator UpdateToSev(double liveTime,int tableMax)
    {
        finishGetDate = false;
        datebaseCtrl.GetTableLenght();
        while (!finishGetDate)
        {
            yield return null;
        }
        finishGetDate = false;

        // A table that has reached tableMax rows is ranked first. The score is stored only if its
        // rank is below tableMax, in place of the row GetTheLastID reports. A smaller table takes
        // the score at once and ranks it after.
        if (JumperGameDate.GetInstance().TableLength >= tableMax)
        {
            datebaseCtrl.Rank(liveTime);
            while (!finishGetDate)
            {
                yield return null;
            }
            finishGetDate = false;

            if (JumperGameDate.GetInstance().rank < tableMax)
            {
                datebaseCtrl.GetTheLastID();
                while (!finishGetDate)
                {
                    yield return null;
                }
                finishGetDate = false;

                // The row removed is the one whose id GetTheLastID left in objectID; only the
                // reply to Creat is waited for.
                datebaseCtrl.DelDate(JumperGameDate.GetInstance().objectID);

                datebaseCtrl.Creat(liveTime, nowDate);
                while (!finishGetDate)
                {
                    yield return null;
                }
                finishGetDate = false;

            }
        }
        else
        {
            datebaseCtrl.Creat(liveTime, nowDate);
            
            while (!finishGetDate)
            {
                yield return null;
            }
            finishGetDate = false;

            datebaseCtrl.Rank(liveTime);
            while (!finishGetDate)
            {
                yield return null;
            }
            finishGetDate = false;

            
        }


        // Fetches the rows UpdateWebSorcePad draws from playerDatetable.
        datebaseCtrl.Query(0);
        while (!finishGetDate)
        {
            yield return null;
        }
        finishGetDate = false;

        UpdateWebSorcePad();

        ConnectingUI.SetActive(false);

        GameEvent.finishUploadScore();

        // Only a run in the local top five is rewritten, now with its uploadID, so UploadLocal
        // later treats that slot as already uploaded.
        if(playerRank < 5)
        {
            PlayerPrefs.SetString(playerRank.ToString(), nowDate + "|" + liveTime + "|" + PlayerPrefs.GetString("PlayerName") + "|" + JumperGameDate.GetInstance().uploadID);
        }
    }

    void FinishGetDate()
    {
        finishGetDate = true;
    }

    /// <summary>
    /// Each pad row is a child from 1 to 6 with a name cell (child 0) and a score cell (child 1),
    /// each holding its Text on its first child. Entry i goes to row i + 1. A rank below 5
    /// highlights that row; otherwise row 6 shows the player's name and time. For example, rank 2
    /// colours row 3, and rank 7 fills row 6.
    /// </summary>
    void UpdateWebSorcePad()
    {
        for (int i = 1; i < 7; i++)
        {
            sorceUI.transform.GetChild(i).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = NULLLIVETIME;
            sorceUI.transform.GetChild(i).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = NULLLIVETIME;
        }

        for (int i = 0; i < JumperGameDate.GetInstance().playerDatetable.Count; i++)
        {
            sorceUI.transform.GetChild(i + 1).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = JumperGameDate.GetInstance().playerDatetable[i].playerName;
            sorceUI.transform.GetChild(i + 1).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = JumperGameDate.GetInstance().playerDatetable[i].score.Get().ToString("f6");
        }

        if (JumperGameDate.GetInstance().rank < 5)
        {
            sorceUI.transform.GetChild(JumperGameDate.GetInstance().rank + 1).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().color = new Color(0.2f, 0.6f, 0.8f);
            sorceUI.transform.GetChild(JumperGameDate.GetInstance().rank + 1).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().color = new Color(0.2f, 0.6f, 0.8f);
        }
        else
        {
            sorceUI.transform.GetChild(6).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = PlayerPrefs.GetString("PlayerName");
            sorceUI.transform.GetChild(6).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = JumperGameDate.GetInstance().liveTime.ToString("f8");
            sorceUI.transform.GetChild(6).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().color = new Color(0.2f, 0.6f, 0.8f);
            sorceUI.transform.GetChild(6).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().color = new Color(0.2f, 0.6f, 0.8f);
        }
    }

    /// <summary>
    /// Slot values are "date|score|name|id". The date goes in the name column, and a real score is
    /// reparsed to eight decimals. A playerRank from 0 to 4 highlights row playerRank + 1. Any
    /// other value, such as -1, puts this run's date and time in row 6.
    /// </summary>
    private void ShowLocalDate(int playerRank, string nowDate)
    {
        for (int i = 0; i < 5; i++)
        {
            string[] pDate = PlayerPrefs.GetString(i + "").Split('|');
            sorceUI.transform.GetChild(i + 1).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = pDate[0];
            if (pDate[1] != NULLLIVETIME)
            {
                sorceUI.transform.GetChild(i + 1).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = double.Parse(pDate[1]).ToString("f8");
            }
            else
            {
                sorceUI.transform.GetChild(i + 1).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = pDate[1];
            }
        }

        if (playerRank > -1 && playerRank < 5)
        {
            sorceUI.transform.GetChild(playerRank + 1).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().color = new Color(0.2f, 0.6f, 0.8f);
            sorceUI.transform.GetChild(playerRank + 1).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().color = new Color(0.2f, 0.6f, 0.8f);
        }
        else
        {
            sorceUI.transform.GetChild(6).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = nowDate;
            sorceUI.transform.GetChild(6).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = JumperGameDate.GetInstance().liveTime.ToString("f8");
            sorceUI.transform.GetChild(6).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().color = new Color(0.2f, 0.6f, 0.8f);
            sorceUI.transform.GetChild(6).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().color = new Color(0.2f, 0.6f, 0.8f);
        }

    }

    /// <summary>
    /// Also resets both colours to white, because the fill methods only ever set the highlight
    /// colour and never clear it.
    /// </summary>
    private void ResetSorcePad()
    {
        for (int i = 0; i < 6; i++)
        {
            sorceUI.transform.GetChild(i + 1).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = NULLLIVETIME;
            sorceUI.transform.GetChild(i + 1).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = NULLLIVETIME;
            sorceUI.transform.GetChild(i + 1).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().color = Color.white;
            sorceUI.transform.GetChild(i + 1).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().color = Color.white;
        }
    }
    
    /// <summary>
    /// The unlock check runs at once; the reset and title buttons appear half a second later.
    /// </summary>
    IEnumerator ShowResetButton()
    {
        GameEvent.unlockPlayer();
        yield return new WaitForSeconds(0.5f);
        resetButton.SetActive(true);
        ToTitleButton.SetActive(true);
    }

    /// <summary>
    /// Clears the last run: cleanUp fires, live time returns to zero, the game-over buttons and pad
    /// are emptied. Restart then raises gameReset at the end of the frame, not in this same call.
    /// </summary>
    public void GameReset()
    {
        GameEvent.cleanUp();
        JumperGameDate.GetInstance().liveTime = 0;

        resetButton.SetActive(false);
        ToTitleButton.SetActive(false);
        
        liveTimePad.gameObject.SetActive(false);

        ResetSorcePad();

        if (titleButton.activeSelf)
        {
            titleButton.SetActive(false);
        }
        
        StartCoroutine(Restart());
    }

    /// <summary>
    /// Runs after the frame has rendered; then the countdown animation is restarted and the state
    /// returns to Playing.
    /// </summary>
    IEnumerator Restart()
    {
        yield return new WaitForEndOfFrame();

        GameEvent.gameReset();

        startNumber.gameObject.SetActive(true);
        startNumber.SetTrigger("Start");

        GameOverUI.SetActive(false);

        uiState = UIState.Playing;
    }
    #endregion

    #region DeathImage
    /// <summary>
    /// Moves deadCamera to the dead object. The capture waits one frame so the camera has rendered
    /// that spot into deadImageCam.
    /// </summary>
    public void setDeathImage(GameObject g)
    {
        deadCamera.gameObject.SetActive(true);
        deadCamera.transform.position = g.transform.position;
        StartCoroutine(GetDeathImage());
    }

    IEnumerator GetDeathImage()
    {
        yield return null;
        
        Texture2D deathTexture = new Texture2D(deadImageCam.width, deadImageCam.height, TextureFormat.RGBA32, false);

        // ReadPixels copies from the active RenderTexture, so deadImageCam is made active for the
        // read and unset afterwards.
        RenderTexture.active = deadImageCam;

        deathTexture.ReadPixels(new Rect(0, 0, deadImageCam.width, deadImageCam.height), 0, 0);
        deathTexture.Apply();

        RenderTexture.active = null;

        // The previous death picture is released, so each death does not keep another texture.
        Destroy(deathImage.texture);
        deathImage.texture = deathTexture;

        deadCamera.gameObject.SetActive(false);
        
    }
    #endregion

    #region Sitting
    /// <summary>
    /// Saves the current state and shows the stored name, or "----" if none exists. The settings
    /// pad is cleared, then filled from local slots 0 to 4 whose date is not NULLTIME, with scores
    /// shown to eight decimals.
    /// </summary>
    public void OpenSetting()
    {
        prvUiState = uiState;

        uiState = UIState.Setting;

        if(! PlayerPrefs.HasKey("PlayerName"))
        {
            inputField.text = "----";
        }
        else
        {
            inputField.text = PlayerPrefs.GetString("PlayerName");
        }

        SettingUI.SetActive(true);
        SettingButton.SetActive(false);
        
        for (int i = 0; i < 5; i++)
        {
            settingSorceUI.transform.GetChild(i + 1).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = NULLLIVETIME;
            settingSorceUI.transform.GetChild(i + 1).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = NULLLIVETIME;
        }

        for (int i = 0; i < 5; i++)
        {
            if (PlayerPrefs.GetString(i + "").Split('|')[0] != NULLTIME)
            {
                settingSorceUI.transform.GetChild(i + 1).GetChild(0).GetChild(0).gameObject.GetComponent<Text>().text = PlayerPrefs.GetString(i + "").Split('|')[0];
                settingSorceUI.transform.GetChild(i + 1).GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = double.Parse(PlayerPrefs.GetString(i + "").Split('|')[1]).ToString("f8");
            }
        }
    }

    /// <summary>
    /// "----" means no name was typed, so that text is never saved as the player's name.
    /// </summary>
    public void CloseSetting()
    {
        uiState = prvUiState;

        SettingUI.SetActive(false);
        SettingButton.SetActive(true);

        if(inputField.text != "----")
        {
            PlayerPrefs.SetString("PlayerName", inputField.text);
        }
    }

    /// <summary>
    /// Opens the upload message in its waiting state, with the close button hidden until
    /// UploadLocal or ConnectiFaild brings it back.
    /// </summary>
    public void UploadLoaclDate()
    {
        uploadMessageUI.SetActive(true);
        uploadMessageDate.text = "PlayerDate";
        uploadMessageRank.text = NULLLIVETIME;

        uiState = UIState.UploadMessage;

        dateExistsUI.SetActive(false);
        connectingUI.SetActive(true);
        uploadMessageCloseButton.SetActive(false);

        StartCoroutine(upload = UploadLocal());
    }

    /// <summary>
    /// Only slot "0", the best local score, is uploaded. It is skipped when it already has a real
    /// upload id, or when it holds no score yet.
    /// </summary>
    IEnumerator UploadLocal(int tableMax = 99999)
    {
        string[] firstDate = PlayerPrefs.GetString("0").Split('|');
        // Field 3 is the upload id and field 1 the score, in the "date|score|name|id" format.
        if (firstDate[3] != NULLID || firstDate[1] == NULLLIVETIME)
        {
            dateExistsUI.SetActive(true);
            uploadMessageCloseButton.SetActive(true);
            connectingUI.SetActive(false);
        }
        else
        {
            dateExistsUI.SetActive(false);

            finishGetDate = false;
            datebaseCtrl.GetTableLenght();
            while (!finishGetDate)
            {
                yield return null;
            }
            finishGetDate = false;

            // The same full-table and not-full-table branches as UpdateToSev, with the stored
            // score and date in place of the current run.
            if (JumperGameDate.GetInstance().TableLength >= tableMax)
            {
                datebaseCtrl.Rank(double.Parse(firstDate[1]));
                while (!finishGetDate)
                {
                    yield return null;
                }
                finishGetDate = false;

                if (JumperGameDate.GetInstance().rank < tableMax)
                {
                    datebaseCtrl.GetTheLastID();
                    while (!finishGetDate)
                    {
                        yield return null;
                    }
                    finishGetDate = false;

                    datebaseCtrl.DelDate(JumperGameDate.GetInstance().objectID);

                    datebaseCtrl.Creat(double.Parse(firstDate[1]), firstDate[0]);
                    while (!finishGetDate)
                    {
                        yield return null;
                    }
                    finishGetDate = false;

                }
            }
            else
            {
                datebaseCtrl.Creat(double.Parse(firstDate[1]), firstDate[0]);

                while (!finishGetDate)
                {
                    yield return null;
                }
                finishGetDate = false;

                datebaseCtrl.Rank(double.Parse(firstDate[1]));
                while (!finishGetDate)
                {
                    yield return null;
                }
                finishGetDate = false;


            }

            // Slot 0 is written back with the new uploadID, so a second press shows dateExistsUI
            // instead of uploading again.
            PlayerPrefs.SetString("0", firstDate[0] + "|" + firstDate[1] + "|" + firstDate[2] + "|" + JumperGameDate.GetInstance().uploadID);
            uploadMessageDate.text = "Player:" + firstDate[2] + "Socre:" + firstDate[1];
            uploadMessageRank.text = JumperGameDate.GetInstance().rank.ToString();
            uploadMessageCloseButton.SetActive(true);

            connectingUI.SetActive(false);
        }
    }

    /// <summary>
    /// Upload is reached from settings, so closing the message goes back to the Setting state and
    /// leaves the close button active for the next time.
    /// </summary>
    public void CloseUploadMessageUI()
    {
        uploadMessageUI.SetActive(false);
        dateExistsUI.SetActive(false);
        connectingUI.SetActive(false);
        uploadMessageCloseButton.SetActive(true);

        uiState = UIState.Setting;
    }
    #endregion

    #region Start
    void StartGameDate()
    {
        //第一次開啟遊戲
        if (!PlayerPrefs.HasKey("firstTimeStart"))
        {
            // The key marks the game as launched, so StartPlayerDate runs only on the first
            // launch.
            PlayerPrefs.SetInt("firstTimeStart", 1);

            JumperGameDate.GetInstance().StartPlayerDate();
        }

        //檢查是否已經看過教學
        if (!PlayerPrefs.HasKey("firstTimePlay"))
        {
            JumperGameDate.GetInstance().firstTimePlay = true;
        }
        else
        {
            JumperGameDate.GetInstance().firstTimePlay = false;
        }
    }

    /// <summary>
    /// startButtonEvent runs first (the name check, or GameReset once rewired); then selection is
    /// hidden and setPlayer and pressStart are raised in that order.
    /// </summary>
    public void ButtonStart()
    {
        startButtonEvent();
        PlayerSelectionButton.gameObject.SetActive(false);
        GameEvent.setPlayer();
        GameEvent.pressStart();
    }

    /// <summary>
    /// Shows the tutorial and swaps the start handler, so later presses restart the game directly
    /// without asking for a name.
    /// </summary>
    void StartTeachOrGame()
    {
        gameTeach.gameObject.SetActive(true);

        startButtonEvent -= CheckPlayerName;

        startButtonEvent +=  GameReset;
    }

    /// <summary>
    /// Without a stored name, the name panel opens and the start flow waits for SetUserName.
    /// </summary>
    public void CheckPlayerName()
    {
        titleButton.SetActive(false);
        if (!PlayerPrefs.HasKey("PlayerName"))
        {
            setNameUI.SetActive(true);
        }
        else
        {
            StartTeachOrGame();
        }
    }

    /// <summary>
    /// An empty name is ignored and the panel stays open.
    /// </summary>
    public void SetUserName()
    {
        if(userName.text != string.Empty)
        {
            PlayerPrefs.SetString("PlayerName", userName.text);
            StartTeachOrGame();
            setNameUI.SetActive(false);
        }
    }

    /// <summary>
    /// Leaves the name panel and puts the title screen back.
    /// </summary>
    public void InputToComeBackTitle()
    {
        setNameUI.SetActive(false);
        titleButton.SetActive(true);
        PlayerSelectionButton.gameObject.SetActive(true);
        GameEvent.returnToTitle();
    }

    /// <summary>
    /// Leaves the game-over screen for the title and raises toTitle.
    /// </summary>
    public void ToTitle()
    {
        titleButton.SetActive(true);
        GameOverUI.SetActive(false);
        ToTitleButton.SetActive(false);
        resetButton.SetActive(false);
        liveTimePad.gameObject.SetActive(false);
        PlayerSelectionButton.gameObject.SetActive(true);
        GameEvent.toTitle();
    }
    #endregion

    #region SetPlayer
    /// <summary>
    /// Child 0 of a slot marks the current pick and child 2 covers a locked one. A character is
    /// usable only if its "UsePlayer_" key is 1; others get a disabled button. The draw button
    /// appears once the lottery counter reaches its cap.
    /// </summary>
    public void OpenSetPlayer()
    {
        int player001 = JumperGameDate.GetInstance().Player001;
        int player002 = JumperGameDate.GetInstance().Player002;

        playerSetUI.SetActive(true);
        playerPool001List[player001].transform.GetChild(0).gameObject.SetActive(true);
        player001Icon.sprite = playerIconList[player001];

        playerPool002List[player002].transform.GetChild(0).gameObject.SetActive(true);
        player002Icon.sprite = playerIconList[player002];

        PlayerSelectionButton.gameObject.SetActive(false);


        for (int x = 0; x < JumperGameDate.GetInstance().MaxUsefulPlayer; x++)
        {
            if(PlayerPrefs.GetInt("UsePlayer_" + x) == 1)
            {
                playerPool001List[x].GetComponent<Button>().interactable = true;
                playerPool002List[x].GetComponent<Button>().interactable = true;

                playerPool001List[x].transform.GetChild(2).gameObject.SetActive(false);
                playerPool002List[x].transform.GetChild(2).gameObject.SetActive(false);

            }
            else
            {
                playerPool001List[x].GetComponent<Button>().interactable = false;
                playerPool002List[x].GetComponent<Button>().interactable = false;

                playerPool001List[x].transform.GetChild(2).gameObject.SetActive(true);
                playerPool002List[x].transform.GetChild(2).gameObject.SetActive(true);
            }
            
        }

        if(JumperGameDate.GetInstance().timeToLotteryDraw >= JumperGameDate.GetInstance().allowLotteryTime)
        {
            drawButton.SetActive(true);
        }
        else
        {
            drawButton.SetActive(false);
        }
    }

    public void CloseSetPlayer()
    {
        playerSetUI.SetActive(false);
        PlayerSelectionButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears the old marker before storing the new index. Going from 0 to 3 turns off child 0 of
    /// slot 0 and turns on child 0 of slot 3. SetPlayer002 does the same for the second pool.
    /// </summary>
    public void SetPlayer001(int i)
    {
        playerPool001List[JumperGameDate.GetInstance().Player001].transform.GetChild(0).gameObject.SetActive(false);

        JumperGameDate.GetInstance().Player001 = i;
        
        playerPool001List[JumperGameDate.GetInstance().Player001].transform.GetChild(0).gameObject.SetActive(true);

        player001Icon.sprite = playerIconList[i];
    }

    public void SetPlayer002(int i)
    {
        playerPool002List[JumperGameDate.GetInstance().Player002].transform.GetChild(0).gameObject.SetActive(false);

        JumperGameDate.GetInstance().Player002 = i;
        
        playerPool002List[JumperGameDate.GetInstance().Player002].transform.GetChild(0).gameObject.SetActive(true);

        player002Icon.sprite = playerIconList[i];
    }
    #endregion

    #region LotteryDraw
    /// <summary>
    /// Re-enables every lottery button, sets the unlock weights, and turns every card back to its
    /// hidden face, size and hidden "new" label.
    /// </summary>
    public void OpenLotteryDrawUI()
    {
        for(int i = 0; i < lotteryDrawButtum.Length; i++)
        {
            lotteryDrawButtum[i].interactable = true;
        }
        JumperGameDate.GetInstance().SetPlayerUnlockWeight();

        for(int i = 0; i < lotteryDrawButtumImage.Length;i++)
        {
            lotteryDrawButtumImage[i].sprite = whatIsItCha;
            lotteryDrawButtumEffect[i].gameObject.SetActive(false);
            lotteryDrawButtum[i].transform.localScale = new Vector3(1, 1, 1);
            lotterNewIntro[i].gameObject.SetActive(false);
        }
        lotteryDrawUI.SetActive(true);
    }

    /// <summary>
    /// Hides the apply button until the other cards are revealed. The draw also resets the lottery
    /// counter to zero, so the next draw needs a full set of counted runs.
    /// </summary>
    public void LotteryDrawAnimation(int i)
    {
        lotteryDrawSelectionButtonNumber = i;
        lotteryDrawButtumEffect[i].gameObject.SetActive(true);
        applyButton.gameObject.SetActive(false);
        LotteryDraw();

        JumperGameDate.GetInstance().timeToLotteryDraw = 0;
    }

    public void LotteryDraw()
    {
       // UnlockPlayerFinishCondition gives the character index drawn; all buttons are then
       // disabled so only one pick is made.
       int unlockedPlayer = GetComponent<UnlockPlayer>().UnlockPlayerFinishCondition();
       for (int i = 0; i < lotteryDrawButtum.Length; i++)
       {
           lotteryDrawButtum[i].interactable = false;
       }

        // Checked before the key is set to 1 below, so the "new" label appears only for a
        // character not unlocked before.
        if (PlayerPrefs.GetInt("UsePlayer_" + unlockedPlayer) == 0)
        {
            lotterNewIntro[lotteryDrawSelectionButtonNumber].gameObject.SetActive(true);
        }

        lotteryDrawButtumImage[lotteryDrawSelectionButtonNumber].sprite = playerIconList[unlockedPlayer];
       lotteryDrawButtum[lotteryDrawSelectionButtonNumber].transform.localScale = new Vector3(1.5f,1.5f,1.0f);
       PlayerPrefs.SetInt("UsePlayer_" + unlockedPlayer, 1);

        unlockTips.gameObject.SetActive(false);
        unlockTipsGameOverUI.gameObject.SetActive(false);

        StartCoroutine(showAnotherLotterDrawLogo());
    }

    /// <summary>
    /// After 0.6 s the first three cards, other than the chosen one, show random icons. Range's
    /// upper bound is exclusive, so indexes run from 0 to MaxUsefulPlayer - 1.
    /// </summary>
    IEnumerator showAnotherLotterDrawLogo()
    {
        yield return new WaitForSeconds(0.6f);
        for (int i = 0; i < 3; i++)
        {
            if (i != lotteryDrawSelectionButtonNumber)
            {
                lotteryDrawButtumImage[i].sprite = playerIconList[UnityEngine.Random.Range(0, JumperGameDate.GetInstance().MaxUsefulPlayer)];
            }
        }
        applyButton.SetActive(true);
    }

    /// <summary>
    /// Reopens character selection so the new unlock is shown.
    /// </summary>
    public void CloseLotteryDrawUI()
    {
        lotteryDrawUI.SetActive(false);
        OpenSetPlayer();
    }
    #endregion

    /// <summary>
    /// Toggles the global AudioListener volume between 1 and 0 and swaps the button sprite to
    /// match.
    /// </summary>
    public void CloseSound()
    {
        
        audioListenerOpen = !audioListenerOpen;

        closeSoundButtom.GetComponent<Image>().sprite = audioListenerOpen ? soundOpen : soundClose;
        AudioListener.volume = audioListenerOpen ? 1 : 0;
    }
}
