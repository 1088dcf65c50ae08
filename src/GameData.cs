/*
 * Holds the player's save state in static fields: settings, lifetime totals, survival bests, owned
 * and equipped items, money, per-stage results and invite-code values. Each field is saved in
 * Unity PlayerPrefs under its own key. Init must run first: it builds the lists at fixed sizes,
 * seeds the starting items, calls Load to overlay saved values, and sets mIsBoot. Save and the
 * per-value Save methods refuse to write until mIsBoot is true. The purchase, stage-score and
 * survival methods change the in-memory state and then call Save, so one call writes every key at
 * once.
 */
using UnityEngine;
using System.Collections.Generic;


/////////////////////////////////////////////////////////////////////////////////////
//ゲームデータ

public static class GameData {

	//装備
	public enum EQUIP_MACHINE{
		/// <summary>
		/// In each enum, COUNT is not an item but the number of entries above it. Init uses COUNT
		/// to size the matching list, so an entry added above COUNT grows that list by one slot.
		/// </summary>
		NO_00,
		NO_01,
		NO_02,
		NO_03,
		NO_04,
		COUNT
	};
	
	public enum EQUIP_MACHINE_COLOR{
		NO_00,
		NO_01,
		NO_02,
		COUNT
	};
	
	public enum EQUIP_WEAPON_L{
		NO_00,
		NO_01,
		NO_02,
		NO_03,
		NO_04,
		COUNT
	};
	
	public enum EQUIP_WEAPON_R{
		NO_00,
		NO_01,
		NO_02,
		NO_03,
		NO_04,
		COUNT
	};

	//購入モード
	public enum ITEMMODE{
		BUY,
		POWERUP,
		COUNT
	};

	//データタイプ
	public enum ITEMTYPE{
		MACHINE,
		WEAPON_L,
		WEAPON_R,
		ITEM_POWERUP,
		ITEM_CONSUME,
		ITEM_COINS,
		COUNT
	};

	//消耗品
	public enum ITEM_CONSUME{
		NO_00,
		NO_01,
		NO_02,
		NO_03,
		NO_04,
		NO_05,
		NO_06,
		COUNT
	};
	
	public enum ITEM_POWER_UP{
		NO_00,
		NO_01,
		COUNT
	};

	//パワーアップ
	public enum POWER_UP_LEVEL
	{
		POWER_UP_LEVEL_0,
		POWER_UP_LEVEL_1,
		POWER_UP_LEVEL_2,
		POWER_UP_LEVEL_3,
		POWER_UP_LEVEL_4,
		POWER_UP_LEVEL_5,
		POWER_UP_COUNT
	};

	//ステージ
	public enum STAGE_NO{
		STAGE_00,
	};

	//最大ステージ数
	const int STAGE_NUM = 50;

	//初回プレイかどうか
	const string PREFS_FIRST_PLAY = "first_play";

	//プレイ時チュートリアルが終わっているかどうか
	const string PREFS_TUTORIAL = "tutorial";
	
	/// <summary>
	/// Tutorial flag stored as an int: 1 means the tutorial has ended and any other value means it
	/// has not. Read and written through IsTutorialEnded.
	/// </summary>
	static int mTutorial;

	//総プレイ回数
	const string PREFS_TOTAL_GAMES = "total_games";
	static int mTotalGames;

	//獲得総コイン数
	const string PREFS_TOTAL_COINS = "total_coins";
	static int mTotalCoins;

	//総倒した敵
	const string PREFS_TOTAL_KILLS = "total_kills";
	static int mTotalKills;

	//総プレイ時間
	const string PREFS_TOTAL_PLAY_TIME = "total_play_time";
	static float mTotalPlayTime;

	//サバイバル最高記録
	const string PREFS_SURVIVAL_HIGHEST_TIME = "survival_highest_time";
	static float mSurvivalHighestTime;
	
	//サバイバル最高記録
	const string PREFS_SURVIVAL_HIGHEST_KILLS = "survival_highest_kills";
	static int mSurvivalHighestKills;

	//サバイバル最高コイン
	const string PREFS_SURVIVAL_HIGHEST_COINS = "survival_highest_coins";
	static int mSurvivalHighestCoins;

	const string PREFS_COINS_BEST = "coins_best";
	const string PREFS_COMBO_BEST = "combo_best";
	const string PREFS_PROGRESS_TUTORIAL = "progress_tutorial";
	const string PREFS_STAGE_PROGRESS = "stage_progress";

	//現在の装備機体
	const string PREFS_EQUIPMENT_MACHINE = "equipment_machine";
	static int mEquipmentMachine;

	//機体に対する装備色配列
	const string PREFS_EQUIPMENT_MACHINE_COLOR = "equipment_machine_color";
	/// <summary>
	/// One entry per machine (EQUIP_MACHINE.COUNT slots) holding the color number currently
	/// equipped on that machine. This is a plain index, unlike the bitmask in
	/// mListItemMachineColor.
	/// </summary>
	static List<int> mEquipmentMachineColor;

	//装備左武器
	const string PREFS_EQUIPMENT_WEAPON_L = "equipment_weapon_l";
	static int mEquipmentWeaponL;

	//装備右武器
	const string PREFS_EQUIPMENT_WEAPON_R = "equipment_weapon_r";
	static int mEquipmentWeaponR;
	
	/// <summary>
	/// Key for mMoney. mMoney is declared public further down, and the purchase checks read it
	/// directly rather than through Money.
	/// </summary>
	const string PREFS_MONEY = "money";
	
	//機体配列
	const string PREFS_ITEMDATA_EQUIPMENT_MACHINE = "itemdata_equipment_machine";
	/// <summary>
	/// Per-machine ownership count: 0 means not owned and any value above 0 means owned. Init seeds
	/// machine 0 with 1, so the first machine is owned from the start.
	/// </summary>
	static List<int> mListItemMachine;
	
