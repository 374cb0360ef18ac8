/*
 * Runs a lane-running shooter from one MonoBehaviour. A screen state machine (UI_curState plus a
 * back stack) decides what Update, LateUpdate and FixedUpdate do each frame, and the goto methods
 * switch which NGUI panels are active. During a run, GameUpdate works through the camera shake,
 * the chasing boss, the death and 3-2-1 countdowns, input, the character animation and lane state
 * machine, the self-firing gun and the power-up timers, while collisions and the fly trigger
 * change jump and flight state. Coins, upgrades, records and settings live in fields that the load
 * and save helpers mirror to PlayerPrefs. TotalHambers is rebuilt every UI_Update as
 * TotalHambersOld plus the run's GameHambers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake publishes this component as the static player, so other scripts reach its state and
/// methods through PlayerControls.player.
/// </summary>
public class PlayerControls : MonoBehaviour {

	/// <summary>
	/// Parameterless callback type that ShowPrompt stores for its yes and no buttons.
	/// </summary>
	public delegate void CallBack();
	
	#region 界面状态常量
	/// <summary>
	/// Values held in UI_curState and pushed onto UI_stack. Update, FixedUpdate, LateUpdate,
	/// gotoBack and UI_CITYANI_Update switch on them, so a screen only gets per-frame work or back
	/// navigation where one of those switches has a case for it.
	/// </summary>
	internal const int UI_STATE_MAINMENU = 0;
	internal const int UI_STATE_GAME = 1;
	internal const int UI_STATE_HELP = 2;
	internal const int UI_STATE_PAUSE = 3;
	internal const int UI_STATE_STORE_HAMBER = 4;
	internal const int UI_STATE_STORE_MONEY = 5;
	internal const int UI_STATE_SCORE_END = 6;
	internal const int UI_STATE_HIGHSCORE = 7;
	internal const int UI_STATE_PLAY = 8;
	internal const int UI_STATE_VIEWGUN = 9;
	internal const int UI_STATE_OPENBOX = 10;
	internal const int UI_STATE_CITYANI = 11;
	internal const int UI_STATE_VIEWPLAYER = 12;
	#endregion// 界面状态常量
	
	#region publick声明
	
	//移动音效间隔
	private float MOVE_SOUND_TIME1 = 0.33f;
	/// <summary>
	/// The gap between footstep sounds is drawn at random between MOVE_SOUND_TIME1 and this value,
	/// so steps fall 0.33 to 0.36 s apart.
	/// </summary>
	private float MOVE_SOUND_TIME2 = 0.36f;
	
	//相机抖动时间
	private float CAMERA_BOOM_TIME = 0.3f;
	
	//死亡时间
	internal float DEAD_TIME = 4;
	
	//钱数量
	internal int[] player_coins = { 0, 10000, 20000 };
	internal string[] player_name = { 
		"Adventurer Leon", 
		"Jacky zombie",
		"Butcher zombie"
	};
	
	//主相机对象
	public Transform MainCamera;
	/// <summary>
	/// Secondary camera that carries the camera_* animations played by PlayerAnimationUpdate;
	/// LateUpdate pins its local pose during the countdown.
	/// </summary>
	public Transform MainCamera2;
	
	//角色移动状态机
	internal int PlayerAnimation_iState;
	
	
	//是否下载关卡出来的汉堡
	public bool isLoadLevelHambers;
	
	//是否亚马逊版本
	public bool Android_isAmazon;
	//是否是乐堂广告
	public bool Android_isLeTang;
	
	//平台生成器对象
	internal GameObject PlatformCreator;
	
	//复活所需要的钱
	internal int[] Rebirth_Coins = {
		300,
		3000,
		30000,
		300000,
		3000000
	};
	
	//抽奖概率数组
	private int[] Box = { 
		5,
		90,
		180,
		270,
		360,
		450,
		540,
		720,
		1000,
		290,
		1295,
		1200,
		1200,
		1200,
		1200
	};
	
	//抽奖价值数组
	private int[] Box_Coins = { 
		10000, 
		4000, 
		2000, 
		1000, 
		500, 
		400, 
		300, 
		250,
		-8,
		-9,
		140, 
		80, 
		45, 
		15,
		1
	};
	
	private int Box_Coins_collect_index = 10;
	
	#endregion//public声明 全局变量

	
	#region 基础参数声明
	internal float g = 1;
	/// <summary>
	/// Forward speed while running on the ground. GameUpdate adds Speed * deltaTime to
	/// GameDistance, so 20 gives 20 m of score per second.
	/// </summary>
	internal float normalspeed = 20;
	//跳跃速度
	internal float upspeed = 1;
	//平台长度
	internal int comlength = 50;
	/// <summary>
	/// When true, steering reads the accelerometer and the frame rate is left alone. When false,
	/// steering reads the Horizontal axis at half strength and Update caps the frame rate at 30.
	/// </summary>
	public bool isPhone = true;
	/// <summary>
	/// Selects the iOS paths for purchases, sharing, the coin store, store links and menu layout;
	/// the other value takes the Android or Tapjoy paths.
	/// </summary>
	public bool isiOS = true;
	
	//相机参数
	private static float flycamera_y = 3;
	/// <summary>
	/// Follow-camera offsets: MainCamera sits flycamera_y above the ground at depth flycamera_z.
	/// The look-at height goes from camera_y_1 to camera_y_2 as the player rises camera_y_3 above
	/// the ground.
	/// </summary>
	private static float flycamera_z = -7;
	private static float camera_y_1 = 2;
	private static float camera_y_2 = 2.5f;
	private static float camera_y_3 = 2;
	
	/// <summary>
	/// Smoothing memory for the two camera targets. LateUpdate eases from these each frame, and
	/// CameraReset sets them to the exact targets.
	/// </summary>
	private Vector3 MainCameraLastPos = new Vector3(0, flycamera_y, flycamera_z);
	private Vector3 MainCameraLastPos2 = new Vector3(0, camera_y_1, 0);
	//相机抖动计时
	private float CameraBoom_time = -1;
	#endregion// 基础参数声明
	
	#region gun声明
	
	//枪状态机
	//0:未开枪
	//1:射击
	//2:换弹
	//枪iD
	private int Gun_iCurID = 0;
	/// <summary>
	/// Rewritten at the end of every GunUpdate from GunGetState, so GunUpdate's switch always acts
	/// on the classification made in the previous frame.
	/// </summary>
	private int Gun_iState = 0;
	
	//当前指弹数量
	private int Gun_iCurZhiDan = 0;
	
	//开枪与人的间隙距离
	private float Gun_ZombieShotZ = 80;
	/// <summary>
	/// Together with Gun_ZombieShotZ and Gun_ZombieShotX this forms the firing box: a zombie can be
	/// shot only while 2 &lt; z &lt; 80 and its x is within 2 of the player's x.
	/// </summary>
	private float Gun_ZombieShotZ2 = 2;
	//开枪与人的间隙距离X
	private float Gun_ZombieShotX = 2;
	//跑步离怪物的距离警戒线。离开了就要重新换弹。
	private float Gun_ZombieFar = 82;
	
	//公式枪的开枪弹药量
	private int[][] Gun_ZiDan = {
		new int[] {6, 7, 8},
		new int[] { 6, 7, 8},
		new int[] {8, 9, 10},
		new int[] {9, 10, 11, 12, 13},
		new int[] {3, 4, 5, 6, 7},
		new int[] {3, 4, 5, 6, 7, 8}
	};
	//公式枪的开枪弹药量价值
	private int[][] Gun_ZiDan_gold = {
		new int[] { 0, 100, 300},
		new int[] { 0, 250, 750},
		new int[] { 0, 350, 1050},
		new int[] { 0, 550, 1650, 4950, 14850},
		new int[] { 0, 700, 2100, 6300, 18900 },
		new int[] { 0, 800, 2400, 7200, 21600, 64800 }
	};
	//公式枪的枪射击的伤害
	private float[][] Gun_ShangHai = {
		new float[] { 1.5f, 1.7f, 2},
		new float[] { 2.5f, 2.7f, 2.9f, 3.5f},
		new float[] { 3, 3.3f, 3.5f},
		new float[] { 3.2f, 3.4f, 3.6f, 4, 4.2f},
		new float[] { 10, 10.8f, 11.6f, 12.4f, 13.5f },
		new float[] { 14, 16, 18, 20, 30, 40 }
	};
	//公式枪的枪射击的伤害价值
	private int[][] Gun_ShangHai_gold = {
		new int[] { 0, 250, 750},
		new int[] { 0, 350, 1050, 3150},
		new int[] { 0, 450, 1350},
		new int[] { 0, 600, 1800, 5400, 16200},
		new int[] { 0, 750, 2250, 6750, 20250 },
		new int[] { 0, 850, 2550, 7650, 22950, 68850 }
	};
	//公式枪的换弹时间
	private float[][] Gun_Reload = {
		new float[] { 0.9f, 0.7f, 0.5f},
		new float[] { 0.9f, 0.7f, 0.5f},
		new float[] { 0.7f, 0.6f, 0.5f, 0.4f},
		new float[] { 0.6f, 0.5f, 0.4f, 0.3f},
		new float[] { 1.4f, 1.2f, 1f, 0.8f, 0.6f, 0.4f },
		new float[] { 1.2f, 1f, 0.8f, 0.6f, 0.4f, 0.2f }
	};
	//公式枪的换弹时间价值
	private int[][] Gun_Reload_gold = {
		new int[] { 0, 120, 360},
		new int[] { 0, 200, 600},
		new int[] { 0, 300, 900, 2700},
		new int[] { 0, 500, 1500, 4500},
		new int[] { 0, 650, 1950, 5850, 17550, 52650 },
		new int[] { 0, 750, 2250, 6750, 20250, 60750 }
	};
	//公式枪的射击间隔
	private float[][] Gun_GongShu = {
		new float[] { 0.5f, 0.48f, 0.46f},
		new float[] { 0.5f, 0.48f, 0.46f},
		new float[] { 0.36f,  0.34f, 0.32f},
		new float[] { 0.34f,  0.32f,  0.3f},
		new float[] { 0.7f,  0.68f,  0.66f, 0.64f, 0.62f },
		new float[] { 0.6f, 0.58f,  0.56f, 0.54f,  0.52f, 0.5f}
	};
	//公式枪的射击间隔价值
	private int[][] Gun_GongShu_gold = {
		new int[] { 0, 150, 450},
		new int[] { 0, 180, 540},
		new int[] { 0, 250, 750},
		new int[] { 0, 450, 1350},
		new int[] { 0, 600, 1800, 5400, 16200 },
		new int[] { 0, 700, 2100, 6300, 18900, 56700 }
	};
	//枪移动ani数组
	private string[] Gun_MoveAni = { 
		"move_1", 
		"move_1",
		"move_2",
		"move_2",
		"move_3",
		"move_3"
	};
	//枪view ani数组
	private string[] Gun_ViewAni = { 
		"play_1", 
		"play_1",
		"play_2",
		"play_2",
		"play_3",
		"play_3"
	};
	//枪name数组
	private string[] Gun_Name = { 
		"UPS", 
		"DESERT EAGLE",
		"MP5",
		"AK47",
		"M14",
		"PSG1"
	};
	
	//枪射击画面gameobj
	public GameObject[] Gun_shotPrefabs;
	//枪未射击画面gameobj
	public GameObject[] Gun_normalPrefabs;
	//枪口火火焰
	public GameObject[] Gun_QiangHuo;
	
	/// <summary>
	/// Copies of the first character's inspector arrays. Start fills them before SelectPlayer can
	/// overwrite Gun_shotPrefabs and the rest, and SelectPlayer(0) restores from them.
	/// </summary>
	private GameObject[] Gun_shotPrefabs1;
	private GameObject[] Gun_normalPrefabs1;
	private GameObject[] Gun_QiangHuo1;
	/// <summary>
	/// Gun prefab sets for the second and third characters; SelectPlayer swaps these into the
	/// active arrays.
	/// </summary>
	public GameObject[] Gun_shotPrefabs2;
	public GameObject[] Gun_normalPrefabs2;
	public GameObject[] Gun_QiangHuo2;
	public GameObject[] Gun_shotPrefabs3;
	public GameObject[] Gun_normalPrefabs3;
	public GameObject[] Gun_QiangHuo3;
	
	//枪射击线
	public Transform Gun_FireLine;
	//枪装弹倒计时
	private float Gun_reloadTime;
	//开枪间隔
	private float Gun_shotTime;
	
	//最后一次射击的僵尸
	internal Zombie Gun_lastShotZombie;
	//射程内的僵尸
	internal List<Zombie> GunZombileList = new List<Zombie>();
	
	//指弹ui预置点
	public Transform Gun_ZhiDanUI_preZhiDan;
	//指弹ui位置
	public Transform Gun_ZhiDanUI_trasZhiDan;
	//指弹ui
	private UISprite[] Gun_ZhiDanUI_zhidans;
	/// <summary>
	/// Reload indicator: visible while Gun_iState is 2, and hidden when the player dies.
	/// </summary>
	public GameObject reload;
	
	
	//动画状态机计数器
	private float acMove_Timer;
	//控制关闭管惯性
	internal float NoPingHeng;

	private float PlayerBanLastX;
	//动画计时器,按照动画时间控制
	private float PlayerAnimation_curtime;
	//动画x轴位置
	private float PlayerAnimation_lastx;
	
	/// <summary>
	/// Jump time left at the moment a sideways input arrives mid-jump. States 5 and 6 divide
	/// LEFTRIGHT by it, so the lane change lasts as long as the rest of the jump.
	/// </summary>
	private float jumpleftright_timer;
	
	//视图动作时间
	private float[] PlayerAnimationTime = new float[] { 0,
		0.233f,
		0.233f,
		0.9f,
		0.9f,
		0
		,0
		,0.4f
		};
	#endregion// gun声明
	
	#region game逻辑声明
	
	/// <summary>
	/// Set when the current touch has already produced an up or down swipe. The touch end clears
	/// it, and only a touch that ends without it starts a manual reload.
	/// </summary>
	private bool isInputUpDown =false;
	
	private bool isNeedMove = false;
	private Vector3 isNeedMovePos;
	
	//人物要死亡的倒计时
	internal float needToDeadTime =0;
	private float test_time = 0;
	
	//是否需要起飞
	private bool isNeedFly;
	//是否使用了复活
	private bool ishaveuserebirth;
	//当前人物
	internal int player_id;
	//是否显示广告
	internal bool isShowAdMob;
	//当前平台类型
	public int curPlatformType;
	//飞行距离
	private float flyzlength;
	private float lastjumpy;
	public GameObject alpha;
	//人物位置
	internal Vector3 PlayerPos = Vector3.zero;
	//加速道具计时
	internal float speed_daoju_timer = -1;
	//磁铁道具计时
	private float citie_daoju_timer = -1;
	//吃金币音效计时
	private float EatCoinTimer;
	//平台列表
	internal List<Platform> PlatformList = new List<Platform>();
	
	#endregion//game逻辑声明
	
	#region ui声明
	
	
	public GameObject RebirthButton;
	public GameObject PauseButton;
	
	#endregion// ui声明
	
	#region 全局变量
	
	#region 宝石
	public Transform[] Gem;
	#endregion// 宝石 全局变量

	#region 测试代码
	private int testcount =0;
	#endregion// 测试代码 全局变量

	#region ui全局变量声明
	
	//界面状态机
	internal int UI_curState = UI_STATE_MAINMENU;
	//界面返回栈
	private Stack UI_stack = new Stack();
	
	//主界面
	public GameObject ui_mainmenu;
	//游戏界面
	public GameObject ui_game;
	//帮助界面
	public GameObject ui_help;
	//暂停界面
	public GameObject ui_pause;
	//商店-汉堡
	public GameObject ui_store_hamber;
	//商店-钱
	public GameObject ui_store_money;
	//成绩界面
	public GameObject ui_score_end;
	//得分界面
	public GameObject ui_score_hamber_scorllview;
	//最高分界面
	public GameObject ui_highscore;
	
	//开始游戏界面
	public GameObject ui_play;
	//枪查看界面
	public GameObject ui_viewgun;
	
	//抽奖界面
	public GameObject ui_openbox;
	//人物查看
	public GameObject ui_viewplayer;
	
	public UILabel UI_Game_llbScore;
	public UILabel UI_Game_llbHamber;
	public UILabel UI_Game_llbBox;
	public UILabel UI_Pause_llbScore;
	public UILabel UI_Pause_llbHamber;
	public UILabel UI_ScoreEnd_llbScore;
	public UILabel UI_ScoreEnd_llbHamber;
	
	public UILabel UI_ScoreEnd_llbBox;
	public UILabel UI_StoreHamber_llbTotalHamber;
	public UILabel UI_StoreMoney_llbTotalHamber;
	
	/// <summary>
	/// UI_Start pushes these edge anchors outward or inward to match the screen's aspect.
	/// </summary>
	public Transform UI_Game_left;
	public Transform UI_Game_right;
	public Transform UI_MainMenu_left;
	public Transform UI_MainMenu_right;
	
	//最高成绩界面
	public UILabel UI_HighestScore_totalHamber;
	public UILabel UI_HighestScore_label1;
	public UILabel UI_HighestScore_label2;
	public UILabel UI_HighestScore_label3;
	public UILabel UI_HighestScore_label4;
	
	//枪窗体父类
	public Transform UI_Guns;
	
	/// <summary>
	/// Countdown digit shown by UI_GAME_321_Update before play and after each resume.
	/// </summary>
	public UILabel ui_game_321;
	public Animation ui_game_ani;
	public Animation ui_game_helpani;
	
	//主界面背景移动
	public GameObject manmenusence;
	
	public GameObject UICity_city;
	public GameObject UICity_cityCamera;
	
	/// <summary>
	/// Set by the first gotoNewGame. Together with isshowhelp2 and the starter gun being equipped,
	/// it enables the gun-upgrade help overlays on the play screen.
	/// </summary>
	private bool isGotoNewGame = false;
	#endregion// ui全局变量声明 全局变量
	
	#region store全局变量声明
	#region socreEnd视图变量声明
	
	//成绩界面npc对象
	public GameObject UI_ScoreEnd_NPC1;
	public GameObject UI_ScoreEnd_NPC2;
	public GameObject UI_ScoreEnd_NPC3;
	#endregion// socreEnd视图变量声明 store全局变量
	
	#region 商城界面变量声明
	public GameObject StoreMoney_android;
	public GameObject StoreMoney_ios;
	
	#endregion// 商城界面变量声明 store全局变量
	#endregion// store全局变量声明 全局变量
	//游戏play界面
	public GameObject[] UI_Play_gunbuttons;
	public GameObject UI_Play_equipment;
	public UILabel[] UI_Play_gunlabels;
	public UISprite[] UI_Play_guncoins;
	public UILabel UI_Play_M;
	public UILabel UI_Play_Gold;
	public GameObject UI_Play_showhelp1;
	public GameObject UI_Play_showhelp2;
	public GameObject UI_Play_selectGunPanel;
	public GameObject UI_Play_viewgun;
	public GameObject UI_Play_buygun;
	public GameObject UI_Play_carrygun;
	
	public UILabel UI_Play_GunPanel_lable1;
	public UILabel UI_Play_GunPanel_lable2;
	public UILabel UI_Play_GunPanel_lable3;
	public UILabel UI_Play_GunPanel_lable4;
	public UILabel UI_Play_GunPanel_lablename;
	public GameObject UI_Play_GunPanel_button1;
	public GameObject UI_Play_GunPanel_button2;
	public GameObject UI_Play_GunPanel_button3;
	public GameObject UI_Play_GunPanel_button4;
	public UISprite[] UI_Play_GunPanel_line1;
	public UISprite[] UI_Play_GunPanel_line2;
	public UISprite[] UI_Play_GunPanel_line3;
	public UISprite[] UI_Play_GunPanel_line4;
	//当前选中的枪
	public int UI_Play_selectGun_curgunid = -1;
	//是否显示帮助
	private bool isshowhelp2 = true;
	/// <summary>
	/// Shows the in-game help animation once, when the first countdown ends; Daoju_savedate_load
	/// stores in PlayerPrefs that it has been used.
	/// </summary>
	private bool isshowhelp = true;
	//声音
	public AudioSource asMenuBG;	
	public AudioSource asGameBG;
	public AudioSource asOpenBoxBG;
	public AudioSource asCiTieBG;
	public AudioSource asReloadBG;
	public AudioSource asZombieBG;
	public AudioSource asEatCoinBG;
	public AudioSource asSpeedUpBG;
	
	public AudioClip acBoss;
	public AudioClip acD1;
	public AudioClip acD2;
	public AudioClip acBomb_2;
	public AudioClip acA_1;
	public AudioClip acA_2;
	public AudioClip acA_4;
	public AudioClip acB2;
	public AudioClip acGunShouQiang;
	public AudioClip acGunJiQiang;
	public AudioClip acGunLieQiang;
	public AudioClip acUP;
	public AudioClip acButton;
	
	public AudioClip acJump;
	public AudioClip acMove;
	public AudioClip acDown;
	public AudioClip acLand;
	public AudioClip acEatHamber;
	public AudioClip acEatBigHamber;
	public AudioClip acEatUntiles;
	
	public AudioClip acNPC1;
	public AudioClip acNPC2;
	public AudioClip acNPC3;
	
	public AudioClip acOpenBox;
	public AudioClip acGameOver;
	public AudioClip acLandMark;
	
	
	#region 道具全局变量声明
	/// <summary>
	/// Per gun id: best distance needed to unlock, the Gun_collect value that counts as owned, and
	/// coin price. UI_Play_buyGunClick only sells guns with a price above 0, so gun 0 is never sold
	/// and relies on starting as owned.
	/// </summary>
	[HideInInspector]
	//解锁距离, 已拥有标记, 价格
	private int[][] Gun_GetData ={
		new int[]{ 0, 1, 0},
		new int[]{ 0, 1, 3000},
		new int[]{ 4000, 1, 10000},
		new int[]{ 5000, 1, 20000},
		new int[]{ 7000, 1, 50000},
		new int[]{ 8000, 1, 100000},
	};
	
	//加分道具等级
	internal int Daoju_level_bighamber =0;
	//磁铁道具等级
	internal int Daoju_level_citie =0;
	//加速道具等级
	internal int Daoju_level_speed = 1;
	//复活卡的复活次数
	internal int Daoju_rebirth =0;
	//初始加速卡数量
	internal int Daoju_startspeed1 = 0;
	//初始加速卡数量
	internal int Daoju_startspeed2 = 0;
	//人物体型
	internal int Daoju_playerinfo = 0;
	//人物购买信息
	public int[] Player_buyinfo = new int[]{ 1, 0, 0 };
	/// <summary>
	/// Upgrade level per stat and gun. Row 0 is ammo, 1 damage, 2 reload, 3 fire interval; the
	/// column is the gun id. Each level indexes that gun's row in Gun_ZiDan, Gun_ShangHai,
	/// Gun_Reload or Gun_GongShu, so it must stay below that row's length.
	/// </summary>
	private int[][] Gun_Level = new int[][]{
		new int[7],//子弹量
		new int[7],//伤害
		new int[7],//换弹
		new int[7],//射速
	};
	/// <summary>
	/// Owned flag per gun id, 1 meaning owned. Gun 0 starts owned, and Gun_loadData uses the same
	/// default when nothing is saved.
	/// </summary>
	private int[] Gun_collect = new int[]{
		1,
		0,
		0,
		0,
		0,
		0,
		0,
		0,
	};
	
	//道具价格与数值
	internal int[] Daoju_bighamber_hambers = { 100, 500, 1800, 6000, 20000 };
	internal int[] Daoju_bighamber_value = { 50, 100, 200, 400, 800 };
	internal int[] Daoju_citie_hambers = { 200, 600, 2800, 7000, 30000 };
	/// <summary>
	/// Magnet duration in seconds for each level. startCitie reads entry level - 1, so level 2
	/// lasts 7 s and level 0 means no magnet.
	/// </summary>
	internal int[] Daoju_citie_value = { 5, 7, 10, 14, 19 };
	internal int[] Daoju_speed_hambers = { 1500, 3500, 6500, 30000, 100000 };
	/// <summary>
	/// Speed boost duration in seconds for each level. startSpeed reads entry level - 1, so level 1
	/// lasts 7.5 s.
	/// </summary>
	internal float[] Daoju_speed_value = { 7.5f, 9.5f, 11.5f, 14.5f, 18.5f };
	/// <summary>
	/// Durations in seconds of the two start-boost cards, used by StartSpeed1 and StartSpeed2.
	/// </summary>
	internal int[] Daoju_startspeedtime = { 10, 30 };
	internal int Daoju_boxhambers = 250;
	/// <summary>
	/// Coins granted. Indices 1 to 3 go with the purchased product at the same index in
	/// Money_ProductsID, and index 4 is the one-time share reward.
	/// </summary>
	internal int[] Daoju_moneyhambers = { 5000, 1500, 18000, 200000, 2500 };
	//内购商品id
	internal string[] Money_ProductsID = {
		"com.lorvelin.cityrun3d2.gold0",
		"com.lorvelin.cityrun3d2.gold1",
		"com.lorvelin.cityrun3d2.gold2",
		"com.lorvelin.cityrun3d2.gold3"
	};
	#endregion// 道具全局变量声明
	#region UI Game 页面全局变量声明
	//成绩/
	internal float GameDistance;
	//当前Coin数量
	internal int GameHambers;
	//记录过去总钱数
	internal int TotalHambers;
	//本局开始前的总钱数
	internal int TotalHambersOld = 500000;
	//记录装
	internal int GameBoxs;
	#endregion// 记分全局变量声明
	#region 记录全局变量声明
	//上局游戏的分数
	private int HighestScore_lastdistance;
	private int HighestScore_lasthamber;
	//最高纪录分数
	private int HighestScore_maxdistance = 10000;
	private int HighestScore_maxhamber;
	#endregion// 记录全局变量声明
	#endregion// 全局变量
	

	
	
	#region store商店时移动人物全局变量声明
	int UI_OPenBox_OpenID = -1;
	
	#endregion// store商店时移动人物全局变量声明
	
	
	
	#region 加速闪烁全局变量
	
	//加速结束前闪烁
	private bool speed_isblank = false;
	/// <summary>
	/// Once speed_daoju_timer drops below speeddaoju_blankstart_time, the body and coll_max_
	/// renderers toggle every speeddaoju_blank_time seconds. With 2.5 and 0.2 that is about 12
	/// toggles before the boost ends.
	/// </summary>
	private float speed_blank_timer =0.0f;
	internal float speeddaoju_blankstart_time =2.5f;
	private float speeddaoju_blank_time =0.2f;
	
	#endregion// speed全局变量声明
	
	#region 复活卡系统
	
	public UIImageButton rebirthbutton;
	
	//已经复活的次数
	internal int rebirth_times =0;
	
	#endregion// 复活卡系统
	
	#region 1快速开始的加速卡全局变量声明
	//1快速开始的加速卡Button
	public UIImageButton startspeed1;
	//2快速开始的加速卡Button
	public UIImageButton startspeed2;
	//2快速开始的加速卡Timer
	private float StartSpeed_timer =0;
	#endregion// speed全局变量声明
	
	#region store金币购买全局变量声明
	#region Android store金币购买全局变量声明
	
	//等待toshop调用中
	private bool Money_isBuyProcessing = false;
	//等待按钮
	public UIPanel UI_load;
	/// <summary>
	/// Startup loading panel. Awake shows it, and LateUpdate keeps it up for the first five frames,
	/// then hides it.
	/// </summary>
	public UIPanel UI_load_ini;
	public Transform pickupani;
	
	//是否已经分享过
	private bool isHaveShared =false;
	//分享的显示
	public GameObject UI_Money_sharebutton;
	//NoAD的显示
	public GameObject UI_Money_removead;
	
	public GameObject UI_Money_1;
	public GameObject UI_Money_20;
	public GameObject UI_Money_100;
	/// <summary>
	/// Makes sure checkMoneyUI moves the three coin-pack widgets up by 120 only once, however often
	/// the store is opened.
	/// </summary>
	private bool checkMoneyUI_ischecked =false;
	#endregion// Android store金币购买全局变量声明
	#endregion// store金币购买全局变量声明
	#region 游戏中UI界面使用变量
	public UISprite UI_GAME_IPAD1024;
	public UISprite UI_GAME_IPHONE960;
	#endregion// 游戏中UI界面使用
	#region 游戏中动画界面变量
	public GameObject UI_Game_BreakRecord_Ani;
	public GameObject UI_Game_BreakThrough_Ani;
	public UILabel UI_Game_BreakThrough_Label;
	/// <summary>
	/// 0 until the 500 m notice has shown. After that, a value of n means the next notice comes at
	/// n * 1000 m.
	/// </summary>
	private int UI_Game_BreakThrough_iState =0;
	private bool UI_Game_BreakRecord_isShowed =false;
	#endregion// 游戏中UI界面使用变量
	#region 着色器变量声明
	
	//着色器
	public Material player_speedmat;
	//速度着色器飞行效果
	public Transform speed_effect;
	#endregion// 着色器全局变量声明
	#region 静态接口
	//静态对象
	internal static PlayerControls player;
	#endregion// 静态接口
	#region 游戏运行控制接口
	//选择人物身高
	public void SelectPlayer(int id){
		// Hides all three character models, shows the chosen one, records the choice in
		// Daoju_playerinfo for saving, and points the active gun prefab arrays at that character's
		// set. id must be 0, 1 or 2, the indices used for player_gameobjs here.
		for(int i=0;i<3;i++){
			NGUITools.SetActive(player_gameobjs[i], false);
		}
		player_id = id;
		Daoju_playerinfo = id;
		NGUITools.SetActive(player_gameobjs[player_id], true);
		switch(player_id){
		case 0:
			Gun_normalPrefabs = Gun_normalPrefabs1;
			Gun_QiangHuo = Gun_QiangHuo1;
			Gun_shotPrefabs = Gun_shotPrefabs1;
			break;
		case 1:
			Gun_normalPrefabs = Gun_normalPrefabs2;
			Gun_QiangHuo = Gun_QiangHuo2;
			Gun_shotPrefabs = Gun_shotPrefabs2;
			break;
		case 2:
			Gun_normalPrefabs = Gun_normalPrefabs3;
			Gun_QiangHuo = Gun_QiangHuo3;
			Gun_shotPrefabs = Gun_shotPrefabs3;
			break;
		}
	}
	//开始购买物品
	public void Money_StartBuy(int id){
		// Starts buying Money_ProductsID[id]. The StoreKit path shows the loading panel and sets
		// Money_isBuyProcessing, so UI_Update hides the panel once StoreKitBinding stops
		// processing. Non-iOS builds without the Amazon flag call Android billing instead. Coins
		// are granted only later, in Money_EndBuy.
		if (StoreKitBinding.canMakePayments())
		{
			StoreKitBinding.purchaseProduct(Money_ProductsID[id], 1 );
			Money_isBuyProcessing =true;
			NGUITools.SetActive(UI_load.gameObject, true);
		}
		if(!isiOS && !Android_isAmazon){
			IABAndroid.purchaseProduct(Money_ProductsID[id]);
		}
	}
	//结束购买物品
	public void Money_EndBuy(string id){
		// Purchase completion, matched by product id string. Only ids equal to entries 1, 2 or 3
		// add coins, each adding Daoju_moneyhambers at that index to both totals. Both must change
		// because UI_Update rebuilds TotalHambers from TotalHambersOld every frame. The save right
		// after keeps the credit across a restart.
		NGUITools.SetActive(UI_load.gameObject, false);
		
		if(id.Equals(Money_ProductsID[1])){
			TotalHambersOld += Daoju_moneyhambers[1];
			TotalHambers += Daoju_moneyhambers[1];
			Daoju_savedate_save();
		}else if(id.Equals(Money_ProductsID[2])){
			TotalHambersOld += Daoju_moneyhambers[2];
			TotalHambers += Daoju_moneyhambers[2];
			Daoju_savedate_save();
		}else if(id.Equals(Money_ProductsID[3])){
			TotalHambersOld += Daoju_moneyhambers[3];
			TotalHambers += Daoju_moneyhambers[3];
			Daoju_savedate_save();
		}
	}
	//开始share
	public void share(bool isGetHambers){
		// On iOS this opens the share sheet. With isGetHambers it also grants 2500 coins to both
		// totals, stores isHaveShared and hides the share button so the reward cannot be taken
		// again. Other platforms show the Tapjoy offer wall instead.
		if(isiOS){
			StoreKitBinding.share();
			if(isGetHambers){
				TotalHambersOld += Daoju_moneyhambers[4];
				TotalHambers += Daoju_moneyhambers[4];
				Daoju_savedate_save();
				isHaveShared = true;
				PlayerPrefs.SetInt("isHaveShared", isHaveShared ? 1: 0);
				NGUITools.SetActive(UI_Money_sharebutton, false);
			}
		}else{
			TapjoyPlugin.ShowOffers();
		}
	}
	#endregion// 游戏运行控制接口
	#region 自身控制
	#region 转台参数变量
	//人物左右活动范围
	internal float MovementLimits = 12;
	#region 飞行参数
	internal float flyupspeed = 60;
	internal float flyzspeed = 50;
	internal float flyg_up = 30;
	internal float flyg_down = 30;
	#endregion// 飞行参数
	#endregion// 转台参数变量
	#region 特效参数变量
	//尘土特效
	public Transform SmokeEffect;
	//生成的尘土特效
	private Transform SmokeEffectCopy;
	//拖尾
	public Transform TrailEffect;
	#endregion// 特效参数变量
	#region 世界坐标参数变量
	
	//起始位置
	internal Vector3 InitPos;
	#endregion// 世界坐标参数变量
	#region 对象
	#region 角色模型
	
	//角色多模型
	public Transform[] player_body;
	public Transform[] player_head;
	
	//角色ani动画
	public Animation[] playeranimation;
	#endregion// 角色模型
	#region 材质
	public Material[] player_normalmat;
	#endregion// 材质
	#region 动画
	public GameObject[] player_gameobjs;
	#endregion// 动画
	#region 其他对象
	public PlatformCreator platformcreator;
	//磁铁特效d对象（由多个小对象组成）
	public Transform citie_effect;
	#endregion// 其他对象
	#region 资源对象
	//暂停前的重力与速度
	private Vector3 pause_g,pause_v;
	//开始时的重力
	private Vector3 start_g;
	//空中汉堡的预置
	public Transform[] kongzhonghanbao;
	#endregion// 资源对象
	#endregion// 对象
	#region 操作参数变量
	//为0时才能操作。为1就起飞。为2就往下了。
	internal int JumpState = 0;
	//是否飞行！一般用于飞行
	internal bool isFly = false;
	internal float flyendzpos = 0;
	internal float flyendplatformindex = 0;
	#endregion// 操作参数变量
	#region 速度参数变量
	//速度
	internal float Speed;
	internal Transform SpeedEffect;
	//左右移动距离
	public float LEFTRIGHT =2.75f;
	public float LEFTRIGHT_HEIGHT =0.2f;
	#endregion// 速度参数变量
	#region ui参数变量
	//当前停止状态
	internal bool isPause;
	#endregion// ui参数变量
	#endregion// 自身控制
	
	#region 启动
	/// <summary>
	/// Publishes this instance as the static player before any Start runs, passes the LeTang flag
	/// to StoreKitBinding, starts Game Center sign-in, and shows the startup loading panel.
	/// </summary>
	void Awake()
	{
		StoreKitBinding.isLeTang = Android_isLeTang;
		
		player = this;
		GameCenterBinding.authenticateLocalPlayer();
		
		NGUITools.SetActive(UI_load_ini.gameObject, true);
	}
	
	// Use this for initialization
	void Start () {
		
		// Caches the first character's gun prefab arrays before Daoju_savedate_load calls
		// SelectPlayer. SelectPlayer replaces Gun_shotPrefabs and the others with per-character
		// arrays, and these cached copies are what SelectPlayer(0) restores.
		Gun_shotPrefabs1 = Gun_shotPrefabs;
		Gun_normalPrefabs1 = Gun_normalPrefabs;
		Gun_QiangHuo1 = Gun_QiangHuo;
		
		PlatformCreator = GameObject.FindWithTag("PlatformCreator");
		//原始位置
		InitPos = transform.position;
		//原始重力
		start_g = Physics.gravity;
		//默认动画
		playeranimation[player_id].CrossFade("move");
		
		// Applies the saved sound setting, then either loads saved progress or writes the current
		// defaults, and selects the saved character.
		checkSoundOn();
		Daoju_savedate_load();
		
		// Joins all product ids with commas so they go out in one product-data request; four ids
		// become a single string with three commas.
		string product_strs = Money_ProductsID[0];
		for(int i=1;i< Money_ProductsID.Length; i++){
			product_strs = product_strs + "," + Money_ProductsID[i];
		}
		StoreKitBinding.requestProductData( product_strs );
		
		UI_Start();
		Android_Start();
		
		
		// Without isLoadLevelHambers, the inspector gun levels and owned flags are written over
		// anything saved and the upgrade help is turned back on. Otherwise the saved equipped gun,
		// levels and owned flags are read. Gun_selectID then fills the magazine and rebuilds the
		// ammo icons for the current gun.
		if(!isLoadLevelHambers){
			Gun_saveData();
			PlayerPrefs.SetInt("isshowhelp2", 1);
		}else{
			Gun_loadData();
		}
		Gun_selectID(Gun_iCurID);
	}
	#region 声音
	/// <summary>
	/// Applies the soundon preference (default 1, on) by setting every music and effect AudioSource
	/// to volume 1 or 0. One-shot clips play through these same sources, so they are muted too.
	/// </summary>
	public void checkSoundOn(){
		if(PlayerPrefs.GetInt("soundon", 1) == 1){
			asCiTieBG.volume = 1;
			asGameBG.volume = 1;
			asMenuBG.volume = 1;
			asOpenBoxBG.volume = 1;

			asCiTieBG.volume = 1;
			asReloadBG.volume = 1;
			asZombieBG.volume = 1;
			
			asEatCoinBG.volume = 1;
			asSpeedUpBG.volume = 1;
			// set the music volume to max 
		}else{
			asCiTieBG.volume = 0;
			asGameBG.volume = 0;
			asMenuBG.volume = 0;
			asOpenBoxBG.volume = 0;
			
			asCiTieBG.volume = 0;
			asReloadBG.volume = 0;
			asZombieBG.volume = 0;
			
			asEatCoinBG.volume = 0;
			asSpeedUpBG.volume = 0;
			// mute the music 
		}
	}
	//声音按钮
	public void UI_MainMenu_soundClick(){
		// Flips the stored soundon value between 1 and 0, then applies it at once.
		PlayerPrefs.SetInt("soundon", PlayerPrefs.GetInt("soundon", 1) == 1 ? 0 : 1);
		checkSoundOn();
	}
	#endregion// 声音
	
	#endregion// 启动
	
	//左右移动状态：0无 1左 2右
	public int getPlayerAniLeftRight(){
		// Reduces the animation state to a side: states 2 and 6 (right, or jumping right) return
		// 2, states 1 and 5 return 1, and every other state returns 0.
		if(PlayerAnimation_iState == 2 || PlayerAnimation_iState == 6){
			return 2;
		}
		if(PlayerAnimation_iState == 1 || PlayerAnimation_iState == 5){
			return 1;
		}
		return 0;
	}
	
	//播放人物动画
	public void PlayAnimation(string ani){
		// Crossfades the current character's Animation to the named clip.
		playeranimation[player_id].CrossFade(ani);
	}
	
	//得到高度
	private float lastgroundheight =0;
	/// <summary>
	/// Casts a ray straight down from y = 100 at (x, z), hitting layer 12 only, and returns the hit
	/// height. On a miss, for example over a gap, it returns the last height any caller got, kept
	/// in the shared lastgroundheight, so the camera and boss hold their level instead of dropping.
	/// </summary>
	public float getGroundHeight(float x, float z){
		//从游戏平面开始射线，得到高度
		Vector3 pos = new Vector3(x, 100, z);
		Vector3 direction = new Vector3(0,-1,0);
		
		RaycastHit hit;
		
		// Bit mask for layer 12 alone: 1 << 12 = 4096.
		int layermask = 1 << 12;

		if( Physics.Raycast(pos, direction, out hit, Mathf.Infinity, layermask) ){
			lastgroundheight = hit.point.y;
			return hit.point.y;
		}
		return lastgroundheight;
	}
	
	/// <summary>
	/// Counts down the first five LateUpdate frames, during which the startup loading panel is
	/// forced on.
	/// </summary>
	int loadint_timer =5;
	//相机更新
	void LateUpdate () {
		
		if(loadint_timer > 0){
			loadint_timer--;
			Debug.Log("loadint_timer:"+loadint_timer);
			NGUITools.SetActive(UI_load_ini.gameObject, true);
		}else{
			NGUITools.SetActive(UI_load_ini.gameObject, false);
		}
		
		// Only the game and main-menu screens move MainCamera here; other screens leave it
		// wherever their own code put it.
		switch(UI_curState)
		{
		case UI_STATE_GAME:
		{
			#region GAME
			//相机跟踪
			if(UI_GAME_321_starttimer > 3)
				{
					//主相机视角
					float y = getGroundHeight(transform.position.x,  PlayerControls.flycamera_z);
					//主相机视角
					Vector3 mainpos  = MainCameraLastPos + (new Vector3( transform.position.x, y + PlayerControls.flycamera_y, PlayerControls.flycamera_z) - MainCameraLastPos) * 0.3f;
					// MainCamera moves 30% of the way toward a point flycamera_y above the ground
					// sampled at z = flycamera_z, and its x then snaps to the player's, so only
					// height and depth are smoothed. Example: last y 3, target y 5 gives 3 + (5 -
					// 3) * 0.3 = 3.6 this frame.
					mainpos = new Vector3( transform.position.x, mainpos.y, mainpos.z);
					MainCameraLastPos = mainpos;
					MainCamera.position  = mainpos;
					
					// Look-at target: ground + camera_y_1, raised by a quarter of the player's
					// height above the ground ((2.5 - 2) / 2 = 0.25) and smoothed the same way.
					// Example: ground 0 with the player 4 above it aims at y 2 + 4 * 0.25 = 3.
					mainpos  = MainCameraLastPos2 + (new Vector3( transform.position.x, y + PlayerControls.camera_y_1 + (transform.position.y-y) * (PlayerControls.camera_y_2 - PlayerControls.camera_y_1)/PlayerControls.camera_y_3, transform.position.z) - MainCameraLastPos2) * 0.3f;
					mainpos = new Vector3( transform.position.x, mainpos.y, mainpos.z);
					MainCameraLastPos2 = mainpos;
					MainCamera.LookAt(mainpos);
				}
				else if(!isPause){
					// During the countdown, unless paused, the secondary camera is held at a fixed
					// local offset and tilt, and MainCamera is not moved.
					MainCamera2.transform.localPosition = new Vector3(0, 3, -7);
					MainCamera2.transform.localEulerAngles = new Vector3(8, 0, 0);
				}
			}
			break;
			#endregion// GAME
		case UI_STATE_MAINMENU:
			#region MAINMENU
			// On the main menu the camera stands 4.22 in front of the player and 1.61 up, turned
			// 180 degrees to face back at the character.
			MainCamera.position = new Vector3(transform.position.x, transform.position.y+1.61f, transform.position.z+ 4.22f);
			MainCamera.localEulerAngles = new Vector3(11, 180, 0);
			#endregion// MAINMENU
			break;
		}
	}
	
	//相机回归初始坐标
	private void CameraReset(){
		// Puts the cameras exactly on the targets LateUpdate aims for and stores them as the
		// smoothing memory, so the first game frame does not glide in from an old position.
		MainCameraLastPos = new Vector3(0, flycamera_y, flycamera_z);
		MainCameraLastPos2 = new Vector3(0, camera_y_1, 0 );
		
		//主相机视角
		float y = getGroundHeight(transform.position.x, PlayerControls.flycamera_z);
		//主相机视角
		Vector3 mainpos  = new Vector3( transform.position.x , y + PlayerControls.flycamera_y, PlayerControls.flycamera_z) ;
		MainCameraLastPos = mainpos;
		MainCamera.position  = mainpos;
		
		mainpos  = new Vector3( transform.position.x, y + PlayerControls.camera_y_1 + (transform.position.y-y) * (PlayerControls.camera_y_2 - PlayerControls.camera_y_1)/PlayerControls.camera_y_3, transform.position.z);
		MainCameraLastPos2 = mainpos;
		MainCamera.LookAt(mainpos);
	}
	
	/// <summary>
	/// Starts a flight requested by the fly trigger. It turns the collider off so the climb passes
	/// through obstacles, sets vertical speed flyupspeed under gravity flyg_down, and spawns a coin
	/// arc along the path. With 60 and 30 the flight lasts 60/30 + 60/30 = 4 s, so flyendzpos = 50
	/// * 4 = 200. GameUpdate turns the collider back on once the player starts falling.
	/// </summary>
	private void fly(){
		Debug.Log("fly========================");
		collider.enabled = false;
		
		if(TrailEffect != null){
			TrailEffect.gameObject.active = true;
		}

		//人物动
		playeranimation[player_id].CrossFade("Fly");
		//状态
		isFly = true;
		JumpState = 0;
		// 0.5 * a * t * t = vy * t - 0.5 * g * t * t
		flyendzpos = flyzspeed * (flyupspeed/flyg_down + flyupspeed/flyg_down);
		// Turns the landing distance into a platform index counted from the newest platform copy:
		// (200 - 25 - z) / 50 with comlength 50.
		flyendplatformindex = (flyendzpos - comlength/2 - this.PlatformCreator.GetComponent<PlatformCreator>().NewPlatformCopy.position.z)/(comlength);
		
		rigidbody.velocity = new Vector3(rigidbody.velocity.x , flyupspeed, rigidbody.velocity.z);
		//开始下降行进
		Physics.gravity = new Vector3(0, -flyg_down, 0);
		//取消中断
		isNeedFly = false;
		
		//起飞后储存坐标
		transform.position = new Vector3(transform.position.x, 0, transform.position.z);
		
		//产生空中汉堡
		Component copy = Instantiate(  kongzhonghanbao[ Random.Range(0, kongzhonghanbao.Length)] , new Vector3(0, 0, 100) , Quaternion.identity ) as Component;
		Transform trans = copy.GetComponent("Transform") as Transform;
		Quaternion q = Quaternion.identity;
		q.eulerAngles = new Vector3(0, 0, 0);
		trans.transform.localRotation = q;
		
		// Lifts every transform in the spawned group onto the flight curve. The group sits at z =
		// 100, so a child at local z is reached after t = (100 + z) / flyzspeed and gets height
		// 60t - 15t². Example: z 0 gives t 2 and y 60, the top of the arc; z 100 gives t 4 and y
		// 0. The group root is in the list too: its z of 100 gives y 0, and it also receives a
		// gem.
		Transform[] trans_all = trans.GetComponentsInChildren<Transform>();
		foreach( Transform trans1 in trans_all){
			float x = trans1.localPosition.x;
			float z = trans1.localPosition.z;
			float t = (100 + z)/flyzspeed;
			float y = flyupspeed * t - 0.5f * flyg_down * t*t;
			trans1.localPosition = new Vector3(x, y, z);
			
			// Attaches a random gem prefab with random rotation at the centre of each transform in
			// the arc.
			Transform gem = Instantiate(Gem[Random.Range(0,Gem.Length)] , Vector3.zero, Random.rotation) as Transform;
			gem.transform.parent = trans1.transform;
			gem.transform.localPosition = new Vector3(0,0,0);
		}
	}
	
	
	
	/// <summary>
	/// Turns every coll_max_ object under the platform creator on or off, inactive ones included
	/// because of the true argument, together with its collider. Only objects that exist at the
	/// moment of the call change.
	/// </summary>
	private void setPlatformSpeedEffect(bool enable){
		Component[] transforms = platformcreator.GetComponentsInChildren<Transform>(true);
		foreach( Transform trans in transforms){
			if(trans.name.StartsWith("coll_max_")){
				trans.gameObject.collider.enabled = enable;
				trans.gameObject.SetActive(enable);
			}
		}
	}
	/// <summary>
	/// Shows or hides only the renderers of the coll_max_ objects, leaving colliders and active
	/// state alone, so the end-of-boost blink does not change collisions.
	/// </summary>
	private void setPlatformSpeedEffectVisable(bool enable){
		Component[] transforms = platformcreator.GetComponentsInChildren<Transform>(true);
		foreach( Transform trans in transforms){
			if(trans.name.StartsWith("coll_max_")){
				if(trans.renderer != null){
					trans.renderer.enabled = enable;
				}
			}
		}
	}
	
	//加速道具回合控制
	public void startSpeed(){
		// Starts the speed boost for the current speed level; level 0 does nothing. stopSpeed runs
		// first, so a boost taken during another one resets the blink and restarts the timer
		// instead of adding to it. Example: level 1 sets the timer to Daoju_speed_value[0] = 7.5
		// s.
		if(Daoju_level_speed <= 0){
			return;
		}
		stopSpeed();
		speed_daoju_timer =Daoju_speed_value[Daoju_level_speed - 1];
		player_body[player_id].renderer.material = player_speedmat;
		player_head[player_id].renderer.material = player_speedmat;
		speed_effect.gameObject.active = true;
		
		
		
		speed_isblank = false;
		speed_blank_timer =speeddaoju_blank_time;
		
		setPlatformSpeedEffect(true);
		setPlatformSpeedEffectVisable(true);
		
		asSpeedUpBG.Play();
	}
	/// <summary>
	/// Restores the normal material and visible body, hides the speed effect, disables the
	/// coll_max_ objects and pauses the boost sound. playerReset also calls this, so it must work
	/// when no boost is running.
	/// </summary>
	public void stopSpeed(){
		player_body[player_id].renderer.material = player_normalmat[player_id];
		player_head[player_id].renderer.material = player_normalmat[player_id];
		speed_effect.gameObject.active = false;
		
		speed_isblank = false;
		speed_blank_timer =speeddaoju_blank_time;
		player_body[player_id].renderer.enabled = true;
		player_head[player_id].renderer.enabled = true;
		
		setPlatformSpeedEffectVisable(false);
		setPlatformSpeedEffect(false);
		
		asSpeedUpBG.Pause();
	}
	/// <summary>
	/// The timer rests at -1 when no boost runs. PlayerAniGotoBanState uses this check to ignore
	/// obstacle hits while boosted.
	/// </summary>
	public bool isSpeed(){
		return speed_daoju_timer > 0;
	}
	
	/// <summary>
	/// True only on the game screen once the 3-2-1 countdown has reached 3.
	/// </summary>
	public bool isNormalGame(){
		if(UI_curState !=  UI_STATE_GAME){
			return false;
		}
		return UI_GAME_321_starttimer >= 3;
	}
	
	//磁铁道具回合控制
	public void startCitie(){
		// Starts the magnet for the current level, lasting Daoju_citie_value[level - 1] seconds
		// (level 2 gives 7 s); level 0 does nothing. It resets first and then activates every
		// object under citie_effect, inactive ones included.
		if(Daoju_level_citie <= 0){
			return;
		}
		stopCitie();
		citie_daoju_timer = Daoju_citie_value[Daoju_level_citie - 1];
		Transform[] trans = citie_effect.GetComponentsInChildren<Transform>(true);
		foreach( Transform tran in trans){
			tran.gameObject.active = true;
		}
		asCiTieBG.Play();
	}
	/// <summary>
	/// Deactivates every object under citie_effect and pauses the magnet loop. PlayerDead and
	/// playerReset call it whether or not a magnet is running.
	/// </summary>
	public void stopCitie(){
		Transform[] trans = citie_effect.GetComponentsInChildren<Transform>(true);
		foreach( Transform tran in trans){
			tran.gameObject.active = false;
		}
		asCiTieBG.Pause();
	}
	public bool isCitie(){
		return citie_daoju_timer > 0;
	}
	
	
	//非固定帧数，一般处理Updata（内部处理时间）
	void Update () {
		
		// Off-phone builds are capped at 30 frames per second, checked every frame.
		if(!isPhone){
			Application.targetFrameRate = 30;
		}
		
		// Platforms are stepped every frame on every screen, before the screen switch.
		TransformPlatforms();
		
		#region game
		switch(UI_curState)
		{
		case UI_STATE_GAME:
			GameUpdate();
			UI_Update();
			UI_Game_BreakAni_Update();
			break;
		case UI_STATE_MAINMENU:
			UI_Update();
			
			// On the main menu the player is held at the origin every frame.
			transform.position = Vector3.zero;
			break;
		case UI_STATE_HELP:
		case UI_STATE_PAUSE:
		case UI_STATE_STORE_HAMBER:
		case UI_STATE_STORE_MONEY:
		case UI_STATE_SCORE_END:
			UI_Update();
			// Overlay screens zero gravity and velocity every frame so the body cannot drift.
			// gotoPause saved the earlier values before this started.
			Physics.gravity = Vector3.zero;
			rigidbody.velocity = Vector3.zero;
			break;
		case UI_STATE_PLAY:
			UI_Play_Update();
			break;
		case UI_STATE_VIEWGUN:
			break;
		case UI_STATE_OPENBOX:
			UI_OpenBox_Update();
			break;
		case UI_STATE_CITYANI:
			UI_CITYANI_Update();
			break;
		}
		#endregion// Game
	}
	/// <summary>
	/// GameUpdate plays camera_bomb while this time counts down and resets the camera once it runs
	/// out.
	/// </summary>
	public void startCameraBoom(float time){
		CameraBoom_time = time;
	}
	
	#region Boss
	/// <summary>
	/// Moves the boss one step on an obstacle hit or when a fresh countdown ends. From resting (0)
	/// it starts approaching with a roar and a camera shake. While it waits close behind (2) it
	/// starts the lunge that kills (3). In other states the call changes nothing.
	/// </summary>
	private void startBoss(){
		switch(Boss_iState)
		{
		case 0:
			Boss_iState = 1;
			bosstime = 0;
			asGameBG.PlayOneShot(acBoss);
			startCameraBoom(CAMERA_BOOM_TIME);
			break;
		case 1:
			break;
		case 2:
			Boss_iState = 3;
			bosstime = 0;
			break;
		case 3:
			break;
		}
		
	}
	/// <summary>
	/// Boss z positions and phase times: rest at z -7, close at z -2, approach and retreat take 1 s
	/// each, the lunge takes 0.1 s, and the boss waits up to 5 s close behind before retreating.
	/// </summary>
	private float BOSS_TIME=5.0f;
	private float BOSS_MOVE_TIME1 =1;
	private float BOSS_MOVE_TIME2 =0.1f;
	private float BOSS_MOVE_POS1 = -7;
	private float BOSS_MOVE_POS2 = -2;
	/// <summary>
	/// Seconds spent in the current boss phase; reset to 0 at each phase change.
	/// </summary>
	float bosstime = 0;
	/// <summary>
	/// Boss phase: 0 resting, 1 approaching, 2 waiting close, 3 lunging, 4 retreating, 5 at the
	/// player after the bite.
	/// </summary>
	int Boss_iState = 0;
	public GameObject BossGameObject;
	/// <summary>
	/// Set by BossCheckBite and cleared only by Boss_Reset. While it is set, rest and retreat turn
	/// into an approach and waiting turns straight into the lunge.
	/// </summary>
	private bool isBossBite =false;
	/// <summary>
	/// Smoothed boss x, carried between frames.
	/// </summary>
	private float BossLastPosX =0;
	/// <summary>
	/// Each frame works out the boss's z from its phase by linear interpolation (the local named y
	/// holds z) and moves it there. The value uses bosstime before this frame's increment. Example
	/// while approaching: bosstime 0.5 gives -7 + (-2 - -7) / 1 * 0.5 = -4.5.
	/// </summary>
	private void BossUpdate(){

		float y = BOSS_MOVE_POS1;
		switch(Boss_iState)
		{
		case 0:
			y = BOSS_MOVE_POS1;
			BossGameObject.animation.CrossFade("idle");
			if(isBossBite){
				Boss_iState = 1;
				bosstime = 0;
				asGameBG.PlayOneShot(acBoss);
			}
			break;
		case 1:
			y = BOSS_MOVE_POS1 + (BOSS_MOVE_POS2 - BOSS_MOVE_POS1) / BOSS_MOVE_TIME1 * bosstime;
			bosstime += Time.deltaTime;
			if(bosstime >= BOSS_MOVE_TIME1){
				Boss_iState =2;
				bosstime =0;
			}
			break;
		case 2:
			y = BOSS_MOVE_POS2;
			bosstime += Time.deltaTime;
			if(bosstime>=BOSS_TIME){
				Boss_iState = 4;
				bosstime =0;
			}
			if(isBossBite){
				Boss_iState = 3;
				bosstime =0;
			}
			break;
		case 3:
			// The lunge covers z -2 to 0 in 0.1 s, 20 units per second.
			y = BOSS_MOVE_POS2 + (0 - BOSS_MOVE_POS2) / BOSS_MOVE_TIME2 * bosstime;
			bosstime += Time.deltaTime;
			if(bosstime >= BOSS_MOVE_TIME2){
				// Kills only when no death countdown is already running, so an earlier death is
				// not restarted. The bite animation and sound play either way, and state 5 holds
				// the boss at z 0.
				if(needToDeadTime <=0){
					PlayerDead();
					PlayAnimation("death_f");
				}
				BossGameObject.animation.CrossFade("bite");
				asZombieBG.Play();
				bosstime = 0;
				Boss_iState =5;
			}
			break;
		case 4:
			y = BOSS_MOVE_POS2 + (BOSS_MOVE_POS1 - BOSS_MOVE_POS2) / BOSS_MOVE_TIME1 * bosstime;
			bosstime += Time.deltaTime;
			if(bosstime >=BOSS_MOVE_TIME1){
				Boss_iState = 0;
				bosstime =0;
			}
			if(isBossBite){
				Boss_iState = 1;
				bosstime = 0;
				asGameBG.PlayOneShot(acBoss);
			}
			break;
		case 5:
			y = 0;
			break;
		}
		
		// Boss x follows the player's x with 20% smoothing per frame. Height is the ground sampled
		// at x 0 and the boss's z.
		float x = BossLastPosX + (transform.position.x - BossLastPosX) * 0.2f;
		BossLastPosX = x;
		
		BossGameObject.transform.position = new Vector3(x, getGroundHeight(0, y), y);
	}
	public void BossCheckBite(){
		isBossBite = true;
	}
	/// <summary>
	/// Puts the boss back to resting at z -7, clears the bite flag and the camera shake, and resets
	/// its x smoothing. Called for a new game and after a revive.
	/// </summary>
	private void Boss_Reset(){
		NGUITools.SetActive(BossGameObject, true);
		bosstime = 0;
		Boss_iState =0;
		CameraBoom_time = 0;
		BossLastPosX = 0;
		BossGameObject.transform.position = new Vector3(0, getGroundHeight(0, BOSS_MOVE_POS1), BOSS_MOVE_POS1);
		BossGameObject.animation.CrossFade("idle");
		isBossBite = false;
	}
	
	#endregion// Boss
	
	#region 枪下载存储等级
	//枪等级
	//0指弹量1杀敌量2换弹时间3射击时间
	
	private void Gun_loadData(){
		// Reads the equipped gun, each Gun_Level cell under the key Gun_Level{stat}_{gun} (default
		// 0), and each Gun_collect flag under Gun_collect{i}, with gun 0 owned by default. These
		// keys must match Gun_saveData.
		Gun_iCurID = PlayerPrefs.GetInt("Gun_iCurID", 0);
		for(int i=0;i < Gun_Level.Length; i++){
			for(int j=0; j < Gun_Level[i].Length; j++){
				
				Gun_Level[i][j] = PlayerPrefs.GetInt("Gun_Level" + i + "_" + j, 0);
			}
		}
		for(int i=0;i< Gun_collect.Length; i++){
			Gun_collect[i] = PlayerPrefs.GetInt("Gun_collect"+i, i==0?1:0);
		}
	}
	
	/// <summary>
	/// Writes the equipped gun, every level cell and every owned flag under the same keys
	/// Gun_loadData reads.
	/// </summary>
	private void Gun_saveData(){
		PlayerPrefs.SetInt("Gun_iCurID", Gun_iCurID);
		for(int i=0;i < Gun_Level.Length; i++){
			for(int j=0; j < Gun_Level[i].Length; j++){
				
				PlayerPrefs.SetInt("Gun_Level" + i + "_" + j, Gun_Level[i][j]);
			}
		}
		for(int i=0;i< Gun_collect.Length; i++){
			PlayerPrefs.SetInt("Gun_collect"+i, Gun_collect[i]);
		}
	}
	
	#endregion// 枪等级
	#region 枪动画
	//切换枪
	private void Gun_selectID(int id){
		// Equips gun id. It clears the firing state and target, hides every gun model and muzzle
		// flash, shows the idle model, fills the magazine to the gun's capacity at its ammo level,
		// and rebuilds the ammo icons. Example: gun 3 at ammo level 2 gets Gun_ZiDan[3][2] = 11
		// rounds.
		Gun_iState = 0;
		Gun_lastShotZombie = null;
		for(int i=0;i<Gun_normalPrefabs.Length; i++){
			NGUITools.SetActive(Gun_normalPrefabs[i], false);
			NGUITools.SetActive(Gun_shotPrefabs[i], false);
			NGUITools.SetActive(Gun_QiangHuo[i], false);
		}
		switch(Gun_iState)
		{
		case 0:
			NGUITools.SetActive(Gun_normalPrefabs[id],true);
			break;
		case 1:
		case 2:
			NGUITools.SetActive(Gun_shotPrefabs[id],true);
			NGUITools.SetActive(Gun_QiangHuo[id],false);
			break;
		}
		Gun_iCurID = id;
		Gun_iCurZhiDan = Gun_ZiDan[Gun_iCurID][Gun_Level[0][Gun_iCurID]];
		
		Gun_ZhiDanUI_start();
	}
	
	//指弹个数
	private void Gun_ZhiDanUI_start(){
		// Rebuilds one ammo icon per round. It destroys the previous icons, then stacks prefab
		// copies under the ammo anchor 31 units apart starting at y 12. Example: 6 rounds puts
		// icons at y 12, 43, 74, 105, 136 and 167.
		if(Gun_ZhiDanUI_zhidans != null){
			for(int i=0;i < Gun_ZhiDanUI_zhidans.Length; i++){
				Destroy(Gun_ZhiDanUI_zhidans[i].gameObject);
			}
		}
		Gun_ZhiDanUI_zhidans = new UISprite[Gun_iCurZhiDan];
		for(int i=0;i < Gun_ZhiDanUI_zhidans.Length; i++){
				
			GameObject copy_go = (Instantiate( Gun_ZhiDanUI_preZhiDan , Vector3.zero, Quaternion.identity) as Transform).gameObject;
			copy_go.transform.parent = Gun_ZhiDanUI_trasZhiDan.transform;
			copy_go.transform.localPosition = new Vector3(20, 12 + i * 31, 0);
			copy_go.transform.localScale = new Vector3(116, 41, 1);
			copy_go.transform.localEulerAngles = new Vector3(0, 180,0);
				
			Gun_ZhiDanUI_zhidans[i] = copy_go.GetComponent<UISprite>();
		}
	}
	/// <summary>
	/// Gives the top Gun_iCurZhiDan icons sprite 4_2 and the rest 4_1. Example: 6 icons and 4
	/// rounds left give indices 2 to 5 sprite 4_2 and indices 0 and 1 sprite 4_1. The array must
	/// have been built by Gun_ZhiDanUI_start for the current capacity.
	/// </summary>
	private void Gun_ZhiDanUI_refresh(){
		for(int i=0;i < Gun_ZhiDanUI_zhidans.Length; i++){
			if(i > Gun_ZhiDanUI_zhidans.Length - Gun_iCurZhiDan - 1){
				Gun_ZhiDanUI_zhidans[i].spriteName = "4_2";
			}else{
				Gun_ZhiDanUI_zhidans[i].spriteName = "4_1";
			}
		}
	}
	
	/// <summary>
	/// Visuals and sound for one shot; nothing happens without a target. It shows the muzzle flash,
	/// spawns a fire-line copy at the flash, aims it at a point 1.5 above the target's origin and
	/// stretches its z scale to that distance. It then plays acGunShouQiang for guns 0 and 1,
	/// acGunJiQiang for 2 and 3, or acGunLieQiang for 4 and 5.
	/// </summary>
	private void Gun_showQianghuo(int id){
		
		if(Gun_lastShotZombie == null){
			return;
		}
		NGUITools.SetActive(Gun_QiangHuo[id],true);
		Vector3 pos = Gun_lastShotZombie.transform.position;
		
		Transform fireline = Instantiate( Gun_FireLine ) as Transform;
		fireline.position = Gun_QiangHuo[id].transform.position;
		
		fireline.LookAt(new Vector3(pos.x, pos.y+1.5f, pos.z));
		
		float far = Vector3.Distance(new Vector3(pos.x, pos.y + 1.5f, pos.z) , fireline.position);
		fireline.localScale = new Vector3(0.3f,0.3f,far);
		
		switch(id){
		case 0:
		case 1:
			asGameBG.PlayOneShot(acGunShouQiang);
			break;
		case 2:
		case 3:
			asGameBG.PlayOneShot(acGunJiQiang);
			break;
		case 4:
		case 5:
			asGameBG.PlayOneShot(acGunLieQiang);
			break;
		}
		
		
	}
	
	
	//枪状态机
	int GunGetState(){
		// Classifies the gun for the next frame. It returns 2 while a reload timer runs. It
		// returns 1 if the previous target, or failing that the first zombie in GunZombileList, is
		// inside 2 < z < 80 with |x - player x| < 2. Otherwise it returns 0 and clears the target.
		// The previous target is checked first, so the gun stays on one zombie while it remains in
		// range. Example: player at x 0, a zombie at x 1.5, z 30 qualifies; one at x 2.5 does not.
		if(Gun_reloadTime > 0){
			return 2;
		}
		
		if(Gun_lastShotZombie != null){
			
			Vector3 pos = Gun_lastShotZombie.transform.position;
			
			if(pos.z > Gun_ZombieShotZ2){
				if(pos.z < Gun_ZombieShotZ){
					float x = pos.x - transform.position.x;
					
					
					if ( Mathf.Abs(x) < Gun_ZombieShotX ){
						return 1;
					}
				}
			}
		}
		foreach( Zombie son in GunZombileList){
			Vector3 pos = son.transform.position;
			
			if(pos.z > Gun_ZombieShotZ2){
				if(pos.z < Gun_ZombieShotZ) {
					float x = pos.x - transform.position.x;
					
					
					if ( Mathf.Abs(x) < Gun_ZombieShotX ){
						Gun_lastShotZombie = son;
						return 1;
					}
				}
			}
		}
		Gun_lastShotZombie = null;
		return 0;
	}
	
	//枪状态机函数
	void GunUpdate(){
		// Runs once per game frame after the animation state is set. Timers count down first. Then
		// last frame's state acts: idle sets the first shot for half the fire interval; firing
		// shoots once the interval has passed and the runner is in plain run state 0, so not
		// mid-jump, mid-lane-change or ducking; reloading refills once its timer ends.
		if(Gun_reloadTime > 0){
			Gun_reloadTime -= Time.deltaTime;
		}
		if(Gun_shotTime > 0){
			Gun_shotTime -= Time.deltaTime;
		}
		switch(Gun_iState){
		case 0:
			// Example: gun 0 at fire level 0 has a 0.5 s interval, so a zombie that just came into
			// range is first shot after 0.25 s.
			Gun_shotTime = Gun_GongShu[Gun_iCurID][ Gun_Level[3][Gun_iCurID] ] * 0.5f;
			break;
		case 1:
			
			if(Gun_shotTime <= 0 && PlayerAnimation_iState == 0){
				Gun_showQianghuo( Gun_iCurID );
				
				if(Gun_lastShotZombie != null){
					// Damage is Gun_ShangHai at the gun's damage level, so gun 0 at level 0 deals
					// 1.5 per shot.
					Gun_lastShotZombie.GetShot( Gun_ShangHai[Gun_iCurID][ Gun_Level[1][Gun_iCurID] ] );
				}
				Gun_iCurZhiDan --;
				// An empty magazine starts a reload, and GunGetState turns the state to 2 at the
				// end of this update. Example: gun 0 at base levels fires 6 shots 0.5 s apart,
				// then reloads for Gun_Reload[0][0] = 0.9 s.
				if(Gun_iCurZhiDan <= 0){
					Gun_startReload();
				}else{
					Gun_shotTime = Gun_GongShu[Gun_iCurID][ Gun_Level[3][Gun_iCurID] ];
				}
				
				Gun_ZhiDanUI_refresh();
			}
			break;
		case 2:
			// When the reload finishes, capacity is refilled and a full interval is set, so the
			// first shot after a reload waits that full interval.
			if(Gun_reloadTime <= 0){
				Gun_shotTime = Gun_GongShu[Gun_iCurID][ Gun_Level[3][Gun_iCurID] ];
				Gun_iCurZhiDan = Gun_ZiDan[Gun_iCurID][ Gun_Level[0][Gun_iCurID] ];
				
				Gun_ZhiDanUI_refresh();
				asReloadBG.Pause();
			}
			break;
		}
		
		// The state is worked out last, so the next update acts on this frame's timers and zombie
		// positions.
		Gun_iState = GunGetState();
		
		// The health bar follows the target GunGetState just chose.
		BloodUpdate();
	}
	
	//开始重新装弹
	public void Gun_startReload(){
		// Starts or restarts a reload lasting Gun_Reload[gun][reload level] and plays the reload
		// sound. A plain tap also calls this even with rounds left, because the timer alone puts
		// the gun in state 2.
		Gun_reloadTime = Gun_Reload[Gun_iCurID][ Gun_Level[2][Gun_iCurID] ];
		asReloadBG.Play();
	}

	
	/// <summary>
	/// True when no listed zombie lies between z -1 and Gun_ZombieFar (82); an empty list also
	/// gives true. PlayerAnimationUpdate uses it to fall back to the plain run animation when
	/// nothing is near.
	/// </summary>
	private bool GunZombile_isFar(){
		foreach( Zombie son in GunZombileList){
			Vector3 pos = son.transform.position;
			
			if(pos.z < Gun_ZombieFar){
				if(pos.z > -1){ 
					return false;
				}
			}
		}
		return true;
	}
	
	#endregion// 枪动画
	#region 表现层 player animation
	//角色表现层函数
	private void PlayerAnimationUpdate(){
		// Per-frame character presentation, driven by PlayerAnimation_iState: 0 run, 1 and 2 lane
		// change left and right, 3 down, 4 jump, 5 and 6 jump with lane change, 7 obstacle hit.
		// The capsule is reset to full height each frame and only state 3 shrinks it. The idle gun
		// model is shown first and swapped for the shooting model whenever a gun pose applies.
		// GunUpdate runs at the end.
		CapsuleCollider capsule = gameObject.GetComponent<CapsuleCollider>();
		capsule.center = new Vector3(0, 0.85f, 0);
		capsule.height = 1.7f ;
		
		//换弹提示
		if(reload != null){
			NGUITools.SetActive(reload, Gun_iState == 2 ? true:false);
		}
			NGUITools.SetActive(Gun_normalPrefabs[Gun_iCurID],true);
			NGUITools.SetActive(Gun_shotPrefabs[Gun_iCurID],false);
		switch(PlayerAnimation_iState ){
		case 0:
			
			// Footstep one-shot every 0.33 to 0.36 s while running.
			acMove_Timer -=Time.deltaTime;
			if(acMove_Timer < 0){
				asGameBG.PlayOneShot(acMove);
				acMove_Timer = Random.Range(MOVE_SOUND_TIME1, MOVE_SOUND_TIME2);
			}
			
			switch(Gun_iState){
			case 0:
				// With no zombie near (empty list or all far) the plain run animation plays;
				// otherwise the equipped gun's gun-carrying run plays and the shooting model
				// shows.
				if(GunZombileList.Count == 0 || GunZombile_isFar()){
					playeranimation[player_id].CrossFade("move", 0.3f);
				}else{
					playeranimation[player_id].CrossFade( Gun_MoveAni[Gun_iCurID] );
					NGUITools.SetActive(Gun_normalPrefabs[Gun_iCurID],false);
					NGUITools.SetActive(Gun_shotPrefabs[Gun_iCurID],true);
				}
				break;
			case 1:
				 playeranimation[player_id].CrossFade( Gun_MoveAni[Gun_iCurID] );
					NGUITools.SetActive(Gun_normalPrefabs[Gun_iCurID],false);
					NGUITools.SetActive(Gun_shotPrefabs[Gun_iCurID],true);
				break;
			case 2:
				 playeranimation[player_id].CrossFade( Gun_MoveAni[Gun_iCurID] );
					NGUITools.SetActive(Gun_normalPrefabs[Gun_iCurID],false);
					NGUITools.SetActive(Gun_shotPrefabs[Gun_iCurID],true);
				
				if(reload != null){
					NGUITools.SetActive(reload, true);
				}
				
				break;
			}
			
			
			
			
			MainCamera2.animation.CrossFade("camera_f ");
			// In the run state curtime stays 0 and lastx follows the current x, so a lane change
			// that starts next frame measures from here.
			PlayerAnimation_curtime = 0;
			PlayerAnimation_lastx = transform.position.x;
			break;
		case 1:
			Debug.Log("player_id:"+player_id);
			playeranimation[player_id].CrossFade("l", 0.1f);
			checkToNormalAnimation();
			
			
			// Lane change left: x goes from lastx toward lastx - 2.75 over 0.233 s.
			// checkToNormalAnimation has already advanced curtime. When it ends the state it
			// resets curtime to 0, and that frame x snaps exactly to the lane: 0 if it started
			// right of centre, otherwise -2.75. Example: from x 2.75 at curtime 0.1167, x = 2.75 -
			// 11.8 * 0.1167 ≈ 1.37.
			float x = -(LEFTRIGHT / PlayerAnimationTime[1] ) * PlayerAnimation_curtime + PlayerAnimation_lastx;
			if(PlayerAnimation_curtime == 0){
				x = PlayerAnimation_lastx > 0? 0: -LEFTRIGHT;
			}
			
			PlayerBanLastX = transform.position.x;
			transform.position = new Vector3(x,transform.position.y,0);
			break;
		case 2:
			playeranimation[player_id].CrossFade("r", 0.1f);
			checkToNormalAnimation();
			
			// Mirror of the left move: x rises by 2.75 over 0.233 s and snaps to 0 or 2.75 when
			// the state ends.
			x = LEFTRIGHT / PlayerAnimationTime[2] * PlayerAnimation_curtime + PlayerAnimation_lastx;
			if(PlayerAnimation_curtime == 0){
				x = PlayerAnimation_lastx < 0? 0: LEFTRIGHT;
			}
			
			PlayerBanLastX = transform.position.x;
			transform.position = new Vector3(x,transform.position.y,0);
			break;
		case 3:
			playeranimation[player_id].CrossFade("dowm");
			checkToNormalAnimation();
			// The down state halves the capsule (height 1, centred at 0.5) for its 0.9 s.
			capsule.center = new Vector3(0, 0.5f, 0);
			capsule.height = 1f ;
			MainCamera2.animation.CrossFade("camera_dowm");
			// Puts the next footstep 0.3 s away, so steps do not sound the moment running resumes.
			acMove_Timer =0.3f;
			break;
		case 4:
			playeranimation[player_id].CrossFade("jump");
			acMove_Timer =0.3f;
			checkToNormalAnimation();
			
			// The jump records x so a sideways input during it (states 5 and 6) measures from
			// here.
			PlayerAnimation_lastx = transform.position.x;
			MainCamera2.animation.CrossFade("camera_f ");
			break;
		case 5:
			playeranimation[player_id].CrossFade("jump");
			PlayerAnimation_curtime += Time.deltaTime;
			
			// Sideways jump: moves 2.75 left over the jump time that was left when the input came,
			// then holds the target lane. This state does not call checkToNormalAnimation; landing
			// in OnCollisionEnter returns it to 0. Example: input 0.3 s into the 0.9 s jump leaves
			// 0.6 s, about 4.6 units per second.
			x = -(LEFTRIGHT / jumpleftright_timer) * PlayerAnimation_curtime + PlayerAnimation_lastx;
			if(PlayerAnimation_curtime >= jumpleftright_timer){
				x = PlayerAnimation_lastx > 0? 0: -LEFTRIGHT;
			}
			PlayerBanLastX = transform.position.x;
			transform.position = new Vector3(x,transform.position.y,0);
			break;
		case 6:
			playeranimation[player_id].CrossFade("jump");
			PlayerAnimation_curtime += Time.deltaTime;
			
			// Mirror of the sideways jump to the right, ending at 0 or 2.75.
			x = LEFTRIGHT / jumpleftright_timer * PlayerAnimation_curtime + PlayerAnimation_lastx;
			if(PlayerAnimation_curtime >= jumpleftright_timer){
				x = PlayerAnimation_lastx < 0? 0: LEFTRIGHT;
			}
			PlayerBanLastX = transform.position.x;
			transform.position = new Vector3(x,transform.position.y,0);
			break;
		case 7:
			
			playeranimation[player_id].CrossFade("coll");
			checkToNormalAnimation();
			
			MainCamera2.animation.CrossFade("camera_f ");
			break;
		}
		
		GunUpdate();
	}
	
	
	//增加动画的BAN状态
	public void PlayerAniGotoBanState(){
		// Obstacle hit. It is ignored during a speed boost. Otherwise the hit state plays for 0.4
		// s and the boss moves one step, so a second hit while the boss waits close behind starts
		// the fatal lunge.
		if(isSpeed()){
			return;
		}
		PlayerAnimation_iState = 7;
		startBoss();
	}
	
	
	//PlayerAnimation_iState 7 last
	int PlayerAnimation_iState_7_last = -1;
	
	//检查检查动画时间是否结束
	private bool checkToNormalAnimation(){
		// Advances the timed states (1, 2, 3, 4 and 7). Once PlayerAnimationTime for the state has
		// passed, it crossfades back to run, returns to state 0 and delays the next shot by 0.3 s.
		// Returns whether the state ended this frame. Example: the down state ends after 0.9 s.
		bool isOver = false;
		if(PlayerAnimation_iState != 0){
			
			
			PlayerAnimation_curtime += Time.deltaTime;

			float animationTime = PlayerAnimationTime[PlayerAnimation_iState] ;
			
			if(PlayerAnimation_curtime >= animationTime ){
				isOver = true;
				playeranimation[player_id].CrossFade("move");
				PlayerAnimation_iState = 0;
				Gun_shotTime = 0.3f;
				PlayerAnimation_curtime = 0;
				PlayerAnimation_iState_7_last = -1;
			}
		}
		return isOver;
	}
	
	/// <summary>
	/// Starts a lane change left from the run or jump state, and only when the player is at or
	/// right of centre (x &gt;= 0); from the left lane nothing happens. During a jump it switches
	/// to state 5 with the jump's remaining time. Example: pressed 0.3 s into a jump gives
	/// jumpleftright_timer = 0.9 - 0.3 = 0.6.
	/// </summary>
	private void Input_Left(){
		if(PlayerAnimation_iState != 0 && PlayerAnimation_iState != 4){
			return;
		}
		float x = transform.position.x;
		
		if(x >= 0){
			if(PlayerAnimation_iState == 4){
				jumpleftright_timer = PlayerAnimationTime[PlayerAnimation_iState] - PlayerAnimation_curtime;
				PlayerAnimation_iState = 5;
				PlayerAnimation_curtime = 0;
			}else{
				PlayerAnimation_iState = 1;
			}
		}
		
		// Writes the position back with z forced to 0; x is unchanged here.
		transform.position = new Vector3(x,transform.position.y,0);
	}
	
	/// <summary>
	/// Mirror of Input_Left: acts only at or left of centre (x &lt;= 0) and uses states 2 and 6.
	/// </summary>
	private void Input_Right(){
		if(PlayerAnimation_iState != 0 && PlayerAnimation_iState != 4){
			return;
		}
		float x = transform.position.x;
		
		if(x <= 0){
			if(PlayerAnimation_iState == 4){
				jumpleftright_timer = PlayerAnimationTime[PlayerAnimation_iState] - PlayerAnimation_curtime;
				PlayerAnimation_iState = 6;
				PlayerAnimation_curtime = 0;
			}else{
				PlayerAnimation_iState = 2;
			}
		}
		transform.position = new Vector3(x,transform.position.y,0);
	}
	
	/// <summary>
	/// Jumps only from the run state, on the ground and not flying: JumpState becomes 1 and
	/// vertical speed is set to upspeed. isInputUpDown is set even when no jump starts, so ending
	/// an up swipe never triggers a reload.
	/// </summary>
	private void Input_Up(){
		if(PlayerAnimation_iState != 0){
			return;
		}
		if( !isFly && JumpState == 0 ){
			JumpState = 1;
			PlayerAnimation_iState = 4;
			
			//控制跳跃的高度
			rigidbody.velocity = new Vector3(rigidbody.velocity.x , upspeed, rigidbody.velocity.z);
			asGameBG.PlayOneShot(acJump);
		}
		isInputUpDown = true;
	}
	
	/// <summary>
	/// Ducks only from the run state; the flag stops the touch end from being read as a reload tap.
	/// </summary>
	private void Input_Down(){
		if(PlayerAnimation_iState == 0){
			PlayerAnimation_iState = 3;
			isInputUpDown = true;
			asGameBG.PlayOneShot(acDown);
		}
	}
	
	/// <summary>
	/// Reads the first touch. A vertical move of more than 5 pixels in a frame triggers jump or
	/// down; a touch that ends without such a swipe starts a reload. The arrow keys give the same
	/// up and down actions, and steering runs afterwards.
	/// </summary>
	private void InputUpdate(){
		#region 操作上下左右
		if(Input.touchCount >0){
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				if(!isInputUpDown){
					Gun_startReload();
				}
				isInputUpDown = false;
			}
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				Vector2 v2 = Input.GetTouch(0).deltaPosition;
				float x = v2.x;
				float y = v2.y;
				if(v2 != Vector2.zero){
					// Counts as vertical when |dx| < |dy - 1|. Example: dx 2, dy 8 gives 2 < 7 and
					// dy > 5, so a jump; dx 3, dy -6 gives 3 < 7 and dy < -5, so down.
					if(Mathf.Abs(x) < Mathf.Abs(y - 1)){
						if(y>5){
							Input_Up();
						}
						if(y<-5){
							Input_Down();
						}
					}
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			Input_Down();
		}
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			Input_Up();
		}
		#endregion// 操作上下左右
		
		#region 操作平衡
		Input_pingheng();
		#endregion// 操作平衡
	}
	/// <summary>
	/// Steering. It turns the accelerometer (phone) or half the Horizontal axis (other builds) into
	/// a screen x, casts a ray from the main camera through that point at mid-height onto a plane
	/// facing +z, 6 units ahead of the start, clamps the hit to ±MovementLimits, turns the player
	/// toward it and eases x toward it. Example on a phone: acceleration.x 0.5 on a 640-wide screen
	/// gives x = 320 + 0.5 * 320 = 480.
	/// </summary>
	private void Input_pingheng(){
		Plane playerPlane = new Plane(Vector3.forward, InitPos + new Vector3(0, 0, 6) );//基座面
        
		float x =0;
		if(!isPhone){
			x = Screen.width / 2  + 0.5f * Input.GetAxis("Horizontal")* Screen.width / 2;
		}else{
			x = Screen.width / 2  + Input.acceleration.x * Screen.width / 2;
		}
		
		// NoPingHeng above 0 counts down and blocks steering right of centre until it reaches 0;
		// below 0 it counts up and blocks steering left.
		if(NoPingHeng > 0){
			NoPingHeng -= Time.deltaTime;
			if( NoPingHeng < 0){
				NoPingHeng =0;
			}
			if (x > Screen.width / 2){
		        x = Screen.width / 2;
			}
		}else if(NoPingHeng < 0){
			NoPingHeng += Time.deltaTime;
			if( NoPingHeng > 0){
				NoPingHeng =0;
			}
			if (x < Screen.width / 2){
		        x = Screen.width / 2;
			}
		}
				
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(x, Screen.height / 2, 0));
        
		float distance = 0;
        Vector3 worldPos = new Vector3(0,0,0);
        // If the ray misses the plane, worldPos stays at the origin and the player eases toward x
        // 0.
        if (playerPlane.Raycast(ray, out distance))
        {
            worldPos = ray.GetPoint(distance);
        }
				
		if(worldPos.x > MovementLimits){
			worldPos.x = MovementLimits;
		}
		if(worldPos.x < -MovementLimits){
			worldPos.x = -MovementLimits;
		}
		
		transform.LookAt(worldPos);
		PlayerPos.x = worldPos.x;
		PlayerPos.z = InitPos.z;
		
		// Closes TurningSpeed * 100 * deltaTime of the gap each frame: 0.04 * 100 * 0.033 ≈ 13% at
		// 30 fps. y is kept and z is forced to 0.
		isNeedMovePos = new Vector3(transform.position.x - (transform.position.x - PlayerPos.x) * TurningSpeed * 100 * Time.deltaTime, transform.position.y, 0);
		transform.position = isNeedMovePos;
		transform.rotation = new Quaternion(transform.rotation.z,transform.rotation.y,0,transform.rotation.w);
	}
	#endregion// 表现层 player animation
	
	public float TurningSpeed = 0.04f;
	
	//血条
	public GameObject BloodGameObject;
	//红色生命状态层
	public Transform BloodRed;
	//黑色生命次层
	public Transform BloodBlack;
	public Transform UI_Play_PlayerPos;
	
	/// <summary>
	/// State of a camera transition: target screen, seconds left and camera clip name, set by
	/// UI_CITYANI_start.
	/// </summary>
	private int UI_CITYANI_nextui;
	private float UI_CITYANI_time;
	private string UI_CITYANI_aniname;
	/// <summary>
	/// Starts the death countdown of DEAD_TIME (4) seconds; calls while it runs are ignored. It
	/// shows the revive button, hides pause and reload, and stops the magnet, reload and coin
	/// sounds. GameUpdate ends the run when the countdown finishes, unless ReBirth clears it first.
	/// </summary>
	public void PlayerDead(){
		if(needToDeadTime>0){
			return;
		}
		needToDeadTime = DEAD_TIME;
		
		NGUITools.SetActive(RebirthButton, true);
		NGUITools.SetActive(reload, false);
		
		asReloadBG.Pause();
		asEatCoinBG.Pause();
		
		stopCitie();
		
		NGUITools.SetActive(PauseButton, false);
	}
	public bool PlayerIsDead(){
		return needToDeadTime > 0;
	}
	/// <summary>
	/// The order matters. Camera shake and the boss run even while dead or counting down. The death
	/// countdown returns early, then come the 3-2-1 countdown, the pause check and the countdown
	/// gate. Only after those do input, animation and gun, the coin sound, power-up timers,
	/// distance and the fall checks run.
	/// </summary>
	void GameUpdate(){
		
		if(CameraBoom_time > 0){
			CameraBoom_time -= Time.deltaTime;
			Camera.main.animation.CrossFade("camera_bomb");
		}else{
			Camera.main.animation.Stop();
			Camera.main.transform.localPosition = Vector3.zero;
		}
		
		BossUpdate();
		
		if(needToDeadTime>0){
			//防止人物永远掉落黑洞。防止重生时出现意外。
			if(transform.position.y < -20){
				transform.position = new Vector3(transform.position.x, -20, transform.position.z);
			}
			
			needToDeadTime -= Time.deltaTime;
			// When the countdown reaches zero the score screen opens, which may first show box
			// openings.
			if(needToDeadTime <= 0){
				gotoScoreEnd(false);
			}
			return;
		}
		
		UI_GAME_321_Update();
		if(isPause){
			return;
		}
		
		if(UI_GAME_321_starttimer < 3){
			return;
		}
		
		InputUpdate();
		
		
		//角色表现层
		PlayerAnimationUpdate();
		EatCoin_Update();

		// The magnet stops once its timer passes below 0.
		if(citie_daoju_timer >0){
			citie_daoju_timer -= Time.deltaTime;
			if(citie_daoju_timer < 0){
				stopCitie();
			}
		}
		// The boost timer runs down here. In its last speeddaoju_blankstart_time seconds the body
		// and coll_max_ renderers blink, and once it passes below 0 stopSpeed restores everything.
		if(speed_daoju_timer >0){
			speed_daoju_timer -= Time.deltaTime;
			if(speed_daoju_timer < speeddaoju_blankstart_time){
				speed_blank_timer-=Time.deltaTime;
				if( speed_blank_timer < 0){
					speed_isblank = !speed_isblank;
					speed_blank_timer = speeddaoju_blank_time;
				}
				if(speed_isblank){
					player_body[player_id].renderer.enabled = false;
					player_head[player_id].renderer.enabled = false;
					
					setPlatformSpeedEffectVisable(false);
				}else{
					player_body[player_id].renderer.enabled = true;
					player_head[player_id].renderer.enabled = true;
					
					setPlatformSpeedEffectVisable(true);
				}
			}
			if(speed_daoju_timer < 0){
				stopSpeed();
			}
		}
		
		if(isFly){
			// Forward distance covered in the current flight; reset to 0 whenever not flying.
			flyzlength+=Time.deltaTime * flyzspeed;
		}else{
			flyzlength=0;
		}
		
		
		// Distance grows at flyzspeed (50) while flying and normalspeed (20) otherwise. Example:
		// 10 s of running then a 4 s flight gives 200 + 200 = 400 m.
		Speed = isFly ? flyzspeed : normalspeed;
		GameDistance += Speed * Time.deltaTime;

		//防止ios出现飞到话的bug。原来飞到一半往重力移动时，又出来一个切换场景。状态继续调用。无法完成切换影响转台
		if( !isFly && Input.GetButtonDown("Jump") && JumpState == 0 ){
			// A Jump button press above 870/960 of the screen height (about the top 9%) ends this
			// frame's update early, skipping the checks below for that frame.
			if(Input.mousePosition.y > Screen.height * 870/960){
				return;
			}
		}

		
		// Rising becomes falling (JumpState 2) once vertical speed turns negative;
		// OnCollisionEnter only completes a landing from state 2 or 4.
		if(rigidbody.velocity.y < 0 && JumpState == 1){
			JumpState = 2;
		}
		// Past the top of a flight, the trail is hidden and the collider comes back so the landing
		// can register.
		if(rigidbody.velocity.y < 0 && isFly)
		{	
			if(TrailEffect != null){
				TrailEffect.gameObject.active = false;
			}
			collider.enabled = true;
		}
        
		// Falling below y -50 ends the run at once, without the death countdown or a revive offer.
		if(transform.position.y < -50){
			gotoScoreEnd(false);
			asGameBG.PlayOneShot(acGameOver);
		}
	}
	
	#region gizmo debug
	//方便调试的画片图。显示人物活动范围
	void OnDrawGizmos(){
		
		//人物活动范围
		Gizmos.color = Color.blue;
		// Editor lines at ±MovementLimits, 10 units tall, marking how far steering can move the
		// player.
		Gizmos.DrawLine(new Vector3(MovementLimits,0,0), new Vector3(MovementLimits,10,0));
		//人物活动范围
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(new Vector3(-MovementLimits,0,0), new Vector3(-MovementLimits,10,0));
	}
	#endregion// gizmo debug
	
	#region collider collision 全局函数
	/// <summary>
	/// A trigger named exactly coll requests a flight. FixedUpdate carries it out through
	/// GameFixedUpdate, so the velocity and gravity changes happen in the physics step.
	/// </summary>
	void OnTriggerEnter( Collider collision ) {
		if(collision.name.Equals("coll")){
			isNeedFly =true;
		}
	}

	void OnCollisionExit(Collision collision){
		
	}

	/// <summary>
	/// Landing handler; collisions are ignored while a flight is pending. Ending a flight spawns
	/// dust and plays the landing sound. Landing from JumpState 2 or 4 also returns to run state 0
	/// with a 0.3 s shot delay. Dust is parented to the player, 0.1 up.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if(isNeedFly){
			return;
		}
		
		if(isFly){
			isFly = false;
			//产生烟
			if(SmokeEffect != null){
				SmokeEffectCopy = Instantiate(SmokeEffect, Vector3.zero, Quaternion.identity) as Transform;
				SmokeEffectCopy.transform.parent = this.transform;
				SmokeEffectCopy.transform.localPosition = new Vector3(0, 0.1f, 0);
				SmokeEffectCopy.transform.localRotation = Quaternion.identity;
				asGameBG.PlayOneShot(acLand);
			}
		}
		
		if(JumpState == 2 || JumpState == 4)
		{
			JumpState = 0;
			PlayerAnimation_iState = 0;
			Gun_shotTime = 0.3f;
			
			//产生烟
			if(SmokeEffect != null){
				SmokeEffectCopy = Instantiate(SmokeEffect, Vector3.zero, Quaternion.identity) as Transform;
				SmokeEffectCopy.transform.parent = this.transform;
				SmokeEffectCopy.transform.localPosition = new Vector3(0, 0.1f, 0);
				SmokeEffectCopy.transform.localRotation = Quaternion.identity;
				asGameBG.PlayOneShot(acLand);
			}
		}
	}
	#endregion// collider collision 全局函数
	
	#region FixedUpdate 全局函数
	/// <summary>
	/// Only the game screen has physics-step work.
	/// </summary>
	void FixedUpdate()
	{
		switch(UI_curState)
		{
		case UI_STATE_GAME:
			GameFixedUpdate();
			break;
		case UI_STATE_MAINMENU:
			break;
		case UI_STATE_HELP:
			break;
		case UI_STATE_PAUSE:
			break;
		case UI_STATE_STORE_HAMBER:
			break;
		case UI_STATE_STORE_MONEY:
			break;
		case UI_STATE_SCORE_END:
			break;
		}
	}
	

	#region GameFixedUpdate
	/// <summary>
	/// Wakes the rigidbody so a resting body keeps reacting, then carries out a flight the trigger
	/// asked for.
	/// </summary>
	void GameFixedUpdate()
	{
		//唤起物理效果
		rigidbody.WakeUp();

		//转台进行中断，进行跳跃
		if(isNeedFly){
			fly();
		}
	}
	#endregion// GameFixedUpdate 全局方法
	
	#endregion// FixedUpdate 全局方法
	
	#region UI全局方法
	#region UI Start
	/// <summary>
	/// Adjusts side anchors to the screen aspect. currWidth is the screen width scaled to a layout
	/// 960 high, and half its difference from 640 moves left panels left and right panels right.
	/// Example: 768x1024 gives 720, so anchors move 40 outward; narrower screens give a negative
	/// value and move them inward. Ends on the main menu.
	/// </summary>
	private void UI_Start()
	{
		float currWidth = Screen.width*960f/Screen.height;
		float addWidth = (currWidth-640f)/2;
		
		UI_Game_left.localPosition = new Vector3(UI_Game_left.localPosition.x - addWidth, UI_Game_left.localPosition.y,UI_Game_left.localPosition.z);
		UI_Game_right.localPosition = new Vector3(UI_Game_right.localPosition.x + addWidth, UI_Game_right.localPosition.y,UI_Game_right.localPosition.z);
		
		UI_Guns.localPosition = new Vector3(UI_Guns.localPosition.x - addWidth, UI_Guns.localPosition.y,UI_Guns.localPosition.z);
		
		gotoMainMenu(false);
	}
	#endregion// UI Start 全局方法
	#region UI Update
	//buy money或share money
	public void UI_Update()
	{
		// Clears the purchase wait once StoreKitBinding reports no processing. Then it rebuilds
		// TotalHambers = TotalHambersOld + GameHambers and refreshes every score and coin label,
		// including those on hidden screens. Coin changes must go through TotalHambersOld or
		// GameHambers to survive this rebuild.
		if(Money_isBuyProcessing && !StoreKitBinding.isProcessing()){
			NGUITools.SetActive(UI_load.gameObject, false);
			Money_isBuyProcessing =false;
		}
		
		TotalHambers = TotalHambersOld + GameHambers;
		UI_Game_llbScore.text = "[FFC400]" + Mathf.Round(GameDistance).ToString()+"m";
		UI_Game_llbHamber.text = "[FFC400]" + GameHambers.ToString();
		UI_Game_llbBox.text = "[FFC400]" + GameBoxs.ToString();
		UI_Pause_llbScore.text = "Distance:" + Mathf.Round(GameDistance).ToString()+"m";
		UI_Pause_llbHamber.text = "Coins:" + GameHambers.ToString();
		UI_ScoreEnd_llbScore.text = "[FFC400]" + Mathf.Round(GameDistance).ToString()+"m";
		UI_ScoreEnd_llbHamber.text = "[FFC400]" + GameHambers.ToString();
		
		UI_StoreHamber_llbTotalHamber.text = "[FFC400]" + TotalHambers.ToString();
		UI_StoreMoney_llbTotalHamber.text = "[FFC400]" + TotalHambers.ToString();
		
		UI_HighestScore_totalHamber.text = "[FFC400]" + TotalHambers.ToString();
		UI_HighestScore_label1.text = "Distance:" + HighestScore_lastdistance+"m";
		UI_HighestScore_label2.text = "Coins:" + HighestScore_lasthamber;
		UI_HighestScore_label3.text = "Distance:" + HighestScore_maxdistance+"m";
		UI_HighestScore_label4.text = "Coins:" + HighestScore_maxhamber;
	}
	#endregion// UI Update 全局方法
	#region 321Ani 
	//添加321准备开始和暂停界面的倒计时功能
	//规则通词：start游戏内部一次，resumegame后倒数321次
	//开始时的32100准备
	internal float UI_GAME_321_starttimer = 0;
	//UI_St update
	void UI_GAME_321_Update(){
		
		#region 321倒计时
		// Runs the 3-2-1 countdown before play and after every resume. While the timer is below 3
		// it shows 3 minus the whole seconds passed (0–0.99 s shows 3, 1–1.99 s shows 2, 2–2.99 s
		// shows 1), hides the health bar and ammo icons, and plays footsteps. On the frame it
		// reaches 3 it either restores the physics saved at pause or, on a fresh start, calls
		// startBoss, then hides the boost buttons and applies any chosen start boost.
		if(UI_GAME_321_starttimer < 3){
			ui_game_321.enabled = true;
			ui_game_321.text = "" + (3 - (int)UI_GAME_321_starttimer);
			UI_GAME_321_starttimer += Time.deltaTime;
			
			NGUITools.SetActive(BloodGameObject, false);
			NGUITools.SetActive(Gun_ZhiDanUI_trasZhiDan.gameObject, false);
	
			// After a revive the character's animation is turned back on during the countdown.
			if(ishaveuserebirth){
				playeranimation[player_id].enabled = true;
				ishaveuserebirth = false;
			}
			
			// Camera and boss animations stay frozen while paused.
			MainCamera2.animation.enabled = !isPause;
			BossGameObject.animation.enabled = !isPause;
			//移动音效
			acMove_Timer -=Time.deltaTime;
			if(acMove_Timer < 0){
				asGameBG.PlayOneShot(acMove);
				acMove_Timer = Random.Range(MOVE_SOUND_TIME1, MOVE_SOUND_TIME2);
			}
			
			//321清零后进入游戏
			if(UI_GAME_321_starttimer >= 3){
				
				//第一次进入时显示提示画面
				if(isshowhelp)
				{
					NGUITools.SetActive(ui_game_helpani.gameObject, true);
					isshowhelp = false;
				}
				
				// If isPause is still set, this countdown follows a pause or revive, so the
				// gravity and velocity in pause_g and pause_v are restored instead of bringing the
				// boss in.
				if(isPause){
					isPause = false;
					
					Physics.gravity = pause_g;
					rigidbody.velocity = pause_v;
					playeranimation[player_id].enabled = true;
					MainCamera2.animation.enabled = true;
					BossGameObject.animation.enabled = true;
				}else{
					startBoss();
					CameraBoom_time =0;
				}
				
				ui_game_321.enabled = false;
				StartSpeedHideButton();
				ui_game_ani.Stop();
				NGUITools.SetActive(Gun_ZhiDanUI_trasZhiDan.gameObject, true);
				
				ui_game_ani.gameObject.transform.localRotation = Quaternion.identity;
				
				// A start-boost card or a revive leaves StartSpeed_timer above 0. startSpeed
				// applies the visuals, and the timer is then overwritten with that duration, for
				// example 10 s for card 1 instead of the level's 7.5 s.
				if(StartSpeed_timer > 0){
					startSpeed();
					speed_daoju_timer = StartSpeed_timer;
					StartSpeed_timer =0;
				}
			}
		}
		#endregion// 321倒计时
	}
	#endregion// 321Ani 全局方法
	
	#region 初始化
	
	/// <summary>
	/// Destroys every active object under the platform creator but not the creator itself.
	/// GetComponentsInChildren without true skips inactive objects, so those stay.
	/// </summary>
	private void clearPlatforms(){
		Transform[] transforms = platformcreator.GetComponentsInChildren<Transform>();
		for(int i = 0;i < transforms.Length; i++){
			if( transforms[i] != platformcreator.transform){
				Destroy(transforms[i].gameObject);
			}
		}
	}
	/// <summary>
	/// Resets the player, then the platforms, the run score and the boss, before a new run.
	/// </summary>
	private void resetGame(){
		playerReset();
		platformcreator.reset();
		hamber_reset();
		Boss_Reset();
	}
	
	/// <summary>
	/// Puts the runner back at the start and clears flight, jump, power-up, countdown and milestone
	/// state. The player is placed at ground height at the origin and the cameras snap into place.
	/// isPause is left true, so the next countdown restores the current gravity and zero velocity
	/// unless the caller clears isPause, as gotoNewGame does.
	/// </summary>
	private void playerReset(){
		JumpState = 0;
		isFly = false;
		flyendzpos = 0;
		flyendplatformindex =0;
		PlayerPos = Vector3.zero;
		speed_daoju_timer = -1;
		
		
		speed_isblank = false;
		speed_blank_timer =0;
		citie_daoju_timer = -1;
		isPause = true;
		ishaveuserebirth = false;
		pause_g = Physics.gravity;
		pause_v = Vector3.zero;
		isNeedFly = false;
		transform.localEulerAngles = Vector3.zero;
		
		//重置rigidody物理引擎值
		rigidbody.velocity = Vector3.zero;
		float y = getGroundHeight(0,0);
		transform.position = new Vector3(0,y,0);
		CameraReset();
		UI_GAME_321_starttimer =0;
		playeranimation[player_id].CrossFade("move");
		
		stopCitie();
		stopSpeed();
		UI_Game_BreakThrough_iState =0;
		UI_Game_BreakRecord_isShowed =false;
		PlayerAnimation_iState =0;
		PlayerAnimation_iState_7_last = -1;
		
		// Refills the magazine and ammo icons for the equipped gun.
		Gun_selectID(Gun_iCurID);
		
		curPlatformType =0;
		
		needToDeadTime = 0;
	}
	
	#endregion// 初始化
	#region ui全局方法
	
	//主菜单界面
	public void gotoMainMenu(bool isback)
	{
		
		// With isback false the current screen is pushed for gotoBack, platforms are cleared, the
		// player is reset and the menu backdrop is shown with its Platform321 script disabled.
		// Every entry then shows the main menu panel alone among the listed panels, plus the city
		// backdrop.
		if(!isback){
			UI_stack.Push(UI_curState);
			
			clearPlatforms();
			playerReset();
			
			NGUITools.SetActive(manmenusence, true);
			manmenusence.GetComponent<Platform321>().enabled =false;
			manmenusence.transform.position = Vector3.zero;
			

		}
		
		UI_curState = UI_STATE_MAINMENU;
		NGUITools.SetActive(ui_mainmenu, true);
		NGUITools.SetActive(ui_game, false);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, false);

		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_openbox, false);
		NGUITools.SetActive(ui_viewplayer, false);
		
		MainmenuCheck();
		showUICity();
	}
	private void showUICity(){
		NGUITools.SetActive(UICity_city, true);
		NGUITools.SetActive(UICity_cityCamera, true);
	}
	private void hideUICity(){
		NGUITools.SetActive(UICity_city, false);
		NGUITools.SetActive(UICity_cityCamera, false);
	}
	//newstart
	public void gotoNewGame(bool isback)
	{
		// Fresh start: clears platforms, resets the game, then unpauses and restores the startup
		// gravity, because menu screens left it at zero. The ad banner is hidden and the revive
		// count and zombie list are cleared. The countdown starts from 0 and ends in startBoss
		// because isPause is false.
		if(!isback){
			isGotoNewGame = true;
			
			NGUITools.SetActive(manmenusence, true);
			manmenusence.transform.position = Vector3.zero;
			clearPlatforms();
			resetGame();
			UI_stack.Push(UI_curState);
			
			asGameBG.Pause();
			asMenuBG.Pause();
			UI_GAME_321_starttimer =0;
			
			//开启321
			ui_game_ani.Play();
			isPause =false;
			//不经过321恢复暂停的分支，菜单中清零的重力在此恢复
			Physics.gravity = start_g;
			
			if(isShowAdMob){
				StoreKitBinding.hideAdmob();
			}
			rebirth_times =0;
			GunZombileList.Clear();
		}
		
		UI_curState = UI_STATE_GAME;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, true);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, false);
		
		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_openbox, false);
		NGUITools.SetActive(ui_viewplayer, false);
		
		// Start-boost buttons appear only for cards the player owns.
		StartSpeedShowButton();
		checkGameUI();
		hideUICity();
	}
	
	//恢复游戏state画面游戏中
	public void gotoResumeGame(bool isback)
	{
		// Resumes from pause or revive by restarting the countdown; the real unfreeze happens in
		// UI_GAME_321_Update when it reaches 3. The boost sound restarts if a boost is still
		// running.
		if(!isback){
			UI_stack.Push(UI_curState);
			asGameBG.Pause();
			asMenuBG.Pause();
			
			UI_GAME_321_starttimer =0;
			
			if(isShowAdMob){
				StoreKitBinding.hideAdmob();
			}
			
			//恢复加速音效
			if(isSpeed()){
				asSpeedUpBG.Play();
			}
		}
		
		UI_curState = UI_STATE_GAME;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, true);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, false);
		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_openbox, false);
		NGUITools.SetActive(ui_viewplayer, false);
		StartSpeedHideButton();
		checkGameUI();
	}
	public void gotoPause(bool isback)
	{
		// Refuses to pause during the death countdown or the 3-2-1 countdown. Otherwise it saves
		// gravity and velocity, zeroes both, pauses game sounds, starts the menu music and saves
		// progress.
		if(needToDeadTime>0){
			return;
		}
		if(UI_GAME_321_starttimer < 3){
			return;
		}
		
		if(!isback){
			UI_stack.Push(UI_curState);
			
			isPause = true;
			
			//保存pause前的物理环境与速度及角速度
			pause_g = Physics.gravity;
			pause_v = rigidbody.velocity;
			Physics.gravity = Vector3.zero;
			rigidbody.velocity = Vector3.zero;
			
			asReloadBG.Pause();
			asZombieBG.Pause();
			asEatCoinBG.Pause();
			asSpeedUpBG.Pause();
			asGameBG.Pause();
			asMenuBG.Play();
			
			Daoju_savedate_save();
			
			if(isShowAdMob){
				StoreKitBinding.showAdmob();
			}
			
			UI_Game_BreakAni_Hide();
			
			// The LeTang flag also shows an interstitial ad when the game pauses.
			if(player.Android_isLeTang){
				Adunion4Unity.Instance.showInterstitialAd("gamepause");
			}
		}
		
		UI_curState = UI_STATE_PAUSE;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, false);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, true);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, false);
		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_openbox, false);
		NGUITools.SetActive(ui_viewplayer, false);
	}
	
	//ui help界面
	public void gotoHelp(bool isback)
	{
		// Same panel switch as the other goto methods: isback false pushes the current screen for
		// gotoBack, then exactly one listed panel is turned on.
		if(!isback){
			UI_stack.Push(UI_curState);
		}
		
		UI_curState = UI_STATE_HELP;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, false);
		NGUITools.SetActive(ui_help, true);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, false);
		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_openbox, false);
		NGUITools.SetActive(ui_viewplayer, false);
	}
	//最高分界面
	public void gotoHighScore(bool isback)
	{
		if(!isback){
			UI_stack.Push(UI_curState);
		}
		
		UI_curState = UI_STATE_HIGHSCORE;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, false);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, true);
		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_openbox, false);
		NGUITools.SetActive(ui_viewplayer, false);
	}
	//开箱界面
	public void gotoOpenBox(bool isgotoscoreend, int[] boxdata)//是否进入scoreend界面
	{
		// Opens the box screen without pushing onto the back stack. isgotoscoreend decides where
		// UI_OpenBox_Update goes after the last box. boxdata holds one Box index per box, and
		// BoxCheck has already granted those rewards.
		UI_curState = UI_STATE_OPENBOX;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, false);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, false);
		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_openbox, true);
		NGUITools.SetActive(ui_viewplayer, false);
		
		OpenBox_isGotoScoreEnd = isgotoscoreend;
		UI_OpenBox_Start(boxdata);
		
		asOpenBoxBG.Play();
		asMenuBG.Pause();
		asReloadBG.Pause();
		asZombieBG.Pause();
		asEatCoinBG.Pause();
		
	}
	//游戏结束
	public void gotoScoreEnd(bool isback)
	{
		
		// End of run. On a fresh entry, boxes collected in the run are rolled and credited first
		// and the box screen is shown instead. It comes back here after the last box, when
		// GameBoxs is 0, so BoxCheck returns an empty array and the normal path runs: report the
		// distance to Game Center, record the last run, update the best and save.
		asGameBG.Pause();
		asMenuBG.Play();
		asReloadBG.Pause();
		asZombieBG.Pause();
		asEatCoinBG.Pause();
		
		if(!isback){
			//添加开启box的判断
			int[] boxs = BoxCheck(GameBoxs);
			if(boxs.Length > 0){
				gotoOpenBox(true, boxs);
				return;
			}
			UI_stack.Push(UI_curState);
			
			GameCenterBinding.reportScore((long)GameDistance, "score_3dcityrun2");
			
			isPause = true;
			
			if(isShowAdMob){
				StoreKitBinding.showAdmob();
			}
			HighestScore_lastdistance = (int)GameDistance;
			HighestScore_lasthamber = GameHambers;
			// The best is decided by distance alone. Example: 900 m over a best of 800 m stores
			// 900 m together with that run's coins, even if they are fewer.
			if(HighestScore_lastdistance > HighestScore_maxdistance){
				HighestScore_maxdistance = HighestScore_lastdistance;
				HighestScore_maxhamber = HighestScore_lasthamber;
			}
			Daoju_savedate_save();
			
			UI_Game_BreakAni_Hide();
			if(player.Android_isLeTang){
				Adunion4Unity.Instance.showInterstitialAd("gameexit");
			}
		}
		
		UI_curState = UI_STATE_SCORE_END;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, false);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, true);
		NGUITools.SetActive(ui_highscore, false);
		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_openbox, false);
		NGUITools.SetActive(ui_viewplayer, false);
		
		Android_ScoreEndCheck();
		
		// Shows the end-screen figure that matches the current character.
		switch(player_id)
		{
		case 0:
			NGUITools.SetActive(UI_ScoreEnd_NPC1, true);
			NGUITools.SetActive(UI_ScoreEnd_NPC2, false);
			NGUITools.SetActive(UI_ScoreEnd_NPC3, false);
			break;
		case 1:
			NGUITools.SetActive(UI_ScoreEnd_NPC1, false);
			NGUITools.SetActive(UI_ScoreEnd_NPC2, true);
			NGUITools.SetActive(UI_ScoreEnd_NPC3, false);
			break;
		case 2:
			NGUITools.SetActive(UI_ScoreEnd_NPC1, false);
			NGUITools.SetActive(UI_ScoreEnd_NPC2, false);
			NGUITools.SetActive(UI_ScoreEnd_NPC3, true);
			break;
		}
	}
	
	//store商店主页
	public void gotoStoreHamber(bool isback)
	{
		// Opens the coin-priced item store; Android_HamberStoreCheck then adjusts its buttons for
		// non-iOS builds.
		if(!isback){
			UI_stack.Push(UI_curState);
		}
		
		UI_curState = UI_STATE_STORE_HAMBER;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, false);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, true);
		NGUITools.SetActive(ui_score_hamber_scorllview, true);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, false);
		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_openbox, false);
		NGUITools.SetActive(ui_viewplayer, false);
		
		Android_HamberStoreCheck();
	}
	//store商店钱（主要是TappJoy）
	public void gotoStoreMoney(bool isback)
	{
		// Non-iOS builds only show the Tapjoy offers and stay on the current screen without
		// pushing it.
		if(!isiOS){
			TapjoyPlugin.ShowOffers();
			return;
		}
		
		if(!isback){
			UI_stack.Push(UI_curState);
		}
		
		UI_curState = UI_STATE_STORE_MONEY;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, false);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, true);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, false);
		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_openbox, false);
		NGUITools.SetActive(ui_viewplayer, false);
		
		
		checkMoneyUI();
	}
	
	public void gotoPlay(bool isback)
	{
		// Entering the gun screen may also show the rating prompt through RatingCheck.
		if(!isback){
			UI_stack.Push(UI_curState);
		}
		RatingCheck();
		
		UI_curState = UI_STATE_PLAY;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, false);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, false);
		NGUITools.SetActive(ui_play, true);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_openbox, false);
		NGUITools.SetActive(ui_viewplayer, false);
		UI_Play_Start();
		showUICity();
	}
	
	private void UI_Play_Start(){
		
		// Rebuilds the gun screen: the first-game help overlay, best distance and coins, and gun
		// buttons 130 apart with the equipped one moved 49 left and given its highlighted sprite.
		// Each gun also gets a lock label. Example: gun 2 needs 4000 m, so with a best of 3000 m
		// it shows 4000m in red; otherwise it shows its price of 10000 with a coin icon until
		// owned.
		if(isGotoNewGame && isshowhelp2 && Gun_iCurID == 0){
			NGUITools.SetActive(UI_Play_showhelp1, true);
		}else{
			NGUITools.SetActive(UI_Play_showhelp1, false);
		}
		
		UI_Play_M.text = "Distance:" + HighestScore_maxdistance +"m";
		UI_Play_Gold.text = "[FFC400]" + TotalHambers;
		
		for(int i=0;i < UI_Play_gunbuttons.Length; i++){
			
			//各个枪的位置
			UI_Play_gunbuttons[i].transform.localPosition = new Vector3( i == Gun_iCurID ? -49 : 0, -130 * i, 0);
			
			UIImageButton imagebutton = UI_Play_gunbuttons[i].GetComponent<UIImageButton>();

			if(i == Gun_iCurID){
				imagebutton.normalSprite = "4_gun_"+(i+1)+"_2";
				imagebutton.hoverSprite = "4_gun_"+(i+1)+"_2";
			}else{
				imagebutton.normalSprite = "4_gun_"+(i+1)+"_1";
				imagebutton.hoverSprite = "4_gun_"+(i+1)+"_1";
			}

			imagebutton.OnHover(true);
		}
		// The equipped marker sits beside the equipped gun's button: y = -130 * id + 9.
		UI_Play_equipment.transform.localPosition = new Vector3(86, -Gun_iCurID * 130 + 9,0);
		
		for(int i=0;i < UI_Play_gunlabels.Length; i++){
			
			NGUITools.SetActive(UI_Play_guncoins[i].gameObject, false);
			int need_meter = Gun_GetData[i][0];
			if(HighestScore_maxdistance < need_meter){
				//解除需要距离
				UI_Play_gunlabels[i].text = "[ff0000]"+need_meter + "m";
				UI_Play_gunlabels[i].transform.localPosition = new Vector3(-99, -33, 0);
			}else{
				int gold = Gun_GetData[i][2];
				if(gold > 0){
					if(Gun_collect[i] == 0){
					//解除需要金币
					UI_Play_gunlabels[i].text = ""+gold;
					NGUITools.SetActive(UI_Play_guncoins[i].gameObject, true);
					}else{
						UI_Play_gunlabels[i].text = "";
					}
				}
				UI_Play_gunlabels[i].transform.localPosition = new Vector3(-75, -33, 0);
			}
			
		}
		
		NGUITools.SetActive(UI_Play_selectGunPanel, false);
		// Shows the equipped gun in its shooting pose on the character while the select panel is
		// closed.
		for(int i=0;i<Gun_normalPrefabs.Length; i++){
			NGUITools.SetActive(Gun_normalPrefabs[i], false);
			NGUITools.SetActive(Gun_shotPrefabs[i], false);
			NGUITools.SetActive(Gun_QiangHuo[i], false);
		}
		playeranimation[player_id].CrossFade(Gun_ViewAni[Gun_iCurID]);
		NGUITools.SetActive(Gun_normalPrefabs[Gun_iCurID],false);
		NGUITools.SetActive(Gun_shotPrefabs[Gun_iCurID],true);
		
	}
	//play更新放置角色位置
	private void UI_Play_Update(){
		// Holds the player at the preview spot and the city camera at a fixed pose on every
		// play-screen frame.
		transform.position = UI_Play_PlayerPos.position;
		transform.eulerAngles = UI_Play_PlayerPos.eulerAngles;
		
		UICity_cityCamera.transform.position = new Vector3(5.45f, 24.4f, -1002);
		UICity_cityCamera.transform.eulerAngles = Vector3.zero;
	}
	
	//购买枪
	public void UI_Play_buyGunClick(){
		
		// Buys the gun shown in the panel when the best distance has reached its unlock distance
		// and it has a price. The cost comes off both coin totals, the gun is marked owned, the
		// screen and panel refresh, and everything is saved. Too few coins offers the coin store
		// instead; a locked or unpriced gun does nothing.
		int meter = Gun_GetData[UI_Play_selectGun_curgunid][0];
		if( HighestScore_maxdistance >= meter && Gun_GetData[UI_Play_selectGun_curgunid][2] > 0){
			int gold = Gun_GetData[UI_Play_selectGun_curgunid][2];
			if(gold <= TotalHambers){
				TotalHambersOld -= gold;
				TotalHambers -= gold;
				Gun_collect[UI_Play_selectGun_curgunid] = 1;
				UI_Play_Start();
				
				UI_Play_selectGunClick(UI_Play_selectGun_curgunid);
				
				Gun_saveData();
				Daoju_savedate_save();
			}else{
				ShowIsGotoStore();
			}
		}
	}
	//升级枪
	public void UI_Play_updateGunClick(int updatetype){
		
		// updatetype 1 to 4 upgrades ammo, damage, reload or fire interval of the gun shown in the
		// panel. Each upgrade costs the next entry of that stat's gold table and stops at the last
		// level. Example: gun 0 ammo at level 0 costs Gun_ZiDan_gold[0][1] = 100 and raises
		// capacity from 6 to 7; level 2 is the last. Both coin totals drop together so UI_Update
		// keeps the result.
		int curgun = UI_Play_selectGun_curgunid;
		int curgunlevel = 0;
		switch(updatetype)
		{
		case 1:
			curgunlevel = Gun_Level[0][ curgun ];
			if(curgunlevel < Gun_ZiDan_gold[curgun].Length - 1 )
			{
				int coins = Gun_ZiDan_gold[curgun][curgunlevel + 1];
				if( coins <= TotalHambers ){
				TotalHambersOld -= coins;
				TotalHambers -= coins;
				Gun_Level[0][curgun] ++;
				}else{
					ShowIsGotoStore();
				}
			}
			break;
		case 2:
			
			// First-game tutorial: with the help flag set and the starter gun equipped, the damage
			// upgrade is free and the help turns off for good.
			if(isGotoNewGame && isshowhelp2 && Gun_iCurID == 0){
				NGUITools.SetActive(UI_Play_showhelp2, false);
				PlayerPrefs.SetInt("isshowhelp2",0);
				isshowhelp2 = false;
				
				Gun_Level[1][curgun] += 1;
			}else{
			
				curgunlevel = Gun_Level[1][ curgun ];
				if(curgunlevel < Gun_ShangHai_gold[curgun].Length - 1 )
				{
					int coins = Gun_ShangHai_gold[curgun][curgunlevel + 1];
					if( coins <= TotalHambers )
					{
					TotalHambersOld -= coins;
					TotalHambers -= coins;
					Gun_Level[1][curgun] += 1;
				}else{
					ShowIsGotoStore();
				}
				}
			}
			break;
		case 3:
			curgunlevel = Gun_Level[2][ curgun ];
			if(curgunlevel < Gun_Reload_gold[curgun].Length - 1 )
			{
				int coins = Gun_Reload_gold[curgun][curgunlevel + 1];
				if( coins <= TotalHambers ){
				TotalHambersOld -= coins;
				TotalHambers -= coins;
				Gun_Level[2][curgun] ++;
				}else{
					ShowIsGotoStore();
				}
			}
			break;
		case 4:
			curgunlevel = Gun_Level[3][ curgun ];
			if(curgunlevel < Gun_GongShu_gold[curgun].Length - 1 )
			{
				int coins = Gun_GongShu_gold[curgun][curgunlevel + 1];
				if( coins <= TotalHambers ){
				TotalHambersOld -= coins;
				TotalHambers -= coins;
				Gun_Level[3][curgun] ++;
				}else{
					ShowIsGotoStore();
				}
			}
			break;
		}
		
		// Saves coins and gun data whether or not anything was bought, then redraws the panel and
		// coin label.
		Daoju_savedate_save();
		Gun_saveData();
		
		UI_Play_selectGunClick(UI_Play_selectGun_curgunid);
		
		UI_Play_Gold.text = ""+TotalHambers;
	}
	//装备枪
	public void UI_Play_carryGunClick(){
		// Equips the gun shown in the panel, which refills its magazine, then saves and redraws
		// the screen.
		Gun_selectID( UI_Play_selectGun_curgunid );
		Gun_saveData();
		UI_Play_Start();
	}

	//选择枪
	public void UI_Play_selectGunClick(int gunid){
		// Opens the detail panel for gunid next to its button. An unowned gun shows the view
		// button and a buy button, styled as active only when unlockable and priced, and hides
		// carry and upgrades. An owned gun shows the upgrades and a carry button unless it is
		// already equipped. Each stat row shows the next cost, blank with the button hidden at max
		// level.
		NGUITools.SetActive(UI_Play_selectGunPanel, true);
		NGUITools.SetActive(UI_Play_showhelp1, false);
		
		if(isGotoNewGame && isshowhelp2 && gunid == 0){
			NGUITools.SetActive(UI_Play_showhelp2, true);
		}else{
			NGUITools.SetActive(UI_Play_showhelp2, false);
		}
		UI_Play_selectGun_curgunid = gunid;
		UI_Play_selectGunPanel.transform.localPosition = new Vector3(0, (gunid == 0 ? 325 : 348) + UI_Play_gunbuttons[gunid].transform.localPosition.y, 0);
		
		
		UI_Play_GunPanel_lablename.text = Gun_Name[gunid];
		//枪金币解锁
		if(Gun_collect[gunid] != Gun_GetData[gunid][1]){
			
			int meter = Gun_GetData[gunid][0];
			
			NGUITools.SetActive(UI_Play_viewgun, true);
			if( HighestScore_maxdistance >= meter && Gun_GetData[gunid][2] > 0){
				NGUITools.SetActive(UI_Play_buygun, true);
				UIImageButton imagebutton = UI_Play_buygun.GetComponent<UIImageButton>();
				imagebutton.normalSprite =(  "button_buy");
				imagebutton.hoverSprite = "button_buy";
				imagebutton.pressedSprite = "button_nobuy";
				imagebutton.OnHover(true);
			}else{
				UIImageButton imagebutton = UI_Play_buygun.GetComponent<UIImageButton>();
				imagebutton.normalSprite =(  "button_nobuy");
				imagebutton.hoverSprite = "button_nobuy";
				imagebutton.pressedSprite = "button_nobuy";
				imagebutton.OnHover(true);
			}
			NGUITools.SetActive(UI_Play_carrygun, false);
			
			NGUITools.SetActive(UI_Play_GunPanel_button1, false);
			NGUITools.SetActive(UI_Play_GunPanel_button2, false);
			NGUITools.SetActive(UI_Play_GunPanel_button3, false);
			NGUITools.SetActive(UI_Play_GunPanel_button4, false);
			
		}else{
			NGUITools.SetActive(UI_Play_viewgun, false);
			NGUITools.SetActive(UI_Play_buygun, false);
			NGUITools.SetActive(UI_Play_carrygun, gunid == Gun_iCurID ? false : true);
			
			NGUITools.SetActive(UI_Play_GunPanel_button1, true);
			NGUITools.SetActive(UI_Play_GunPanel_button2, true);
			NGUITools.SetActive(UI_Play_GunPanel_button3, true);
			NGUITools.SetActive(UI_Play_GunPanel_button4, true);
		}
		
		//子弹量
		int curlevel = Gun_Level[0][gunid];
		// Pips: up to the current level use 3_play_3, then up to the table length 3_play_4, and
		// beyond that 3_play_5. Example: gun 0 ammo at level 1 with 6 pips: pips 0–1 use 3_play_3,
		// pip 2 uses 3_play_4, pips 3–5 use 3_play_5.
		if(curlevel < Gun_ZiDan_gold[gunid].Length - 1)
		{
			UI_Play_GunPanel_lable1.text = "" + Gun_ZiDan_gold[gunid][curlevel+1];
		}else{
			UI_Play_GunPanel_lable1.text = "";
			NGUITools.SetActive(UI_Play_GunPanel_button1, false);
		}
		for(int i=0; i < UI_Play_GunPanel_line1.Length; i++)
		{
			if(i <= curlevel){
				UI_Play_GunPanel_line1[i].spriteName = "3_play_3";
			}else if(i < Gun_ZiDan[gunid].Length){
				UI_Play_GunPanel_line1[i].spriteName = "3_play_4";
			}else{
				UI_Play_GunPanel_line1[i].spriteName = "3_play_5";
			}
		}
		
		//伤害
		curlevel = Gun_Level[1][gunid];
		if(curlevel < Gun_ShangHai_gold[gunid].Length - 1)
		{
			UI_Play_GunPanel_lable2.text = "" + Gun_ShangHai_gold[gunid][curlevel+1];
		}else{
			UI_Play_GunPanel_lable2.text = "";
			NGUITools.SetActive(UI_Play_GunPanel_button2, false);
		}
		
		for(int i=0; i < UI_Play_GunPanel_line2.Length; i++)
		{
			if(i <= curlevel){
				UI_Play_GunPanel_line2[i].spriteName = "3_play_3";
			}else if(i < Gun_ShangHai[gunid].Length){
				UI_Play_GunPanel_line2[i].spriteName = "3_play_4";
			}else{
				UI_Play_GunPanel_line2[i].spriteName = "3_play_5";
			}
		}
		
		//换弹
		curlevel = Gun_Level[2][gunid];
		if(curlevel < Gun_Reload_gold[gunid].Length - 1)
		{
			UI_Play_GunPanel_lable3.text = "" + Gun_Reload_gold[gunid][curlevel+1];
		}else{
			UI_Play_GunPanel_lable3.text = "";
			NGUITools.SetActive(UI_Play_GunPanel_button3, false);
		}
		
		for(int i=0; i < UI_Play_GunPanel_line3.Length; i++)
		{
			if(i <= curlevel){
				UI_Play_GunPanel_line3[i].spriteName = "3_play_3";
			}else if(i < Gun_Reload[gunid].Length){
				UI_Play_GunPanel_line3[i].spriteName = "3_play_4";
			}else{
				UI_Play_GunPanel_line3[i].spriteName = "3_play_5";
			}
		}
		
		//射速
		curlevel = Gun_Level[3][gunid];
		if(curlevel < Gun_GongShu_gold[gunid].Length - 1)
		{
			UI_Play_GunPanel_lable4.text = "" + Gun_GongShu_gold[gunid][curlevel+1];
		}else{
			UI_Play_GunPanel_lable4.text = "";
			NGUITools.SetActive(UI_Play_GunPanel_button4, false);
		}
		
		for(int i=0; i < UI_Play_GunPanel_line4.Length; i++)
		{
			if(i <= curlevel){
				UI_Play_GunPanel_line4[i].spriteName = "3_play_3";
			}else if(i < Gun_GongShu[gunid].Length){
				UI_Play_GunPanel_line4[i].spriteName = "3_play_4";
			}else{
				UI_Play_GunPanel_line4[i].spriteName = "3_play_5";
			}
		}
	}
	
	public void gotoViewGun(bool isback){
		if(!isback){
			UI_stack.Push(UI_curState);
		}
		
		UI_curState = UI_STATE_VIEWGUN;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, false);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, false);
		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, true);
		NGUITools.SetActive(ui_viewplayer, false);
		
		ViewGunAnimation();
	}
	
	/// <summary>
	/// Shows the gun picked in the panel in its viewing pose. -1 means none has been picked yet, so
	/// the equipped gun is shown.
	/// </summary>
	public void ViewGunAnimation(){
		
		for(int i=0;i<Gun_normalPrefabs.Length; i++){
			NGUITools.SetActive(Gun_normalPrefabs[i], false);
			NGUITools.SetActive(Gun_shotPrefabs[i], false);
			NGUITools.SetActive(Gun_QiangHuo[i], false);
		}
		if(UI_Play_selectGun_curgunid >= 0){
			playeranimation[player_id].CrossFade(Gun_ViewAni[ UI_Play_selectGun_curgunid ]);
			NGUITools.SetActive(Gun_normalPrefabs[UI_Play_selectGun_curgunid],false);
			NGUITools.SetActive(Gun_shotPrefabs[UI_Play_selectGun_curgunid],true);
		}else{
			playeranimation[player_id].CrossFade(Gun_ViewAni[ Gun_iCurID ]);
			NGUITools.SetActive(Gun_normalPrefabs[Gun_iCurID],false);
			NGUITools.SetActive(Gun_shotPrefabs[Gun_iCurID],true);
		}
		
	}
	
	public void gotoViewPlayer(bool isback){
		if(!isback){
			UI_stack.Push(UI_curState);
		}
		
		UI_curState = UI_STATE_VIEWPLAYER;
		NGUITools.SetActive(ui_mainmenu, false);
		NGUITools.SetActive(ui_game, false);
		NGUITools.SetActive(ui_help, false);
		NGUITools.SetActive(ui_pause, false);
		NGUITools.SetActive(ui_store_hamber, false);
		NGUITools.SetActive(ui_score_hamber_scorllview, false);
		NGUITools.SetActive(ui_store_money, false);
		NGUITools.SetActive(ui_score_end, false);
		NGUITools.SetActive(ui_highscore, false);
		NGUITools.SetActive(ui_play, false);
		NGUITools.SetActive(ui_viewgun, false);
		NGUITools.SetActive(ui_viewplayer, true);
		
		ViewGunAnimation();
	}
	
	//在ui之间切换的后退方法
	public void gotoBack()
	{
		// Pops the previous screen and enters it again with isback true, which skips the push and
		// the entry side effects. A popped state with no case here (game, help, high score, box or
		// city transition) is dropped with no screen change. Stack.Pop throws on an empty stack,
		// so an earlier push must exist.
		int ui_state = (int)UI_stack.Pop();
		switch(ui_state)
		{
		case UI_STATE_STORE_HAMBER:
			gotoStoreHamber(true);
			break;
		case UI_STATE_MAINMENU:
			gotoMainMenu(true);
			break;
		case UI_STATE_PAUSE:
			gotoPause(true);
			break;
		case UI_STATE_SCORE_END:
			gotoScoreEnd(true);
			break;
		case UI_STATE_STORE_MONEY:
			gotoStoreMoney(true);
			break;
		case UI_STATE_PLAY:
			gotoPlay(true);
			break;
		case UI_STATE_VIEWGUN:
			gotoViewGun(true);
			break;	
		case UI_STATE_VIEWPLAYER:
			gotoViewPlayer(true);
			break;
		}
	}
	#endregion// ui全局方法
	#endregion// UI全局方法
	#region 道具全局方法
	#region 基础数据
	//金币与道具数据
	//hamber
	public void hamber_reset()
	{
		// Clears the run's distance, coins and boxes and folds the last run's coins into
		// TotalHambersOld, so TotalHambers stays the same.
		GameDistance  =0;
		GameHambers = 0;
		GameBoxs =0;
		TotalHambersOld = TotalHambers;
		
	}
	//读取
	public void Daoju_savedate_load()
	{
		//加载
		if(!isLoadLevelHambers){
			// With isLoadLevelHambers false, the current field values are saved as the new state
			// instead of reading anything, and the character is selected. Otherwise every field is
			// read. The coin total goes into TotalHambersOld, from which UI_Update builds
			// TotalHambers. The stored ad flag shows or hides the banner, and the first-play help
			// is marked used in storage as soon as it reads as on.
			Daoju_savedate_save();
			SelectPlayer(Daoju_playerinfo);
			return;
		}
		
		TotalHambersOld = PlayerPrefs.GetInt("TotalHambers");
		
		Daoju_level_bighamber = PlayerPrefs.GetInt("Daoju_level_bighamber",0);
		// The magnet defaults to level 1 when nothing is saved, unlike the field's starting value
		// of 0.
		Daoju_level_citie = PlayerPrefs.GetInt("Daoju_level_citie", 1);
		Daoju_level_speed = PlayerPrefs.GetInt("Daoju_level_speed", 1);
		Daoju_rebirth = PlayerPrefs.GetInt("Daoju_rebirth", 0);
		Daoju_startspeed1 = PlayerPrefs.GetInt("Daoju_startspeed1", 0);
		Daoju_startspeed2 = PlayerPrefs.GetInt("Daoju_startspeed2", 0);
		
		Daoju_playerinfo = PlayerPrefs.GetInt("Daoju_playerinfo", 0);
		
		HighestScore_lastdistance = PlayerPrefs.GetInt("HighestScore_lastdistance", 0);
		HighestScore_lasthamber = PlayerPrefs.GetInt("HighestScore_lasthamber", 0);
		HighestScore_maxdistance = PlayerPrefs.GetInt("HighestScore_maxdistance", 0);
		HighestScore_maxhamber = PlayerPrefs.GetInt("HighestScore_maxhamber", 0);
		
		Debug.Log("Daoju_playerinfo:"+Daoju_playerinfo);
		
		SelectPlayer(Daoju_playerinfo);
		
		isShowAdMob = PlayerPrefs.GetInt("isShowAdMob", 1) == 1 ? true : false;
		if(isShowAdMob){
			StoreKitBinding.showAdmob();
		}else{
			StoreKitBinding.hideAdmob();
		}
		
		isHaveShared = PlayerPrefs.GetInt("isHaveShared",0) == 1 ? true : false;
		
		isshowhelp = PlayerPrefs.GetInt("isshowhelp", 1) == 1 ? true : false;
		if(isshowhelp){
			PlayerPrefs.SetInt("isshowhelp", 0);
		}
		
		isshowhelp2 = PlayerPrefs.GetInt("isshowhelp2", 1) == 1 ? true : false;
		
		// Character purchase flags; the first character counts as owned by default.
		for(int i=0;i<3;i++){
			Player_buyinfo[i] = PlayerPrefs.GetInt("Player_buyinfo"+i, i == 0 ? 1 : 0);
		}
	}
	//写入
	public void Daoju_savedate_save()
	{
		// Writes the derived TotalHambers, so coins from a run in progress (GameHambers) are
		// included; the next load puts that sum into TotalHambersOld. Gun data is saved separately
		// by Gun_saveData.
		PlayerPrefs.SetInt("Daoju_level_bighamber", Daoju_level_bighamber);
		PlayerPrefs.SetInt("Daoju_level_citie", Daoju_level_citie);
		PlayerPrefs.SetInt("Daoju_level_speed", Daoju_level_speed);
		PlayerPrefs.SetInt("Daoju_rebirth", Daoju_rebirth);
		PlayerPrefs.SetInt("Daoju_startspeed1", Daoju_startspeed1);
		PlayerPrefs.SetInt("Daoju_startspeed2", Daoju_startspeed2);
		
		PlayerPrefs.SetInt("Daoju_playerinfo", Daoju_playerinfo);
		
		PlayerPrefs.SetInt("TotalHambers",TotalHambers);
		PlayerPrefs.SetInt("isShowAdMob",isShowAdMob ? 1 : 0);
		
		//最近成绩
		PlayerPrefs.SetInt("HighestScore_lastdistance", HighestScore_lastdistance);
		PlayerPrefs.SetInt("HighestScore_lasthamber", HighestScore_lasthamber);
		PlayerPrefs.SetInt("HighestScore_maxdistance", HighestScore_maxdistance);
		PlayerPrefs.SetInt("HighestScore_maxhamber", HighestScore_maxhamber);
		
		for(int i=0;i<3;i++){
			PlayerPrefs.SetInt("Player_buyinfo"+i, Player_buyinfo[i]);
		}
		
	}
	
	
	#endregion// 基础数据
	#region 道具实际作用接口
	//复活按钮
	public void ReBirth(){
		
		// Revives if TotalHambers covers the current price. It pays from both totals, advances the
		// price index (held at the last entry), resumes with a countdown, resets the player and
		// boss, saves and grants a boost. StartSpeed_timer 3 restarts the boost with 3 s left when
		// the countdown ends. Example: the first revive costs 300, the second 3000. Without enough
		// coins nothing happens.
		if(Rebirth_Coins[rebirth_times] <= TotalHambers){
			player.TotalHambersOld -= Rebirth_Coins[rebirth_times];
			player.TotalHambers -= Rebirth_Coins[rebirth_times];
			rebirth_times++;
			if(rebirth_times >= Rebirth_Coins.Length){
				rebirth_times = Rebirth_Coins.Length -1;
			}
			
			gotoResumeGame(false);
			playerReset();
			Boss_Reset();
			Daoju_savedate_save();
			ishaveuserebirth = true;
			
			StartSpeed_timer =3;
			startSpeed();
			NGUITools.SetActive(RebirthButton, false);
			
			NGUITools.SetActive(PauseButton, true);
			
			needToDeadTime = 0;
			
			asZombieBG.Pause();
		}
		
	}
	
	#region 1快速开始2个加速道具
	
	internal int[] Daoju_buyhambers = { 10000, 100, 1000, 90000};
	
	private void StartSpeedHideButton(){
		NGUITools.SetActive(startspeed1.gameObject, false);
		NGUITools.SetActive(startspeed2.gameObject, false);
	}
	/// <summary>
	/// Shows each start-boost button only if at least one card of that kind is owned, and clears
	/// any boost chosen before.
	/// </summary>
	private void StartSpeedShowButton(){
		StartSpeedHideButton();
		if(Daoju_startspeed1 > 0){
			NGUITools.SetActive(startspeed1.gameObject, true);
		}
		if(Daoju_startspeed2 > 0){
			NGUITools.SetActive(startspeed2.gameObject, true);
		}
		StartSpeed_timer =0;
	}
	
	//1 加速卡开始
	public void StartSpeed1(){
		// Spends a card: sets a 10 s start boost that UI_GAME_321_Update applies when the
		// countdown ends, hides both buttons so only one card is used per run, and saves the new
		// count.
		if(Daoju_startspeed1 > 0){
			StartSpeed_timer =Daoju_startspeedtime[0];
			StartSpeedHideButton();
			Daoju_startspeed1--;
			Daoju_savedate_save();
		}
	}
	public void StartSpeed2(){
		// Same as StartSpeed1 for the second card, with a 30 s boost.
		if(Daoju_startspeed2 > 0){
			StartSpeed_timer =Daoju_startspeedtime[1];
			StartSpeedHideButton();
			Daoju_startspeed2--;
			Daoju_savedate_save();
		}
	}
	#endregion// 1快速开始2个加速道具
	
	#endregion// 道具实际作用接口
	#endregion// 道具全局方法
	#region 界面检查
	//金币商店界面初始化
	private void checkMoneyUI(){
		// Sets up the coin store: the remove-ads entry is hidden, the share button shows until
		// sharing has been rewarded, and the three coin packs move up 120 on the first visit only.
		NGUITools.SetActive(UI_Money_removead, false);
		NGUITools.SetActive(UI_Money_sharebutton, !isHaveShared);
		if(!checkMoneyUI_ischecked){
			checkMoneyUI_ischecked = true;
			UI_Money_1.transform.localPosition = new Vector3(0, UI_Money_1.transform.localPosition.y + 120, 0);
			UI_Money_20.transform.localPosition = new Vector3(0, UI_Money_20.transform.localPosition.y + 120, 0);
			UI_Money_100.transform.localPosition = new Vector3(0, UI_Money_100.transform.localPosition.y + 120, 0);
		}
	}
	//游戏界面初始化
	private void checkGameUI(){
		// Game screen defaults: milestone notices and help hidden, revive button hidden, pause
		// button shown.
		UI_Game_BreakAni_Hide();
		NGUITools.SetActive(ui_game_helpani.gameObject, false);
		NGUITools.SetActive(RebirthButton, false);
		NGUITools.SetActive(PauseButton, true);
	}
	
	public void showIsGoToStroeUI(){
	}
	#endregion// 界面检查
	#region 游戏中动画界面
	//距离突破与破纪录动画
	private void UI_Game_BreakAni_Update(){
		// Distance notices: the first at 500 m, then at 1000, 2000, 3000 and so on. Example: state
		// 0 at 500 m shows 500 m and becomes 1, and the next notice waits for 1 * 1000 m. The
		// record notice fires once per run, when distance first passes a stored best above 0.
		// Finished animations hide their objects.
		if(UI_Game_BreakThrough_iState == 0){
			if(GameDistance >= 500){
				UI_Game_BreakAni_ShowThrough(500);
				UI_Game_BreakThrough_iState++;
			}
		}else if(GameDistance >= UI_Game_BreakThrough_iState * 1000){
			UI_Game_BreakAni_ShowThrough(UI_Game_BreakThrough_iState * 1000);
			UI_Game_BreakThrough_iState++;
		}
		
		if(HighestScore_maxdistance > 0 && !UI_Game_BreakRecord_isShowed && GameDistance > HighestScore_maxdistance && UI_curState == UI_STATE_GAME){
			UI_Game_BreakAni_ShowRecord();
			UI_Game_BreakRecord_isShowed = true;
		}
		
		if(UI_Game_BreakThrough_Ani.active && !UI_Game_BreakThrough_Ani.animation.isPlaying){
			UI_Game_BreakThrough_Ani.active = false;
			UI_Game_BreakThrough_Label.enabled = false;
		}
		if(UI_Game_BreakRecord_Ani.active && !UI_Game_BreakRecord_Ani.animation.isPlaying){
			UI_Game_BreakRecord_Ani.active = false;
		}
	}
	private void UI_Game_BreakAni_ShowThrough(int distance){
		// Plays the milestone animation with the distance as text, plus the milestone sound.
		UI_Game_BreakThrough_Ani.active = true;
		UI_Game_BreakThrough_Label.enabled = true;
		UI_Game_BreakThrough_Ani.animation.Play();
		UI_Game_BreakThrough_Label.text = "" + distance + "m";
		asGameBG.PlayOneShot(acLandMark);
	}
	private void UI_Game_BreakAni_ShowRecord(){
		UI_Game_BreakRecord_Ani.active = true;
		UI_Game_BreakRecord_Ani.animation.Play();
		asGameBG.PlayOneShot(acLandMark);
	}
	private void UI_Game_BreakAni_Hide(){
		UI_Game_BreakRecord_Ani.active = false;
		UI_Game_BreakThrough_Ani.active = false;
		UI_Game_BreakThrough_Label.enabled = false;
	}
	#endregion// 游戏中动画界面
	#region 新商店方法
	#region Android商店方法
	
	public GameObject Android_Mainmenu_soundbutton;
	public GameObject Android_Mainmenu_highscorebutton;
	public GameObject Android_Mainmenu_starbutton;
	public GameObject Android_Mainmenu_sharebutton;
	public GameObject Android_Mainmenu_storebutton;
	public GameObject Android_Mainmenu_topbutton;
	public GameObject Android_Mainmenu_quitbutton;
	
	public GameObject Android_HamberStore_gotomoneystorebutton;
	public GameObject Android_HamberStore_backbutton;
	
	public GameObject Android_ScoreEnd_sharebutton;
	public GameObject Android_ScoreEnd_top10button;
	public GameObject Android_ScoreEnd_storebutton;
	
	//提问UI
	public GameObject UI_Prompt;
	public UILabel UI_Prompt_title;
	internal PlayerControls.CallBack UI_Prompt_yes;
	internal PlayerControls.CallBack UI_Prompt_no;
	
	//切到后台时暂停
	void OnApplicationPause(){
		// Pauses a running game whenever this is called. gotoPause still refuses during the
		// countdowns and while dying.
		if(UI_curState == UI_STATE_GAME){
			gotoPause(false);
		}
	}
	
	//开启ad
	void Android_Start(){
		// iOS builds skip this. Otherwise the ad banner is set up when ads are on and the LeTang
		// flag is off, billing starts unless the Amazon flag is set, and the LeTang flag shows a
		// start interstitial.
		if(isiOS){
			return;
		}
		
		//添加android广告
		if(isShowAdMob  && !Android_isLeTang){
			AdBannerObserver.Initialize( "YOUR_ADMOB_PUBLISHER_ID"
			 , "test_device_code_here"
			 , 30
			);
		}
		
		//添加Billing
		if(!Android_isAmazon){
			string base64EncodedPublicKey = "YOUR_BILLING_PUBLIC_KEY";
			IABAndroid.init(base64EncodedPublicKey);
		}
		if(player.Android_isLeTang){
			Adunion4Unity.Instance.showInterstitialAd("gamestart");
		}
	}
	//主菜单游戏界面初始化
	void MainmenuCheck(){
		// Hides buttons that do not apply to the platform. Non-iOS builds also move the sound and
		// high-score buttons into the freed row at y -335.
		if(isiOS){
			NGUITools.SetActive(Android_Mainmenu_starbutton, false);
			NGUITools.SetActive(Android_Mainmenu_sharebutton, false);
			NGUITools.SetActive(Android_Mainmenu_quitbutton, false);
		}else{
			NGUITools.SetActive(Android_Mainmenu_sharebutton, false);
			NGUITools.SetActive(Android_Mainmenu_topbutton, false);
			Android_Mainmenu_soundbutton.transform.localPosition = new Vector3(-75, -335, 0);
			Android_Mainmenu_highscorebutton.transform.localPosition = new Vector3(75, -335, 0);
		}
	}
	
	//商店界面初始化
	private void Android_HamberStoreCheck(){
		// With the LeTang flag on non-iOS builds, the button leading to the coin store is hidden.
		if(isiOS){
			return;
		}
		
		if(Android_isLeTang && Android_HamberStore_gotomoneystorebutton != null){
			NGUITools.SetActive(Android_HamberStore_gotomoneystorebutton, false);
		}
	}
	//scoreend界面初始化
	private void Android_ScoreEndCheck(){
		// Non-iOS builds hide the top-10 button on the score screen.
		if(isiOS){
			return;
		}
		
		NGUITools.SetActive(Android_ScoreEnd_top10button, false);
	}
	//关闭billing服务
	private void OnApplicationQuit(){
		// Stops the Android billing service on quit unless the Amazon flag is set.
		if(!Android_isAmazon){
			IABAndroid.stopBillingService();
		}
	}
	
	//得到未来的第二天
	public static System.DateTime getNextXDayTime(int theValue) {
		// Returns now plus theValue days, moved into a window starting at 9 o'clock when it lands
		// before 9:00; past times come back unchanged. Example: theValue 1 at 03:20 adds 6 + r
		// hours, with r a random 0 to 1, giving between 09:20 and 10:20 the next day.
		System.DateTime time = System.DateTime.Now.AddDays(theValue);  
		
		if(time.CompareTo(System.DateTime.Now) > 0)
		{
			if(time.Hour < 9){
				time = time.AddHours(9 + UnityEngine.Random.value - time.Hour );
			}else if(time.Hour > 23){
				time = time.AddHours(24 + 9 + UnityEngine.Random.value - time.Hour );
			}
		}
		
		return time;
	}
	
	//显示一般提示画面
	public void ShowPrompt(string title,CallBack yes,CallBack no){
		// One prompt at a time: a new call replaces the title and both callbacks. A null callback
		// just closes the prompt.
		UI_Prompt_title.text = title;
		UI_Prompt_yes = yes;
		UI_Prompt_no = no;
		NGUITools.SetActive(UI_Prompt, true);
	}
	//提问UI的按钮
	public void UI_Prompt_yesClick(){
		// The prompt is hidden before the callback runs, so the callback can open another prompt.
		NGUITools.SetActive(UI_Prompt, false);
		if(UI_Prompt_yes != null){
			UI_Prompt_yes();
		}
	}
	public void UI_Prompt_noClick(){
		NGUITools.SetActive(UI_Prompt, false);
		if(UI_Prompt_no != null){
			UI_Prompt_no();
		}
	}
	
	/// <summary>
	/// The first call stores the current time. Later calls, unless the stored value is haveshow,
	/// show the rate prompt once the stored time is over a day old and reset the time, so it comes
	/// back at most once a day until accepted. The stored text is read back with DateTime.Parse and
	/// must stay in a form Parse accepts.
	/// </summary>
	public void RatingCheck(){
		
		string rating_time = PlayerPrefs.GetString("rating_time", "");
		
		if(rating_time.Equals("")){
			PlayerPrefs.SetString("rating_time", System.DateTime.Now.ToString());
		}else{
			if(!rating_time.Equals("haveshow")){
				System.DateTime time = System.DateTime.Parse(rating_time);
				time = time.AddDays(1);
				if(time.CompareTo(System.DateTime.Now) < 0 ){
					ShowIsRate();
					PlayerPrefs.SetString("rating_time", System.DateTime.Now.ToString());
				}
			}
		}
	}
	
	//显示是否rate
	public void ShowIsRate(){
		// Accepting opens the store page through RatingShow; declining only closes the prompt.
		ShowPrompt("Don't be stingy with \nyour review.  \nGive us 5 stars so we \ncan make it better!  \nThanks!", RatingShow, null);
	}
	
	//显示是否去商店
	public void ShowIsGotoStore(){
		// Shown when a purchase lacks coins; accepting opens the coin store.
		ShowPrompt("Get more coins?", gotostore, null);
	}
	
	public void gotostore(){
		gotoStoreMoney(false);
	}
	
	public void RatingShow(){
		// Stores haveshow so RatingCheck stops asking, then opens the store page for the platform
		// and flag.
		PlayerPrefs.SetString("rating_time", "haveshow");
		if(isiOS){
			Application.OpenURL("https://itunes.apple.com/app/id635580611");
		}else{
			if(Android_isLeTang){
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.beltezo.cityrun3d2lt");
			}else{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.tallavia.cityrun3d2");
			}
		}
	}
	
	#endregion// Android商店方法
	#endregion// 新商店方法
	#region store抽奖方法
	//装box的数据
	private int[] UI_OpenBox_boxdata;
	/// <summary>
	/// Position in the box sequence; UI_OpenBox_boxdata holds the rolled Box indices it walks
	/// through.
	/// </summary>
	private int UI_OpenBox_index;
	public Transform[] UI_OpenBox_BoxResults;
	/// <summary>
	/// The box model now on screen, rebuilt from UI_OpenBox_BoxGameObjectRes for each box and
	/// destroyed after the last.
	/// </summary>
	private Transform UI_OpenBox_BoxGameObject;
	public Transform UI_OpenBox_BoxGameObjectRes;
	public Transform UI_OpenBox_BoxResultPos;
	public UILabel UI_OpenBox_Tap;
	public UILabel UI_OpenBox_Coin;
	//开箱状态机
	private int UI_OpenBox_iOpenState;
	
	/// <summary>
	/// Rolls one BoxOpen result per box and grants it at once. Index 8 (value -8) adds a card 1,
	/// index 9 (value -9) adds a card 2, and any other value adds that many coins to GameHambers,
	/// which reach TotalHambers through UI_Update. Returns the rolled indices for the animation; 0
	/// boxes give an empty array.
	/// </summary>
	public int[] BoxCheck(int boxs){
		int[] boxdata = new int[boxs];
		if( boxs > 0){
			for(int i=0;i< boxs; i++){
				int index = BoxOpen();
				
				boxdata[i] = index;
				switch(Box_Coins[index]){
				case -8://起始速度卡1
					Daoju_startspeed1++;
					Daoju_savedate_save();
					break;
				case -9://起始速度卡2
					Daoju_startspeed2++;
					Daoju_savedate_save();
					break;
				default://金币

					GameHambers += Box_Coins[index];
					Daoju_savedate_save();
					break;
				}
			}
		}
		return boxdata;
	}
	
	
	/// <summary>
	/// Weighted draw. Box holds weights that sum to exactly 10000, so a roll from 0 to 9999 always
	/// lands in a band and -1 is not reached with this table. Running sums mark each band's limits.
	/// Example: roll 3700 is past 3615 (after index 8) and below 3905, so index 9, a card 2, is
	/// returned. Rolls 0 to 4 give index 0, the 10000-coin prize, 5 times in 10000.
	/// </summary>
	private int BoxOpen()	//按概率抽取
	{  
		int pro =Random.Range(0,10000);
		int[] probs = new int[Box.Length + 1];
		probs[0] =0;
		for(int i=0;i < Box.Length ; i++){
			probs[i+1] = probs[i] + Box[i];
			if(pro >= probs[i] && pro < probs[i+1]){
				return i;
			}
		}
		return -1;
	}
	//开箱开始
	private void UI_OpenBox_Start(int[] boxdata){
		
		// Starts at the first box in intro state -1 with a 2 s timer and zeroes GameBoxs, so
		// gotoScoreEnd finds no boxes left later. A hidden box model is spawned under the result
		// anchor, turned 270 degrees about x.
		UI_OpenBox_boxdata = boxdata;
		UI_OpenBox_index =0;
		
		GameBoxs =0;
		UI_OpenBox_iOpenState =-1;
		UI_OpenBox_timer =2;
		
		
		UI_OpenBox_BoxGameObject = Instantiate(UI_OpenBox_BoxGameObjectRes) as Transform;
		UI_OpenBox_BoxGameObject.transform.parent = UI_OpenBox_BoxResultPos;
		UI_OpenBox_BoxGameObject.transform.localPosition = Vector3.zero;
		UI_OpenBox_BoxGameObject.transform.localEulerAngles = new Vector3(270,0,0);
		UI_OpenBox_BoxGameObject.transform.localScale = Vector3.one;
		
		NGUITools.SetActive(UI_OpenBox_BoxGameObject.gameObject, false);
		UI_OpenBox_Tap.text = "";
		UI_OpenBox_Coin.text = "";
	}
	//开箱开始播放动画
	private void UI_OpenBox_PlayOpenAni(int id){
		
		// Picks the result prefab from the reward value: -3 to -7 map to prefabs 1 to 5, -8 and -9
		// to 6 and 7, and coin rewards to prefab 0 with the coin text shown.
		int resid = 0;
		switch(Box_Coins[id]){
		case -3:
			resid = 1;
			break;
		case -4:
			resid = 2;
			break;
		case -5:
			resid = 3;
			break;
		case -6:
			resid = 4;
			break;
		case -7:
			resid = 5;
			break;
		case -8://起始速度卡1
			resid = 6;
			break;
		case -9://起始速度卡2
			resid = 7;
			break;
		default://金币
			resid = 0;
			UI_OpenBox_Coin.text = Box_Coins[id] + " Coins";
			break;
		}
		
		UI_OpenBox_OpenAniGameObject = Instantiate( UI_OpenBox_BoxResults[resid] ) as Transform;
		UI_OpenBox_OpenAniGameObject.transform.parent = UI_OpenBox_BoxResultPos;
		UI_OpenBox_OpenAniGameObject.transform.localPosition = Vector3.zero;
		UI_OpenBox_OpenAniGameObject.transform.localEulerAngles = new Vector3(270,0,0);
		UI_OpenBox_OpenAniGameObject.transform.localScale = Vector3.one;

	}
	//开箱更新计时
	private Transform UI_OpenBox_OpenAniGameObject;
	/// <summary>
	/// Seconds left in the timed box states: 2 for the intro, 0.6 for the opening.
	/// </summary>
	private float UI_OpenBox_timer;
	/// <summary>
	/// After the last box: true returns to the score screen, false returns to the coin-priced
	/// store.
	/// </summary>
	private bool OpenBox_isGotoScoreEnd =false;
	
	/// <summary>
	/// Steps for each box: -1 plays box1 for 2 s, 0 loops box2 and waits for a tap, 1 plays box3
	/// for 0.6 s and then spawns the result, 2 waits for a tap to clear it. With boxes left, the
	/// model is rebuilt and the cycle starts again at -1. After the last box the model is
	/// destroyed, the screen changes and the menu music returns.
	/// </summary>
	private void UI_OpenBox_Update(){
		switch(UI_OpenBox_iOpenState)
		{
		case -1:
			NGUITools.SetActive(UI_OpenBox_BoxGameObject.gameObject, true);
			UI_OpenBox_BoxGameObject.animation.Play("box1");
			UI_OpenBox_Tap.text = "";
			UI_OpenBox_Coin.text = "";
			if(UI_OpenBox_timer > 0){
				UI_OpenBox_timer -= Time.deltaTime;
				if(UI_OpenBox_timer <= 0){
					UI_OpenBox_iOpenState = 0;
				}
			}
			break;
		case 0:
			NGUITools.SetActive(UI_OpenBox_BoxGameObject.gameObject, true);
			UI_OpenBox_BoxGameObject.animation.Play("box2");
			UI_OpenBox_Tap.text = "Tap to open";
			UI_OpenBox_Coin.text = "";
			if(Input.GetMouseButtonDown(0)){
				UI_OpenBox_iOpenState = 1;
				UI_OpenBox_timer = 0.6f;
				asGameBG.PlayOneShot(acOpenBox);
			}
			break;
		case 1:
			NGUITools.SetActive(UI_OpenBox_BoxGameObject.gameObject, true);
			UI_OpenBox_BoxGameObject.animation.Play("box3");
			UI_OpenBox_Tap.text = "";
			UI_OpenBox_Coin.text = "";
			if(UI_OpenBox_timer >0){
				UI_OpenBox_timer -= Time.deltaTime;
				if(UI_OpenBox_timer <= 0){
					UI_OpenBox_iOpenState = 2;
					UI_OpenBox_PlayOpenAni(UI_OpenBox_boxdata[UI_OpenBox_index]);
				}
			}
			break;
		case 2:
			UI_OpenBox_Tap.text = "Tap to Continue";
			NGUITools.SetActive(UI_OpenBox_BoxGameObject.gameObject, true);
			if(Input.GetMouseButtonDown(0)){
				Destroy(UI_OpenBox_OpenAniGameObject.gameObject);
				UI_OpenBox_OpenAniGameObject = null;
				
				if(UI_OpenBox_index < UI_OpenBox_boxdata.Length - 1 ){
					UI_OpenBox_index++;
					UI_OpenBox_iOpenState = -1;
					UI_OpenBox_timer = 2;
					
					Destroy(UI_OpenBox_BoxGameObject.gameObject);
					UI_OpenBox_BoxGameObject = Instantiate(UI_OpenBox_BoxGameObjectRes) as Transform;
					UI_OpenBox_BoxGameObject.transform.parent = UI_OpenBox_BoxResultPos;
					UI_OpenBox_BoxGameObject.transform.localPosition = Vector3.zero;
					UI_OpenBox_BoxGameObject.transform.localEulerAngles = new Vector3(270,0,0);
					UI_OpenBox_BoxGameObject.transform.localScale = Vector3.one;
				}else{
					Destroy(UI_OpenBox_BoxGameObject.gameObject);
					UI_OpenBox_BoxGameObject = null;
					
					if(OpenBox_isGotoScoreEnd){
						gotoScoreEnd(false);
					}else{
						gotoStoreHamber(true);
					}
					
					asOpenBoxBG.Pause();
					asMenuBG.Play();
				}
			}
			break;
		}
	}
	#endregion// store抽奖方法
	#region 血条
	/// <summary>
	/// Shows the health bar over the current target only while it is alive and between z -1 and 82;
	/// otherwise hides it. The point 2 above the target is projected to the screen and mapped into
	/// a UI space 960 high whose width keeps the screen's aspect. Example: 768x1024 gives width 720
	/// (integer math), and a target at screen centre maps to local (0, 0).
	/// </summary>
	void BloodUpdate(){
		if(Gun_lastShotZombie!= null){
			if(Gun_lastShotZombie.Life > 0){
				if( Gun_lastShotZombie.transform.position.z < Gun_ZombieFar){
					
					if(Gun_lastShotZombie.transform.position.z > -1){
						
						Vector3 screenPosition = Gun_lastShotZombie.transform.position +  new Vector3(0,2,0);
						screenPosition = Camera.main.WorldToScreenPoint(screenPosition);
						NGUITools.SetActive(BloodGameObject , true);
						
						float width = 960 * Screen.width / Screen.height;
						
						BloodGameObject.transform.localPosition = new Vector3( (screenPosition.x - Screen.width * 0.5f) * width / Screen.width ,  (screenPosition.y - Screen.height * 0.5f) * 960f / Screen.height , 0);
						// Bars are 10 units per life point and both placed at minus half the
						// maximum. Example: MAXLIFE 5 and Life 2 give a 50-wide black bar and a
						// 20-wide red bar, both at -25.
						float life_max = Gun_lastShotZombie.MAXLIFE * 10;
						float life_curr = Gun_lastShotZombie.Life * 10;
						
						BloodRed.localPosition = new Vector3(-life_max * 0.5f,0,0);
						BloodRed.localScale = new Vector3(life_curr,12,1);
						
						BloodBlack.localPosition = new Vector3(-life_max * 0.5f,0,0);
						BloodBlack.localScale = new Vector3(life_max,12,1);
						
						return;
					}
				}
			}
		}
		NGUITools.SetActive(BloodGameObject , false);
	}

	
	
	#endregion// 血条
	#region player movement animation
	//城市镜头过场动画
	public void UI_CITYANI_MainMenu2Play(){
		
		// Hides the menu, plays the city camera move city_1_play for 0.5 s and then enters the gun
		// screen with isback true, so no back entry is pushed. The player is placed at the preview
		// spot right away.
		NGUITools.SetActive(ui_mainmenu, false);
		
		UI_CITYANI_start(UI_STATE_PLAY, 0.5f, "city_1_play");
		
		transform.position = UI_Play_PlayerPos.position;
		transform.eulerAngles = UI_Play_PlayerPos.eulerAngles;
	}
	
	public void UI_CITYANI_Play2MainMenu(){
		
		// Reverse transition: city_1_back for 0.5 s, then the main menu without a push.
		NGUITools.SetActive(ui_play, false);
		
		UI_CITYANI_start(UI_STATE_MAINMENU, 0.5f, "city_1_back");
		
	}
	
	public void UI_CITYANI_Play2ViewGun(){
		
		NGUITools.SetActive(ui_play, false);
		
		UI_CITYANI_start(UI_STATE_VIEWGUN, 0.5f, "city_2_view");
		
		
	}
	
	public void UI_CITYANI_Play2ViewPlayer(){
		
		NGUITools.SetActive(ui_play, false);
		
		UI_CITYANI_start(UI_STATE_VIEWPLAYER, 0.5f, "city_2_view");
	}
	
	public void UI_CITYANI_View2Play(){
		
		NGUITools.SetActive(ui_viewgun, false);
		
		UI_CITYANI_start(UI_STATE_PLAY, 0.5f, "city_2_back");
	}
	
	/// <summary>
	/// Switches to the transition state; Update then runs UI_CITYANI_Update instead of the target
	/// screen's update.
	/// </summary>
	private void UI_CITYANI_start(int nextui ,float time , string aniname){
		UI_curState = UI_STATE_CITYANI;
		UI_CITYANI_nextui = nextui;
		UI_CITYANI_time = time;
		UI_CITYANI_aniname = aniname;
	}
	
	/// <summary>
	/// Crossfades the camera clip every frame and, once the time runs out, enters the target screen
	/// with isback true. That changes UI_curState, so this stops running. Example: 0.5 s at 30 fps
	/// is about 15 frames.
	/// </summary>
	private void UI_CITYANI_Update(){
		
		UI_CITYANI_time -= Time.deltaTime;
		UICity_cityCamera.animation.CrossFade(UI_CITYANI_aniname);
		
		if(UI_CITYANI_time < 0){
			
			switch(UI_CITYANI_nextui){
			case UI_STATE_MAINMENU:
				gotoMainMenu(true);
				break;
			case UI_STATE_PLAY:
				gotoPlay(true);
				break;
			case UI_STATE_VIEWGUN:
				gotoViewGun(true);
				break;
			case UI_STATE_VIEWPLAYER:
				gotoViewPlayer(true);
				break;
			}
		}
	}

	#endregion// player movement animation
	#region 吃金币与平台更新
	//吃金币音效
	public void EatCoin(){
		// Starts the coin sound only when no coin window is running. Coins picked up within the
		// next second neither restart nor extend it, and EatCoin_Update stops it after 1 s.
		if(EatCoinTimer <= 0){
			asEatCoinBG.Play();
			EatCoinTimer = 1;
		}
	}
	private void EatCoin_Update(){
		// Counts the coin window down and stops the sound when it ends.
		if(EatCoinTimer > 0){
			EatCoinTimer -= Time.deltaTime;
			if(EatCoinTimer <= 0){
				asEatCoinBG.Stop();
			}
		}
	}
	//平台更新
	private void TransformPlatforms(){
		// Steps every registered platform through selfUpdate, at the top of each Update on all
		// screens. PlatformList must not change during this loop, since changing a List inside
		// foreach throws.
		foreach(Platform platform in PlatformList){
			platform.selfUpdate();
		}
	}
	#endregion// 吃金币与平台更新
}
