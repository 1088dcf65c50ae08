/*
 * Runs the gameplay scene. On awake it resets the per-run flags and turns on bonuses for consumed
 * items. On start it spawns the equipped robot with its chosen texture, passes itself to each
 * state singleton and fades in. Each frame it hands work to the current SceneState. ChangeState
 * exits the old state, keeps it for one step of BackPrevState and initialises the new one. Button
 * handlers pause, resume, restart or leave the scene, and coroutines delay the switch to the
 * stage-clear and result states.
 */
using UnityEngine;
using System.Collections;

public class SceneGame : SceneBase
{
	/// <summary>
	/// Static, so the value outlives the scene load; the result screen's shop button sets it before
	/// the menu loads.
	/// </summary>
	public static bool isResultShopClicked = false;
	public bool Clear { get { return mClearChecker.Clear; } }
	/// <summary>
	/// Stays true from SceneAwake until FadeIn has finished its two-second fade.
	/// </summary>
	public bool IsFading { get { return mIsStarting; } }
	public SceneFade fade;
	public CameraController cameraController;
	[SerializeField] private StageClearChecker mClearChecker;
	public CameraController particleCameraController;
  
	/// <summary>
	/// Only one step of history is kept: mGameStatePrev is filled by ChangeState and used up by
	/// BackPrevState.
	/// </summary>
	private SceneState mGameState;
	private SceneState mGameStatePrev;
	private RobotController robotController;
	private bool mIsStarting;

  
	private GameObject mPanelResult;
	private GameObject mObjButtonGameCenter;
	private GameObject mObjButtonChallenge;
	private GameObject mObjPanelResultConfirmChallenge;

    public override void SceneAwake()
	{
      mIsStarting = true;

      mGameStatePrev = null;
      // The countdown state is the first state, but it only gets Init at the end of SceneStart,
      // after every state has received this scene.
      mGameState = GameCountState.Instance;

      GameSystem.GameStart    = false;
      GameSystem.PlayGame();
      if (false == GameData.IsTutorialEnded)
      {
        GameSystem.ResetTutorialData();
      }
      // All bonus flags are cleared first so a previous run's values never carry over. Each flag
      // is then re-enabled only if UseCosume returns true for its slot, and either slot 0 or slot
      // 1 turns on the doubler.
      GameSystem.EnableCopinDoubler     = false;
      GameSystem.EnableItemDropLevelUp  = false;
      GameSystem.EnableStoppingPower    = false;
      if (GameData.UseCosume(0) || GameData.UseCosume(1))
      {
        GameSystem.EnableCopinDoubler = true;
      }
      if (GameData.UseCosume(2))
      {
        GameSystem.EnableItemDropLevelUp  = true;
      }
      if (GameData.UseCosume(4))
      {
        GameSystem.EnableStoppingPower    = true;
      }
	}

	public override void SceneStart()
	{
	    // GameObject.Find skips inactive objects, so the confirm panel must be looked up before
	    // the next line hides it; a later lookup would return null.
	    mObjButtonGameCenter = GameObject.Find("ImageButtonGameCenter");
	    mObjButtonChallenge = GameObject.Find("ImageButtonChallenge");
	    mObjPanelResultConfirmChallenge = GameObject.Find("PanelConfirmChallenge");
      mObjPanelResultConfirmChallenge.SetActive(false);
		mPanelResult = GameObject.Find ("PanelResult");

		// The robot is created before the states start, so robotController and both camera targets
		// are already set when each state first receives this scene.
		InitMachine();
      GameCountState.Instance.StateStart(this);
      GameMainState.Instance.StateStart(this);
      GamePauseState.Instance.StateStart(this);
      GameResultState.Instance.StateStart(this);
      GameStageClearState.Instance.StateStart(this);
      GameGameOverState.Instance.StateStart(this);

      mGameState.Init();

	  // Started by name so it runs as a coroutine; the game music starts at once and does not wait
	  // for the fade.
	  StartCoroutine("FadeIn");
      SoundManagerSingleton.Instance.PlayBgm(BgmManager.BGM.GAME);

	}