	//機体色配列
	const string PREFS_ITEMDATA_EQUIPMENT_MACHINE_COLOR = "itemdata_equipment_machine_color";
	/// <summary>
	/// Per-machine bitmask of owned colors, where bit n set means color n is owned. A value of 5
	/// (binary 101) means colors 0 and 2 are owned.
	/// </summary>
	static List<int> mListItemMachineColor;
	
	//装備左配列
	const string PREFS_ITEMDATA_EQUIPMENT_WEAPON_L = "itemdata_equipment_weapon_l";
	/// <summary>
	/// Per-slot level of each left weapon. PurchasableWeaponL allows buying while the level is
	/// below 5, so the level tops out at 5.
	/// </summary>
	static List<int> mListItemWeaponL;
	
	//装備右配列
	const string PREFS_ITEMDATA_EQUIPMENT_WEAPON_R = "itemdata_equipment_weapon_r";
	static List<int> mListItemWeaponR;
	
	//機体パワーアップ配列
	const string PREFS_ITEMDATA_POWER_UP = "itemdata_power_up";
	/// <summary>
	/// Per-entry power-up level, sized by ITEM_POWER_UP.COUNT. Entry 0 is the one
	/// EnablePowerUpHyperArmor reads.
	/// </summary>
	static List<int> mListItemPowerUp = null;

	//機体消耗品配列
	const string PREFS_ITEMDATA_CONSUME = "itemdata_consume";
	/// <summary>
	/// Stock count for each consumable, capped on purchase by GameDefine.MAX_CONSUME_ITEM.
	/// </summary>
	static List<int> mListItemConsume;
		
	//サウンドボリューム BGM
	const string PREFS_VOLUME_BGM = "volume_bgm";
	static float mVolumeBgm;
		
	//サウンドボリューム SE
	const string PREFS_VOLUME_SE = "volume_se";
	static float mVolumeSe;

	//ゲーム内通貨量
	public static int mMoney;

	//ステージスコア
	const string PREFS_STAGE_SCORE = "stage_score";
	/// <summary>
	/// All the per-stage lists are indexed by stage number and built with STAGE_NUM (50) slots. A
	/// stage number outside 0..49 makes the List indexer throw ArgumentOutOfRangeException.
	/// </summary>
	static List<int> mListStageScore;

	//ステージランク
	const string PREFS_STAGE_RANK = "stage_rank";
	static List<int> mListStageRank;
	
	//ステージクリアタイム
	const string PREFS_STAGE_CLEAR_TIME = "stage_clear_time";
	/// <summary>
	/// A clear time of 0 means the stage has no recorded time yet; UpdateStageScore treats it that
	/// way.
	/// </summary>
	static List<float> mListStageClearTime;

	//ステージ耐久率
	const string PREFS_STAGE_HEALTH_RATING = "stage_health_rating";
	static List<int> mListStageHealthRating;

	//ステージ命中率
	const string PREFS_STAGE_ACCURACY_RATING = "stage_accuracy_rating";
	static List<int> mListStageAccuracyRating;

	//ステージCQB率
	const string PREFS_STAGE_CQB_RATING = "stage_cqb_rating";
	static List<int> mListStageCQBRating;

	//最高記録更新
	static bool mIsNewRecord;

	//招待コード を登録したかどうか
	const string PREFS_INVITE_REGISTERED_CODE = "invite_registered_code";
	/// <summary>
	/// Stored as an int: 1 means an invite code has been registered and 0 means it has not (see
	/// IsRegisteredCode and SetRegisteredCode).
	/// </summary>
	static int mRegisteredCode;
	
	//招待コード を生成する時に使用した機種のMACアドレス
	const string PREFS_INVITE_MACADRESS = "invite_macaddress";
	static string mInviteMACAddress = null;
	
	//招待コード
	const string PREFS_INVITE_CODE = "invite_code";
	static string mInviteCode = null;

	//初期化が呼ばれたかどうか
	static bool mIsBoot;	

	//初期化済みかどうか
	public static bool Boot{
		// Becomes true only at the end of the first Init, after Load has run.
		get { return mIsBoot; }
	}

	//初回プレイかどうか
	static int mFirstPlay = 0;

	//初回プレイかどうか
	public static bool IsFirstPlay {
		// The sense is inverted: 0 means this is the first play. Both Init and Load default to 0,
		// so a device with no saved key reports a first play until the setter is given false and
		// Save runs.
		get {
			if( mFirstPlay == 0 ){
				return true;
			}else{
				return false;
			}
		}
		set {
			if( value == true ){
				mFirstPlay = 0;
			}else{
				mFirstPlay = 1;
			}
		}
	}

	//プレイ時チュートリアルが終わっているかどうか
	public static bool IsTutorialEnded {
		get {
			// Only the exact value 1 counts as ended, so any other saved number reads as not
			// ended.
			if( mTutorial == 1 ){
				return true;
			}else{
				return false;
			}
		}
		set {
			if( value == true ){
				mTutorial = 1;
			}else{
				mTutorial = 0;
			}
		}
	}
	
	//総プレイ回数
	public static int TotalGames {
		get { return mTotalGames; }
		// These setters cap only the upper end with Mathf.Min. A negative value passes through
		// unchanged. For example, if the cap is 1000, setting 1500 stores 1000 while setting -3
		// stores -3.
		set { mTotalGames = Mathf.Min(value, GameDefine.MAX_TOTAL_GAMES); }
	}

	//獲得総コイン数
	public static int TotalCoins {
		get {return mTotalCoins;	}
		set {mTotalCoins = Mathf.Min(value,  GameDefine.MAX_TOTAL_COINS);}
	}

	//総倒した敵の数
	public static int TotalKills {
		get { return mTotalKills; }
		set { mTotalKills = Mathf.Min(value,  GameDefine.MAX_TOTAL_KILLS);}
	}

	//総プレイ量
	public static float TotalPlayTime {
		get { return mTotalPlayTime; }
		set { mTotalPlayTime = Mathf.Min(value, GameDefine.MAX_TOTAL_PLAY_TIME); }
	}