    public override void SceneRun()
	{
      mGameState.StateRun();

      // Escape pauses only after the game has started and while it is not paused. A second press
      // therefore cannot push the pause state again and overwrite the remembered previous state
      // with the pause state.
      if (Input.GetKeyUp(KeyCode.Escape) && (false != GameSystem.GameStart) && (false == GameSystem.Pause))
      {
        ChangeState(GamePauseState.Instance);
        GameSystem.PauseGame();
      }
	}

    /// <summary>
    /// Order matters: Exit runs on the outgoing state before it is stored as previous, and Init
    /// runs only once mGameState points at the new state. Example: going from main to pause leaves
    /// the previous state set to main, so BackPrevState returns to main.
    /// </summary>
    public override void ChangeState(SceneState state)
	{
      mGameState.Exit();
      mGameStatePrev  = mGameState;
      mGameState      = state;
      mGameState.Init();
	}

	public override void BackPrevState()
	{
        // With no remembered state, for example right after an earlier BackPrevState, the call
        // does nothing.
        if (null == mGameStatePrev)
        {
            return;
        }

        mGameState.Exit();
        mGameState      = mGameStatePrev;
        mGameStatePrev  = null;
        mGameState.Init();
	}

    public override void OnEscape()
	{
      mGameState.Escape(this);
	}

    void InitMachine()
    {
        // The machine number picks both the prefab here and the texture row in ChangeColor; the
        // color picks the column.
        int no      = GameData.GetEquipmentMachine();
        int color   = GameData.GetEquipmentMachineColor(no);

        Vector3 targetPos = Vector3.zero;

        // If no object is tagged StartPosition, the robot spawns at the world origin.
        GameObject startPositionObj = GameObject.FindGameObjectWithTag("StartPosition");
        if (null != startPositionObj)
        {
            targetPos = startPositionObj.transform.position;
        }
 
        string resPath  = "Prefabs/Robots/Player02";
        // The number-to-prefab order is not sequential: 1 loads Player00 and 3 loads Player01. Any
        // other value keeps the Player02 default.
        switch (no)
        {
            case 0:
                resPath  = "Prefabs/Robots/Player02";
                break;
            case 1:
                resPath  = "Prefabs/Robots/Player00";
                break;
            case 2:
                resPath  = "Prefabs/Robots/Player03";
                break;
            case 3:
                resPath  = "Prefabs/Robots/Player01";
                break;
            case 4:
                resPath  = "Prefabs/Robots/Player04";
                break;
        }

        GameObject robotObject = Instantiate(Resources.Load(resPath)) as GameObject;
        robotObject.transform.position = targetPos;
        // Parenting the robot to this scene object ties its lifetime to the scene's.
        robotObject.transform.parent = transform;

        robotController = robotObject.GetComponent<RobotController>();
        cameraController.CharacterTransform = robotObject.transform;
		particleCameraController.CharacterTransform = robotObject.transform;

        ChangeColor(robotObject, no, color);
    }