	//サバイバル　最高時間
	public static float SurvivalHighestTime {
		get { return mSurvivalHighestTime; }
		set { mSurvivalHighestTime = Mathf.Min(value, GameDefine.MAX_HIGHEST_TIME); }
	}

	//サバイバル　最高敵撃破数
	public static int SurvivalHighestKills {
		get { return mSurvivalHighestKills; }
		set { mSurvivalHighestKills = Mathf.Min(value, GameDefine.MAX_HIGHEST_KILL); }
	}
	
	public static int SurvivalHighestCoins {
		get { return mSurvivalHighestCoins; }
		set { mSurvivalHighestCoins = Mathf.Min(value, GameDefine.MAX_TOTAL_COINS); }
	}

	
	// 所持金
	public static int Money {
		get { return mMoney; }
		// Clamps at GameDefine.MAX_MONEY. Code that writes the public mMoney field directly skips
		// this clamp.
		set { mMoney = Mathf.Min(value, GameDefine.MAX_MONEY); }
	}
	
	// プッシュ通知  ステージ番号
	public static int mPushStageNum;
	public static int PushStageNum {
		get { return mPushStageNum; }
		set { mPushStageNum = Mathf.Min(value, GameDefine.MAX_PUSH_STAGE_NUM); }
	}
	
	// 所持金 累計
	public static int mSumCharge;
	public static int SumCharge {
		get { return mSumCharge; }
		set { mSumCharge = Mathf.Min(value, GameDefine.MAX_SUM_CHARGE); }
	}
	
	//BGMボリューム
	public static float BgmVolume{
		get{return mVolumeBgm;}
		set{ mVolumeBgm = value;}
	}
	
	//SEボリューム
	public static float SeVolume{
		get{return mVolumeSe;}
		set{ mVolumeSe = value;}
	}

	//最高記録更新
	public static bool IsNewRecord {
		get { return mIsNewRecord; }
	}
	
	//機体データ設定
	public static void SetMachineData(int no, int param){
		// The machine accessors index the list directly. A no outside 0..EQUIP_MACHINE.COUNT-1
		// throws, and any call before Init finds the list still null.
		mListItemMachine[no] = param;
	}
	
	//機体データ取得
	public static int GetMachineData(int no){
		return mListItemMachine[no];
	}
	
	//機体データ購入可能かどうか
	public static bool PurchasableMachine(int index, int price){
	
		// A machine can be bought only while its entry is exactly 0, so it is a one-time purchase,
		// unlike weapons and power-ups, which stack.
		int item_machine = GetMachineData(index);
	
		if( price <= mMoney
			&& item_machine == 0 ){
			return true;
		}
		return false;
	}
	
	//機体データ購入済みかどうか
	public static bool PurchasedMachine(int index){
		int item_machine = GetMachineData(index);
		
		if( item_machine > 0 ){
			return true;
		}
		return false;
		
	}
	
	//機体データ購入
	public static void PurchaseMachine(int index, int price){
		// Neither price nor ownership is checked here; those rules sit in PurchasableMachine. The
		// entry is incremented rather than set to 1, and Save writes the money and ownership
		// changes together.
		int item_machine = GetMachineData(index);

		SubMoney(price);
		SetMachineData(index, item_machine + 1);
		
		Save();
	}
	
	//機体色データ設定
	public static void SetMachineColorData(int machine, int color){
		// Sets one bit in the machine's color mask and never clears bits. The color is masked to
		// its low five bits, so color 2 sets value 4 and color 33 sets the same bit as color 1.
		mListItemMachineColor[machine] |= (1 << (color&0x1f));
	}
	
	//機体色データ取得
	public static int GetMachineColorData(int machine){
		return mListItemMachineColor[machine];
	}
	
	//機体色データ購入可能かどうか
	public static bool PurchasableMachineColor(int machine, int color, int price){
		
		// Affordable only if the color's bit is not set yet. With a mask of 1 (only color 0
		// owned), color 1 tests 1 & 2 = 0, so it can be bought.
		int item_machine_color = GetMachineColorData(machine);

		if( price <= mMoney
			&& (item_machine_color & (1 << color)) != (1 << color) ){
			return true;
		}
		return false;
	}
	
	//機体色データ購入済みかどうか
	public static bool PurchasedMachineColor(int machine, int color){
		// True only when the bit for this color is set. Init seeds bit 0 for every machine, so
		// color 0 reports as owned from the start.
		return (mListItemMachineColor[machine] & (1 << color)) == (1 << color);
	}
	
	//機体色データ購入
	public static void PurchaseMachineColor(int machine, int color, int price){
		
		// Subtracts directly from mMoney instead of going through SubMoney, then sets the color
		// bit and saves. No price or ownership check is made here.
		mMoney -= price;
		SetMachineColorData(machine, color);

		Save();
	}

	//武器Ｌデータ設定
	public static void SetWeaponLData(int no, int param){
		mListItemWeaponL[no] = param;
	}
	
	//武器Ｌデータ取得
	public static int GetWeaponLData(int no){
		return mListItemWeaponL[no];
	}
	
	//武器データ購入可能かどうか
	public static bool PurchasableWeaponL(int index, int price){
		
		// Left weapon levels 0 through 4 can be bought, and each purchase adds 1, so the highest
		// level reachable this way is 5. The right weapon and power-up checks use the same limit.
		int item_weapon_l = GetWeaponLData(index);
		
		if( price <= mMoney 
			&& item_weapon_l < 5 ){
			return true;
		}
		return false;
	}
	
	//武器Ｌデータ購入済みかどうか
	public static bool PurchasedWeaponL(int index){
		int item_weapon_l = GetWeaponLData(index);
		
		if( item_weapon_l > 0 ){
			return true;
		}
		return false;
	}
	
	//武器Ｌデータ購入
	public static void PurchaseWeaponL(int index, int price){
		// Does not re-check the price or the level cap. It subtracts the price, increments the
		// level and saves, in that order.
		int item_weapon_l = GetWeaponLData(index);
		
		SubMoney(price);
		SetWeaponLData(index, item_weapon_l + 1);
		
		Save();
	}
	
	//武器Ｒデータ設定
	public static void SetWeaponRData(int no, int param){
		mListItemWeaponR[no] = param;
	}
	
	//武器Ｒデータ取得
	public static int GetWeaponRData(int no){
		return mListItemWeaponR[no];
	}
	
	//武器Rデータ購入可能かどうか
	public static bool PurchasableWeaponR(int index, int price){
		
		int item_weapon_r = GetWeaponRData(index);
		
		if( price <= mMoney 
			&& item_weapon_r < 5 ){
			return true;
		}
		return false;
	}
	
	//武器Ｒデータ購入済みかどうか
	public static bool PurchasedWeaponR(int index){
		int item_weapon_r = GetWeaponRData(index);
		
		if( item_weapon_r > 0 ){
			return true;
		}
		return false;
	}
	
	//武器Ｒデータ購入
	public static void PurchaseWeaponR(int index, int price){
		int item_weapon_r = GetWeaponRData(index);
		
		SubMoney(price);
		SetWeaponRData(index, item_weapon_r + 1);
	
		Save();
	}

	//パワーアップデータ設定
	public static void SetPowerUpData(int no, int param){
		mListItemPowerUp[no] = param;	
	}
	
	//パワーアップデータ取得
	public static int GetPowerUpData(int no){
		return mListItemPowerUp[no];	
	}
	
	//パワーアップ購入可能かどうか
	public static bool PurchasablePowerUp(int index, int price){
		
		// Same pattern as the weapons: affordable and below level 5.
		int power_up = GetPowerUpData(index);
		
		if( price <= mMoney
			&& power_up < 5 ){
				return true;
		}
		return false;
	}
	
	//パワーアップ購入済みかどうか
	public static bool PurchasedPowerUp(int index){
		int power_up = GetPowerUpData(index);
		
		if( power_up > 0 ){
			return true;
		}
		return false;
	}
	
	//パワーアップ購入
	public static void PurchasePowerUp(int index, int price){
		int power_up = GetPowerUpData(index);
		
		SubMoney(price);
		SetPowerUpData(index, power_up + 1);
		
		Save();
	}
	
	//パワーアップ　ハイパーアーマー有効かどうか
	public static bool EnablePowerUpHyperArmor(){
		// Hyper armor depends only on power-up entry 0 having any level above 0.
		int power_up = GetPowerUpData(0);
		
		if( power_up > 0 ){
			return true;
		}
		return false;
	}

	//消耗品アイテムデータ設定
	public static void SetConsumeData(int no, int param){
		mListItemConsume[no] = param;
	}
	
	//消耗品アイテムデータ取得
	public static int GetConsumeData(int no){
		return mListItemConsume[no];
	}
	
	//消耗品アイテムデータ購入可能かどうか
	public static bool PurchasableConsume(int index, int price){
		
		// Consumable NO_00 cannot be stocked: once its count is above 0, buying it is refused
		// whatever the money. The other consumables can be bought up to
		// GameDefine.MAX_CONSUME_ITEM.
		int consume = GetConsumeData(index);
		
		//高機動はストック不可
		if(index == (int)ITEM_CONSUME.NO_00 && consume > 0)
		{
			return false;
		}
		
		if( price <= mMoney
			&& consume < GameDefine.MAX_CONSUME_ITEM){
			return true;
		}
		return false;
	}
	
	//消耗品アイテムデータ購入
	public static void PurchaseConsume(int index, int price){
		// Adds one to the stock after subtracting the price, then saves. Limits are left to
		// PurchasableConsume.
		int consume = GetConsumeData(index);
		
		SubMoney(price);
		SetConsumeData(index, consume + 1);
		
		Save();
	}
	
	//消耗品アイテムデータ使用
	public static bool UseCosume(int index){
		int consume = GetConsumeData(index);

		// Returns false and changes nothing when the stock is 0. For NO_00 the count is never
		// decremented, so once bought it stays at 1 and every later use returns true. Other items
		// lose one unit per use, and that change is not saved here.
		if( consume > 0 ){
			
			//高機動はストック持たない
			if(index != (int)ITEM_CONSUME.NO_00)
			{
				SetConsumeData(index, consume - 1);
			}
			
			return true;
		}
		return false;
	}
	
	//装備機体　設定
	public static void SetEquipmentMachine(int no){
		mEquipmentMachine = no;
	}
	
	//装備機体取得
	public static int GetEquipmentMachine(){
		return mEquipmentMachine;
	}
	
	//装備機体色　設定
	public static void SetEquipmentMachineColor(int machine, int no){
		// Stores a color index per machine. It is not checked against the owned-color mask.
		mEquipmentMachineColor[machine] = no;
	}
	
	//装備機体色取得
	public static int GetEquipmentMachineColor(int machine){
		return mEquipmentMachineColor[machine];
	}
	
	//装備左武器　設定
	public static void SetEquipmentWeaponL(int no){
		mEquipmentWeaponL = no;
	}
	
	//装備左武器取得
	public static int GetEquipmentWeaponL(){
		return mEquipmentWeaponL;
	}
	
	//装備右武器　設定
	public static void SetEquipmentWeaponR(int no){
		mEquipmentWeaponR = no;
	}
	
	//装備右武器取得
	public static int GetEquipmentWeaponR(){
		return mEquipmentWeaponR;
	}

	//お金増やす
	public static void AddMoney(int addMoney){
		// Adds and then caps at GameDefine.MAX_MONEY. For example, if the cap is 9999, money is
		// 9990 and 20 is added, the result is 9999.
		mMoney = Mathf.Min(mMoney + addMoney,  GameDefine.MAX_MONEY);
	}

	//お金減らす
	public static void SubMoney(int subMoney){
		// Only the upper cap applies, so the result can go below zero when subMoney is larger than
		// mMoney. The price <= mMoney rule is held in the Purchasable methods.
		mMoney = Mathf.Min(mMoney - subMoney, GameDefine.MAX_MONEY);
	}