    void ChangeColor(GameObject obj, int no, int color)
    {
        // Rows follow the same order as the prefab switch in InitMachine, so the row always
        // matches the loaded model. Example: no = 1 gives row 1, the Player00 textures, which
        // match the Player00 prefab. no must be 0–4 and color 0–2, or the array index throws.
        string[,] matPath =
        {
            { 
                "Models/Robots/Player02/Textures/TexturePlayer02_00",
                "Models/Robots/Player02/Textures/TexturePlayer02_01",
                "Models/Robots/Player02/Textures/TexturePlayer02_02"
            },
            { 
                "Models/Robots/Player00/Textures/TexturePlayer00_00",
                "Models/Robots/Player00/Textures/TexturePlayer00_01",
                "Models/Robots/Player00/Textures/TexturePlayer00_02"
            },

            { 
                "Models/Robots/Player03/Textures/TexturePlayer03_00",
                "Models/Robots/Player03/Textures/TexturePlayer03_01",
                "Models/Robots/Player03/Textures/TexturePlayer03_02"
            },
            { 
                "Models/Robots/Player01/Textures/TexturePlayer01_00",
                "Models/Robots/Player01/Textures/TexturePlayer01_01",
                "Models/Robots/Player01/Textures/TexturePlayer01_02"
            },
            { 
                "Models/Robots/Player04/Textures/TexturePlayer04_00",
                "Models/Robots/Player04/Textures/TexturePlayer04_01",
                "Models/Robots/Player04/Textures/TexturePlayer04_02"
            },
        };
        
        //材質読み込みと生成
        Texture texture = Instantiate(Resources.Load(matPath[no, color])) as Texture;
        
        // Every skinned mesh under the robot, nested children included, gets the same texture.
        SkinnedMeshRenderer[] allRenderer = obj.GetComponentsInChildren<SkinnedMeshRenderer>();
        //全オブジェクトの材質を変える
        foreach (SkinnedMeshRenderer childRenderer in allRenderer)
        {
            childRenderer.renderer.material.mainTexture = texture;
        }
    }

	private IEnumerator FadeIn()
	{
		if ( mIsStarting == true )
        {
			// Polls about once a frame until the fade object reports it is ready.
			while( fade.IsReady == false )
			{
				yield return new WaitForSeconds( Time.deltaTime );
			}
			
			fade.FadeIn( Color.black, 2.0f );
			
			// Waits the same two seconds the fade lasts before handing control to the player.
			yield return new WaitForSeconds( 2.0f );

			// Clearing the flag makes IsFading false, and only from this point can the robot move.
			mIsStarting = false;
            robotController.EnableMove = true;
		}
	}

	private IEnumerator FadeOut()
	{
		// Runs only once the intro fade has finished; otherwise the coroutine ends at once.
		if (mIsStarting == false)
        {
			while( fade.IsReady == false )
			{
				yield return new WaitForSeconds( Time.deltaTime );
			}
				
			fade.FadeOut( Color.black, 2.0f );
			
			yield return new WaitForSeconds( 2.0f );
			
			mIsStarting = false;
            robotController.EnableMove = true;
		}
	}
    void OnClickPauseButton()
    {
      // Ignored before the game starts or while it is already paused, the same guard the Escape
      // key uses in SceneRun.
      if ((false == GameSystem.GameStart) || (false != GameSystem.Pause))
        return;

      ChangeState(GamePauseState.Instance);
      GameSystem.PauseGame();
    }
    void OnClickWeaponChange()
    {
      if ((false == GameSystem.GameStart) && (false == GameSystem.Pause))
        return;
      if ((false == GameData.IsTutorialEnded) && (false == GameSystem.IsEnableTutorialWeaponCahnge()))
        return;

      // Button id 0 goes to the current state. While the tutorial is running, it is passed on only
      // if the tutorial allows a weapon change.
      mGameState.OnClickButton(0);
    }
    void OnClickTutorialNext()
    {
      // Button id 1 goes to the current state.
      mGameState.OnClickButton(1);
    }
    void OnClickContinueButton()
    {
      // Resuming moves straight to the main state instead of going through BackPrevState.
      ChangeState(GameMainState.Instance);
      GameSystem.PlayGame();
    }
	void OnClickRestartButton ()
	{
      ChangeState(GameMainState.Instance);
      // Each state is escaped directly, not only the current one, before the stage scene is
      // reloaded.
      GameMainState.Instance.Escape(this);
      GamePauseState.Instance.Escape(this);
      GameResultState.Instance.Escape(this);

      // Reloads GameSystem.StageScene, so the same stage starts again.
      Application.LoadLevel(GameSystem.StageScene);
	}
    void OnClickTitleButton()
    {
      GameMainState.Instance.Escape(this);
      GamePauseState.Instance.Escape(this);
      GameResultState.Instance.Escape(this);

      Application.LoadLevel("SceneMenu");

	  CheckContinuationClear();
    }
    void OnClickResultShopButton()
    {
      GameMainState.Instance.Escape(this);
      GamePauseState.Instance.Escape(this);
      GameResultState.Instance.Escape(this);

      // These statics outlast the scene change. They tell the menu to open on the shop, with its
      // coin counter set from GameData.Money.
      GameSystem.IsDirectJumpShop   = true;
      Application.LoadLevel("SceneMenu");


	  CheckContinuationClear();

      SceneMenu.SetStateShop();
	  SceneGame.isResultShopClicked = true;
	  SceneMenu.coinCounter = GameData.Money;
    }
    void OnClickResultTitleButton()
    {
      GameMainState.Instance.Escape(this);
      GamePauseState.Instance.Escape(this);
      GameResultState.Instance.Escape(this);

      Application.LoadLevel("SceneMenu");

	  CheckContinuationClear();

      SceneMenu.SetStateTitle();
    }
    void OnClickResultNextButton()
    {
      StartCoroutine("FadeOut");

      // After a game over the same stage is reloaded and StageNo stays unchanged.
      if (true == GameSystem.IsGameOver)
      {
        Application.LoadLevel(GameSystem.StageScene);
      }
      else
      {
        // StageNo counts from 0 while the scene names count from 1. Example: StageNo goes from 0
        // to 1, so the next scene is "level_02".
        GameSystem.StageNo++;

        string nextStage  = string.Format("level_{0:D2}", (GameSystem.StageNo + 1));
        GameSystem.StageScene = nextStage;
        Application.LoadLevel(GameSystem.StageScene);
		CheckContinuationClear();

      }
    }
	private void CheckContinuationClear()
	{

	  // A run adds to the continuation count only if its rank is 3 and both the stage-1-start and
	  // continuation-gold-clear flags are still set.
	  int curRank = GameData.CalcStageRank(GameSystem.GameElapsedTime, GameSystem.HealthRating, GameSystem.AccuracyRating, GameSystem.BeatHitNum);
		  if (curRank == 3 && GameSystem.IsStage1Start && GameSystem.IsContinuationGoldClear)
		  {
			  GameSystem.ContinuationClearCount++;
     		  Debug.Log("##################################ClearCount" + GameSystem.ContinuationClearCount);
		  }
	}

	private void OnClickGameCenterButton()
	{
	}

	private void OnClickChallengeButton()
	{
	}

	private void SendScoreChallenge()
	{
	}

	private void OnNguiButtonChallengeDialogNo()
	{
	}

	private void OnNguiButtonChallengeDialogYes()
	{
	}

    public void Resurrection()
    {
      // The robot is resurrected before the main state is initialised.
      robotController.Resurrect();
      ChangeState(GameMainState.Instance);
    }

    public IEnumerator ChangeStageClearState()
    {
      // Meant to be run with StartCoroutine; it waits one second before switching to the
      // stage-clear state.
      yield return new WaitForSeconds(1.0f);
      ChangeState(GameStageClearState.Instance);
    }

    public IEnumerator ChangeResultState()
    {
      yield return new WaitForSeconds(3.0f);

      // When the tutorial ends, the result screen is skipped. The tutorial is marked done and
      // saved, the mode flags are reset, and level_01 loads as stage 0 with both continuation
      // flags set again.
      if (false == GameData.IsTutorialEnded)
      {
        GameData.IsTutorialEnded  = true;
        GameData.Save();

        GameSystem.IsSurvivalMode = false;
        GameSystem.IsTutorial     = false;
        GameSystem.StageNo        = 0;
        GameSystem.StageScene     = "level_01";
        GameSystem.IsStage1Start  = GameSystem.IsContinuationGoldClear = true;
        Application.LoadLevel(GameSystem.StageScene);
      }
      else
      {
        ChangeState(GameResultState.Instance);
      }
    }
}