	//ステージランク設定
	public static void SetStageRank(int stageNo, int rank){
		// Unlike the other stage setters, this one saves immediately. That Save also writes any
		// best-metric changes made just before it in UpdateStageScore.
		mListStageRank[stageNo] = rank;	
		Save();
	}

	//ステージランク取得
	public static int GetStageRank(int stageNo){
		return mListStageRank[stageNo];
	}

	//ステージクリア時間　設定
	public static void SetStageClearTime(int stageNo, float time){
		mListStageClearTime[stageNo] = time;	
	}
	
	//ステージクリア時間取得
	public static float GetStageClearTime(int stageNo){
		return mListStageClearTime[stageNo];
	}

	//ステージ回復率　設定
	public static void SetStageHealthRating(int stageNo, int rating){
		mListStageHealthRating[stageNo] = rating;	
	}

	//ステージ回復率取得
	public static int GetStageHealthRating(int stageNo){
		return mListStageHealthRating[stageNo];
	}

	//ステージ命中率　設定
	public static void SetStageAccuracyRating(int stageNo, int rating){
		mListStageAccuracyRating[stageNo] = rating;	
	}
	
	//ステージ命中率取得
	public static int GetStageAccuracyRating(int stageNo){
		return mListStageAccuracyRating[stageNo];
	}
	
	//ステージCQB率　設定
	public static void SetStageCQBRating(int stageNo, int rating){
		mListStageCQBRating[stageNo] = rating;	
	}
	
	//ステージCQB率取得
	public static int GetStageCQBRating(int stageNo){
		return mListStageCQBRating[stageNo];
	}
	
	//ステージアンロック判定
	public static bool IsStageUnlocked(int stageNo){
		// Stage 0 is always open. Any other stage opens once the previous stage has a rank above
		// 0, and CalcStageRank never returns less than 1 for a recorded clear.
		if(stageNo == 0)
		{
			//最初のステージは開放
			return true;
		}

		//前ステージをクリアしたかどうか
		int stage_rank = GetStageRank(stageNo - 1);
		
		if( stage_rank > 0 ){
			//クリアしているならOK
			return true;
		}
		return false;
	}

	//リストア回数加算
	public static void AddRestoreCount(int count) {
		// Raises mRestoreCheck to 1; Save and Load keep it under RESTORE_CHECK.
		mRestoreCheck = 1;
	}
	
	//リストア回数減算
	public static void SubRestoreCount(int count) {
		// Sets mRestoreCheck back to 0.
		mRestoreCheck = 0;
	}

	//ステージスコア算出
	public static void UpdateStageScore(int stageNo, float clearTime, int healthRaing, int accuracyRating, int cqbRating, int beatSuccessNum){
		
		//今までの記録をロード
		int rank = GetStageRank(stageNo);
		// Loads the stored bests for this stage so each metric can be compared with this run on
		// its own terms.
		float bast_clear_time = GetStageClearTime(stageNo);
		int bast_health_rating = GetStageHealthRating(stageNo);
		int bast_accuracy_rating = GetStageAccuracyRating(stageNo);
		int bast_cqb_rating = GetStageCQBRating(stageNo);

		//評価に基づいて記録を更新
		if(bast_clear_time <= 0.0f || bast_clear_time > clearTime) {
			// A stored time of 0 or less counts as no record, so the first clear always writes its
			// time. After that, only a strictly faster time replaces it. Each rating is kept only
			// if this run beats it, and each is updated independently of the others.
			SetStageClearTime(stageNo, clearTime);
		}
		if(bast_health_rating < healthRaing) {
			SetStageHealthRating(stageNo, healthRaing);
		}
		if(bast_accuracy_rating < accuracyRating) {
			SetStageAccuracyRating(stageNo, accuracyRating);
		}
		if(bast_cqb_rating < cqbRating) {
			SetStageCQBRating(stageNo, cqbRating);
		}

		//ランクを算出
		int new_rank = CalcStageRank(clearTime, healthRaing, accuracyRating, beatSuccessNum);
		
		//ランクが上がっていたら記録
		if(rank < new_rank) {
			// The new rank comes only from this run's values, not from the stored bests. It is
			// written, and mIsNewRecord set, only when it is strictly higher than the stored rank.
			// An equal or lower rank leaves the rank alone and clears mIsNewRecord.
			SetStageRank(stageNo, new_rank);
			mIsNewRecord = true;
		}
		else
		{
			mIsNewRecord = false;
		}

	}
	
	//ランクを算出
	public static int CalcStageRank(float clearTime, int healthRaing, int accuracyRating, int beatSuccessNum){

		// Clear time, health and accuracy each give 1 to 5 points. Their sum is divided by 3 and a
		// kill-streak bonus of 0 to 1 is added. For example, a time of 40 s scores 4, health 85
		// scores 4 and accuracy 60 scores 2, giving 10 / 3 = 3.33; six kills add 0.7 for 4.03,
		// which yields rank 3.
		int ret = 0;
		float rating = 0.0f;
		float counter_bonus = 0.0f;
		
		//クリアタイム評価
		if(clearTime <= 30.0f) {
			rating += 5.0f;
		} else if(clearTime <= 45.0f) {
			rating += 4.0f;
		} else if(clearTime <= 60.0f) {
			rating += 3.0f;
		} else if(clearTime <= 90.0f) {
			rating += 2.0f;
		} else {
			rating += 1.0f;
		}
		
		//回復率評価
		if(healthRaing >= 90.0f) {
			rating += 5.0f;
		} else if(healthRaing >= 80.0f) {
			rating += 4.0f;
		} else if(healthRaing >= 70.0f) {
			rating += 3.0f;
		} else if(healthRaing >= 50.0f) {
			rating += 2.0f;
		} else {
			rating += 1.0f;
		}
		
		//命中率評価
		if(accuracyRating >= 90.0f) {
			rating += 5.0f;
		} else if(accuracyRating >= 80.0f) {
			rating += 4.0f;
		} else if(accuracyRating >= 70.0f) {
			rating += 3.0f;
		} else if(accuracyRating >= 50.0f) {
			rating += 2.0f;
		} else {
			rating += 1.0f;
		}

		//撃墜ストリークボーナス
		if(beatSuccessNum >= 10){
			// The bonus steps are 1.0 at 10 or more, 0.7 at 5 to 9, 0.5 at 1 to 4, and 0 when
			// beatSuccessNum is 0 or negative.
			counter_bonus = 1.0f;
		}else if(beatSuccessNum >= 5){
			counter_bonus = 0.7f;
		}else if(beatSuccessNum >= 1){
			counter_bonus = 0.5f;
		}

		//全体の評価を算出
		rating = rating / 3.0f + counter_bonus;
		
		//実際にランクをつける
		if(rating >= 4.0f) {
			// The rank is always 1, 2 or 3. Perfect scores give 15 / 3 = 5, which reaches rank 3
			// without any bonus. The lowest scores give 3 / 3 = 1, which is rank 1. A base of 2.6
			// plus the 0.5 bonus gives 3.1, which is rank 2.
			ret = 3;
		} else if(rating >= 3.0f) {
			ret = 2;
		} else {
			ret = 1;
		}

		return ret;
	}

	//サバイバルスコア更新
	public static void UpdateSurvivalScore(int coins, int kills, float time){
		// Keeps each survival best only when this run is strictly higher, caps it, and saves all
		// data once at the end. Coins and kills are capped by the lifetime-total limits and time
		// by the total-play-time limit.
		if(mSurvivalHighestCoins < coins){
			mSurvivalHighestCoins = Mathf.Min(coins ,GameDefine.MAX_TOTAL_COINS);
		}
		if(mSurvivalHighestKills < kills){
			mSurvivalHighestKills = Mathf.Min(kills, GameDefine.MAX_TOTAL_KILLS);
		}
		if(mSurvivalHighestTime < time){
			mSurvivalHighestTime = Mathf.Min(time, GameDefine.MAX_TOTAL_PLAY_TIME);
		}
		Save();
	}

	//招待コード関連取得
	public static string GetInviteMACAddress(){
		return mInviteMACAddress;
	}

	//招待コード関連設定
	public static void SetInviteMACAddress(string macAddress){
		mInviteMACAddress = macAddress;
	}

	//招待コード関連取得
	public static string GetInviteCode(){
		return mInviteCode;
	}
	
	//招待コード関連設定
	public static void SetInviteCode(string code){
		mInviteCode = code;
	}
	
	//招待コード関連取得
	public static bool IsRegisteredCode(){
		if(mRegisteredCode == 1){
			return true;	
		}
		return false;
	}
	
	//招待コード関連設定
	public static void SetRegisteredCode(bool registered){
		if(registered == true){
			mRegisteredCode = 1;	
		}else{
			mRegisteredCode = 0;
		}
	}

	//ゲームデータ初期化
	public static void Init(){
		
		// Runs its body only once per process. A second call logs a warning and leaves the current
		// state untouched. Everything below sets defaults first, so any key missing from
		// PlayerPrefs falls back to these values.
		if(!mIsBoot){
			
			//初期化
			mFirstPlay = 0;
			mTutorial = 0;
			mEquipmentMachine = 0;
			mEquipmentWeaponL = 0;
			mEquipmentWeaponR = 0;
			// Every list is created at its full fixed size, filled with zeros. The index-based
			// accessors depend on these sizes.
			mEquipmentMachineColor = new List<int>(new int[(int)EQUIP_MACHINE.COUNT]);
			mListItemMachine = new List<int>(new int[(int)EQUIP_MACHINE.COUNT]);
			mListItemMachineColor = new List<int>(new int[(int)EQUIP_MACHINE.COUNT]);
			mListItemWeaponL = new List<int>(new int[(int)EQUIP_WEAPON_L.COUNT]);
			mListItemWeaponR = new List<int>(new int[(int)EQUIP_WEAPON_R.COUNT]);
			mListItemPowerUp = new List<int>(new int[(int)ITEM_POWER_UP.COUNT]);
			mListItemConsume = new List<int>(new int[(int)ITEM_CONSUME.COUNT]);

			// Starting equipment: machine 0 and weapon slot 0 on each side are owned from the
			// beginning.
			mListItemMachine[0] = 1;
			// A value of 1 sets bit 0, so color 0 starts as owned on all five machines.
			mListItemMachineColor[0] = 1;
			mListItemMachineColor[1] = 1;
			mListItemMachineColor[2] = 1;
			mListItemMachineColor[3] = 1;
			mListItemMachineColor[4] = 1;
			mListItemWeaponL[0] = 1;
			mListItemWeaponR[0] = 1;
			
			// Stage lists get STAGE_NUM zero entries, so a stage with no record has rank 0 and
			// clear time 0.
			mListStageRank = new List<int>(new int[STAGE_NUM]);
			mListStageScore	= new List<int>(new int[STAGE_NUM]);
			mListStageClearTime = new List<float>(new float[STAGE_NUM]);
			mListStageHealthRating = new List<int>(new int[STAGE_NUM]);
			mListStageAccuracyRating = new List<int>(new int[STAGE_NUM]);
			mListStageCQBRating = new List<int>(new int[STAGE_NUM]);
			
			mTotalGames = 0;
			mTotalCoins = 0;
			mTotalKills = 0;
			mTotalPlayTime = 0.0f;
			mSurvivalHighestTime = 0.0f;
			mSurvivalHighestKills = 0;
			mSurvivalHighestCoins = 0;
			// Volumes default to 1.0, matching the defaults Load uses for the volume keys.
			mVolumeBgm = 1.0f;
			mVolumeSe = 1.0f;
			mPushStageNum = 0;
			mSumCharge = 0;

			//データを読み込む
			Load();

			//初期化されたよ
			mIsBoot = true;
		}else{
			Debug.LogWarning("GameData.Init function was called twice");
		}
	}

	//ロード
	private static void Load(){

		//スコアを読み込む
		mFirstPlay = PlayerPrefs.GetInt(PREFS_FIRST_PLAY, 0);
		// Load runs from inside Init before mIsBoot is set. Each PlayerPrefs call returns the
		// given default when its key is missing.
		mTutorial = PlayerPrefs.GetInt(PREFS_TUTORIAL, 0);
		mTotalGames = PlayerPrefs.GetInt(PREFS_TOTAL_GAMES, 0);
		mTotalCoins = PlayerPrefs.GetInt(PREFS_TOTAL_COINS, 0);
		mTotalKills = PlayerPrefs.GetInt(PREFS_TOTAL_KILLS, 0);
		mTotalPlayTime = PlayerPrefs.GetFloat(PREFS_TOTAL_PLAY_TIME, 0.0f);
		mSurvivalHighestTime =  PlayerPrefs.GetFloat(PREFS_SURVIVAL_HIGHEST_TIME, 0.0f);
		mSurvivalHighestKills = PlayerPrefs.GetInt(PREFS_SURVIVAL_HIGHEST_KILLS, 0);
		mSurvivalHighestCoins = PlayerPrefs.GetInt(PREFS_SURVIVAL_HIGHEST_COINS, 0);
		mEquipmentMachine = PlayerPrefs.GetInt(PREFS_EQUIPMENT_MACHINE, 0);
		// Each list key is read through UtilPrefs into a list Init has already sized and seeded.
		UtilPrefs.GetIntArray(PREFS_EQUIPMENT_MACHINE_COLOR, mEquipmentMachineColor);
		mEquipmentWeaponL = PlayerPrefs.GetInt(PREFS_EQUIPMENT_WEAPON_L, 0);
		mEquipmentWeaponR = PlayerPrefs.GetInt(PREFS_EQUIPMENT_WEAPON_R, 0);
		
		mMoney = PlayerPrefs.GetInt(PREFS_MONEY, 0);
		
		UtilPrefs.GetIntArray(PREFS_ITEMDATA_EQUIPMENT_MACHINE, mListItemMachine);	
		UtilPrefs.GetIntArray(PREFS_ITEMDATA_EQUIPMENT_MACHINE_COLOR, mListItemMachineColor);
		UtilPrefs.GetIntArray(PREFS_ITEMDATA_EQUIPMENT_WEAPON_L, mListItemWeaponL);
		UtilPrefs.GetIntArray(PREFS_ITEMDATA_EQUIPMENT_WEAPON_R, mListItemWeaponR);
		UtilPrefs.GetIntArray(PREFS_ITEMDATA_POWER_UP, mListItemPowerUp);	
		UtilPrefs.GetIntArray(PREFS_ITEMDATA_CONSUME, mListItemConsume);
		
		mVolumeBgm = PlayerPrefs.GetFloat(PREFS_VOLUME_BGM, 1.0f);
		mVolumeSe = PlayerPrefs.GetFloat(PREFS_VOLUME_SE, 1.0f);

		UtilPrefs.GetIntArray(PREFS_STAGE_SCORE, mListStageScore);	
		UtilPrefs.GetIntArray(PREFS_STAGE_RANK, mListStageRank);	
		UtilPrefs.GetFloatArray(PREFS_STAGE_CLEAR_TIME, mListStageClearTime);
		UtilPrefs.GetIntArray(PREFS_STAGE_HEALTH_RATING, mListStageHealthRating);
		UtilPrefs.GetIntArray(PREFS_STAGE_ACCURACY_RATING, mListStageAccuracyRating);
		UtilPrefs.GetIntArray(PREFS_STAGE_CQB_RATING, mListStageCQBRating);

		//招待コード
		mRegisteredCode = PlayerPrefs.GetInt(PREFS_INVITE_REGISTERED_CODE, 0);
		// The invite strings become empty rather than null when their keys are missing.
		mInviteMACAddress = PlayerPrefs.GetString(PREFS_INVITE_MACADRESS, string.Empty);
		mInviteCode = PlayerPrefs.GetString(PREFS_INVITE_CODE, string.Empty);
		
		mPushStageNum = PlayerPrefs.GetInt(PUSH_STAGE_NUM, 0);
		mSumCharge = PlayerPrefs.GetInt(SUM_CHARGE, 0);
		
		// For these three values the current field value is the default. Static ints start at 0,
		// so on a first boot a missing key yields 0.
		mRestoreCheck = PlayerPrefs.GetInt(RESTORE_CHECK, mRestoreCheck);
		mRestoreCount = PlayerPrefs.GetInt(RESTORE_COUNT, mRestoreCount);
		mNowMoney = PlayerPrefs.GetInt(NOW_MONEY, mNowMoney);

	}

	//記録保存
	public static void Save(){
		
		// Nothing is written until Init has finished. Before that, only a warning is logged.
		if(mIsBoot){
			//スコアを保存
			PlayerPrefs.SetInt(PREFS_FIRST_PLAY, mFirstPlay);
			PlayerPrefs.SetInt(PREFS_TUTORIAL, mTutorial);
			PlayerPrefs.SetInt(PREFS_TOTAL_GAMES, mTotalGames);
			PlayerPrefs.SetInt(PREFS_TOTAL_COINS, mTotalCoins);
			PlayerPrefs.SetInt(PREFS_TOTAL_KILLS, mTotalKills);
			PlayerPrefs.SetFloat(PREFS_TOTAL_PLAY_TIME, mTotalPlayTime);
			PlayerPrefs.SetFloat(PREFS_SURVIVAL_HIGHEST_TIME, mSurvivalHighestTime);
			PlayerPrefs.SetInt(PREFS_SURVIVAL_HIGHEST_KILLS, mSurvivalHighestKills);
			PlayerPrefs.SetInt(PREFS_SURVIVAL_HIGHEST_COINS, mSurvivalHighestCoins);
			PlayerPrefs.SetInt(PREFS_EQUIPMENT_MACHINE, mEquipmentMachine);
			// Writes every key on each call, including the stage and item lists, so any single
			// purchase or rank change also saves all unrelated pending changes.
			UtilPrefs.SetIntArray(PREFS_EQUIPMENT_MACHINE_COLOR, mEquipmentMachineColor);
			PlayerPrefs.SetInt(PREFS_EQUIPMENT_WEAPON_L, mEquipmentWeaponL);
			PlayerPrefs.SetInt(PREFS_EQUIPMENT_WEAPON_R, mEquipmentWeaponR);
			
			PlayerPrefs.SetInt(PREFS_MONEY, mMoney);
			
			PlayerPrefs.SetFloat(PREFS_VOLUME_BGM, mVolumeBgm);
			PlayerPrefs.SetFloat(PREFS_VOLUME_SE, mVolumeSe);
			
			UtilPrefs.SetIntArray(PREFS_ITEMDATA_EQUIPMENT_MACHINE, mListItemMachine);
			UtilPrefs.SetIntArray(PREFS_ITEMDATA_EQUIPMENT_MACHINE_COLOR, mListItemMachineColor);
			UtilPrefs.SetIntArray(PREFS_ITEMDATA_EQUIPMENT_WEAPON_L, mListItemWeaponL);
			UtilPrefs.SetIntArray(PREFS_ITEMDATA_EQUIPMENT_WEAPON_R, mListItemWeaponR);
			UtilPrefs.SetIntArray(PREFS_ITEMDATA_POWER_UP, mListItemPowerUp);
			UtilPrefs.SetIntArray(PREFS_ITEMDATA_CONSUME, mListItemConsume);
			
			UtilPrefs.SetIntArray(PREFS_STAGE_SCORE, mListStageScore);
			UtilPrefs.SetIntArray(PREFS_STAGE_RANK, mListStageRank);
			UtilPrefs.SetFloatArray(PREFS_STAGE_CLEAR_TIME, mListStageClearTime);
			UtilPrefs.SetIntArray(PREFS_STAGE_HEALTH_RATING, mListStageHealthRating);
			UtilPrefs.SetIntArray(PREFS_STAGE_ACCURACY_RATING, mListStageAccuracyRating);
			UtilPrefs.SetIntArray(PREFS_STAGE_CQB_RATING, mListStageCQBRating);
			
			//招待コード
			PlayerPrefs.SetInt(PREFS_INVITE_REGISTERED_CODE, mRegisteredCode);
			PlayerPrefs.SetString(PREFS_INVITE_MACADRESS, mInviteMACAddress);
			PlayerPrefs.SetString(PREFS_INVITE_CODE, mInviteCode);

			PlayerPrefs.SetInt(PUSH_STAGE_NUM, mPushStageNum);
			PlayerPrefs.SetInt(SUM_CHARGE, mSumCharge);
			
			PlayerPrefs.SetInt(RESTORE_CHECK, mRestoreCheck);
			PlayerPrefs.SetInt(RESTORE_COUNT, mRestoreCount);
			PlayerPrefs.SetInt(NOW_MONEY, mNowMoney);
			
		}
		else
		{
			Debug.LogWarning("GameData.save() call init function before call save function");
		}
			
	}
	
	//BGMボリュームを保存
	public static void SaveBgmVolume(){
		// Writes only the BGM volume key, so a volume change can be stored without writing the
		// rest of the state.
		if(mIsBoot){
			
			//サウンドを保存
			PlayerPrefs.SetFloat(PREFS_VOLUME_BGM, mVolumeBgm);
		}
		else
		{
			Debug.LogWarning("GameData.SaveSoundVolume() call init function before call save function");
		}
	}
	
	//SEボリュームを保存
	public static void SaveSeVolume(){
		// Writes only the SE volume key, behind the same boot check.
		if(mIsBoot){
			
			//サウンドを保存
			PlayerPrefs.SetFloat(PREFS_VOLUME_SE, mVolumeSe);
		}
		else
		{
			Debug.LogWarning("GameData.SaveSoundVolume() call init function before call save function");
		}
	}
	
	//総プレイ回数を保存
	public static void SaveTotalGames(){
		// This and the following three methods each write a single lifetime-total key behind the
		// boot check. The warning text they log is the same as in the volume saver.
		if(mIsBoot){
			PlayerPrefs.SetInt(PREFS_TOTAL_GAMES, mTotalGames);
		}
		else
		{
			Debug.LogWarning("GameData.SaveSoundVolume() call init function before call save function");
		}
	}
	
	//総獲得コイン数を保存
	public static void SaveTotalCoins(){
		if(mIsBoot){
			PlayerPrefs.SetInt(PREFS_TOTAL_COINS, mTotalCoins);
		}
		else
		{
			Debug.LogWarning("GameData.SaveSoundVolume() call init function before call save function");
		}
	}
	
	//総倒した敵数を保存
	public static void SaveTotalKills(){
		if(mIsBoot){
			PlayerPrefs.SetInt(PREFS_TOTAL_KILLS, mTotalKills);
		}
		else
		{
			Debug.LogWarning("GameData.SaveSoundVolume() call init function before call save function");
		}
	}
	
	//総プレイ時間を保存
	public static void SaveTotalPlayTime(){
		if(mIsBoot){
			PlayerPrefs.SetFloat(PREFS_TOTAL_PLAY_TIME, mTotalPlayTime);
		}
		else
		{
			Debug.LogWarning("GameData.SaveSoundVolume() call init function before call save function");
		}
	}

	/// <summary>
	/// Public fields written directly by outside code. They are kept under the RESTORE_CHECK,
	/// RESTORE_COUNT and NOW_MONEY keys by Save and Load.
	/// </summary>
	public static int mRestoreCheck;
	public static int mRestoreCount;
	public static int mNowMoney;
	//PrefsKey
	const string PUSH_STAGE_NUM = "push_stage_num";
	const string SUM_CHARGE = "sum_charge";
	const string RESTORE_CHECK = "restore_check";
	const string RESTORE_COUNT = "restore_count";
	const string NOW_MONEY = "now_money";
}
