/*
 * Tracks achievement progress. Init clones the AchievementData asset loaded from Resources and
 * restores saved progress from an XML file. Game code then calls the public Achievement_* methods
 * after a counter changes or something is unlocked. Each check compares a counter from
 * GameDataManager, EyeDataManager, ItemManager or SkillManager with the number stored on an
 * achievement's info, and calls GetAchievement on achievementData when it is met. Every check goes
 * through achievementData, so Init must have run first, as Awake does. Save runs CheckIntegrity
 * and achievementSaveData.Save, then serializes and writes the XML.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour {

	/// <summary>
	/// Working copy cloned from the Resources asset in Init; every check reads and grants through
	/// it.
	/// </summary>
	public AchievementData achievementData;
	/// <summary>
	/// Holds the loaded asset only until it is cloned, and is destroyed right after.
	/// </summary>
	private AchievementData achievementDataTemp;
	private AchievementSaveData achievementSaveData;

	/// <summary>
	/// Resources path, relative to a Resources folder and without a file extension, as
	/// Resources.Load expects.
	/// </summary>
	private static string dir = "GameData/AchievementData";

	private static string xmlDIR = "GlobalSave";
	private static string xmlFile = "AchievementData";
	private SaveLoadManager saveLoadManager;

	#region singleton
	/// <summary>
	/// Assigned in the constructor, so Instance returns the most recently constructed component and
	/// is null until one exists.
	/// </summary>
	private static AchievementManager s_Instance = null;
	public static AchievementManager Instance {
		get{
			return s_Instance;
		}
	}

	public AchievementManager() {
		s_Instance = this;
	}
	#endregion

	void Awake(){
		Init();
	}

	public void Init(){
		// Binds the manager to the GlobalSave folder and the AchievementData file; Load and Save
		// both go through this object.
		saveLoadManager = new SaveLoadManager(xmlDIR, xmlFile, true);
		
		achievementDataTemp = (AchievementData)Resources.Load(dir, typeof(AchievementData));
		// Instantiate clones the asset, so changes made at runtime land on the copy and not on the
		// loaded asset.
		achievementData = (AchievementData)Object.Instantiate( achievementDataTemp );
		// Once the copy exists the loaded asset is destroyed; achievementDataTemp is not read
		// again.
		DestroyImmediate(achievementDataTemp);

		// Load uses saveLoadManager, which is created above, so it has to come last.
		Load();
	}

	void Start () {
	}

	public void Save(){
		Debug.Log("Save Achievement Data");
		// Integrity is checked before the save object's own Save, so whatever that Save gathers
		// comes from checked data.
		achievementData.CheckIntegrity();
		achievementSaveData.Save();
		// Serialize first, then CreateXML: the object is turned into XML and only then written
		// out.
		saveLoadManager.SerializeObject(achievementSaveData, typeof(AchievementSaveData));
		saveLoadManager.CreateXML();
	}

	public void Load(){
		// With no save file, progress starts from a new AchievementSaveData and the achievement
		// states stay as they came from the cloned asset.
		if(saveLoadManager.isXMLExit()){
			Debug.Log("Achievement Load from XML");
			saveLoadManager.LoadXML();
			// The cast assumes the file holds an AchievementSaveData; any other type throws
			// InvalidCastException.
			achievementSaveData = (AchievementSaveData)saveLoadManager.DeserializeObject(typeof(AchievementSaveData));
			achievementSaveData.Load();
		}
		else{
			Debug.Log("Achievement Load from Asset");
			achievementSaveData = new AchievementSaveData();
		}
		// Runs on both branches, so achievementData is checked whether or not a save was restored.
		achievementData.CheckIntegrity();
	}

	/// <summary>
	/// The three checks are independent and skip achievements already enabled, so one call can
	/// grant several. Example: if achievement 1 has number 100 and achievement 2 has number 500, a
	/// totalCoins of 600 grants both in the same call.
	/// </summary>
	public void Achievement_Coins(){
		if(achievementData.GetAchievementInfo(5).enable == false){
			if(GameDataManager.Instance.gameData.totalCoins >= achievementData.GetAchievementInfo(5).number){
				achievementData.GetAchievement(5);
			}
		}
		if(achievementData.GetAchievementInfo(2).enable == false){
			if(GameDataManager.Instance.gameData.totalCoins >= achievementData.GetAchievementInfo(2).number){
				achievementData.GetAchievement(2);
			}
		}
		if(achievementData.GetAchievementInfo(1).enable == false){
			if(GameDataManager.Instance.gameData.totalCoins >= achievementData.GetAchievementInfo(1).number){
				achievementData.GetAchievement(1);
			}
		}
	}
	/// <summary>
	/// Same pattern as the coin checks, comparing totalGold with achievements 28, 27 and 26.
	/// </summary>
	public void Achievement_Gold(){
		if(achievementData.GetAchievementInfo(28).enable == false){
			if(GameDataManager.Instance.gameData.totalGold >= achievementData.GetAchievementInfo(28).number){
				achievementData.GetAchievement(28);
			}
		}
		if(achievementData.GetAchievementInfo(27).enable == false){
			if(GameDataManager.Instance.gameData.totalGold >= achievementData.GetAchievementInfo(27).number){
				achievementData.GetAchievement(27);
			}
		}
		if(achievementData.GetAchievementInfo(26).enable == false){
			if(GameDataManager.Instance.gameData.totalGold >= achievementData.GetAchievementInfo(26).number){
				achievementData.GetAchievement(26);
			}
		}
	}
	/// <summary>
	/// Same pattern, comparing totalHunPoint with achievements 8, 7 and 6.
	/// </summary>
	public void Achievement_HunPoints(){
		if(achievementData.GetAchievementInfo(8).enable == false){
			if(GameDataManager.Instance.gameData.totalHunPoint >= achievementData.GetAchievementInfo(8).number){
				achievementData.GetAchievement(8);
			}
		}
		if(achievementData.GetAchievementInfo(7).enable == false){
			if(GameDataManager.Instance.gameData.totalHunPoint >= achievementData.GetAchievementInfo(7).number){
				achievementData.GetAchievement(7);
			}
		}
		if(achievementData.GetAchievementInfo(6).enable == false){
			if(GameDataManager.Instance.gameData.totalHunPoint >= achievementData.GetAchievementInfo(6).number){
				achievementData.GetAchievement(6);
			}
		}
	}
	/// <summary>
	/// Same pattern, comparing totalShangPoint with achievements 25, 24 and 23.
	/// </summary>
	public void Achievement_ShangPoints(){
		if(achievementData.GetAchievementInfo(25).enable == false){
			if(GameDataManager.Instance.gameData.totalShangPoint >= achievementData.GetAchievementInfo(25).number){
				achievementData.GetAchievement(25);
			}
		}
		if(achievementData.GetAchievementInfo(24).enable == false){
			if(GameDataManager.Instance.gameData.totalShangPoint >= achievementData.GetAchievementInfo(24).number){
				achievementData.GetAchievement(24);
			}
		}
		if(achievementData.GetAchievementInfo(23).enable == false){
			if(GameDataManager.Instance.gameData.totalShangPoint >= achievementData.GetAchievementInfo(23).number){
				achievementData.GetAchievement(23);
			}
		}
	}
	/// <summary>
	/// Two thresholds on totalDeath, for achievements 10 and 9.
	/// </summary>
	public void Achievement_PlayerDead(){
		if(achievementData.GetAchievementInfo(10).enable == false){
			if(GameDataManager.Instance.gameData.totalDeath >= achievementData.GetAchievementInfo(10).number){
				achievementData.GetAchievement(10);
			}
		}
		if(achievementData.GetAchievementInfo(9).enable == false){
			if(GameDataManager.Instance.gameData.totalDeath >= achievementData.GetAchievementInfo(9).number){
				achievementData.GetAchievement(9);
			}
		}
	}
	/// <summary>
	/// Reads the running EXCount from game data instead of taking an argument, so EXCount must be
	/// updated before this call.
	/// </summary>
	public void Achievement_EXStart(){
		CheckComboAchievement( 12 );
		CheckComboAchievement( 11 );
	}
	/// <summary>
	/// Compares the passed time, not a stored total, with the numbers of achievements 14 and 13;
	/// one call can grant both.
	/// </summary>
	public void Achievement_EXEnd(int time){
		if(achievementData.GetAchievementInfo(14).enable == false){
			if(time >= achievementData.GetAchievementInfo(14).number){
				achievementData.GetAchievement(14);
			}
		}
		if(achievementData.GetAchievementInfo(13).enable == false){
			if(time >= achievementData.GetAchievementInfo(13).number){
				achievementData.GetAchievement(13);
			}
		}
	}
	/// <summary>
	/// Shared single-threshold check on EXCount: a disabled achievement is granted once EXCount
	/// reaches its number.
	/// </summary>
	void CheckComboAchievement( int achievementID ){
		if(achievementData.GetAchievementInfo(achievementID).enable == false){
			if(GameDataManager.Instance.gameData.EXCount >= achievementData.GetAchievementInfo(achievementID).number){
				achievementData.GetAchievement(achievementID);
			}
		}
	}

	/// <summary>
	/// Grants 200019 once every achievement in introList is enabled, but only when the achievement
	/// just unlocked is itself in the list. Example: unlocking 200004 runs the scan, while
	/// unlocking 200005 returns at once.
	/// </summary>
	public void Achievement_UnlockAchievement(int achievementID){
		int[] introList = {200003,200004,200011,200008,200010,200013,200018,200012};
		CheckAchievementsUnlock( achievementID, introList, 200019 );
	}
	/// <summary>
	/// One book ID is tested against three groups: the range 2 to 9 and two explicit lists. The
	/// groups do not overlap, so at most one group's scan runs per call.
	/// </summary>
	public void Achievement_UnlockBook(int bookID){
		CheckBooksUnlock( bookID,  2, 9, 300016);
		int[] neutralList = {11,12,13,14,15,16,17,18,22,23,24,25,26,27};
		CheckBooksUnlock( bookID, neutralList, 300017);
		int[] rareList = {19,20,21,28,29,30,31};
		CheckBooksUnlock( bookID, rareList, 300018);
	}
	/// <summary>
	/// Ranges can overlap. Item 15 falls in both 12 to 16 and 1 to 21, so one call can scan both
	/// and grant 300006 and 300008. Items 25, 26, 28, 29 and 30 are each counted on their own
	/// against their achievement's number.
	/// </summary>
	public void Achievement_UnlockItem(int itemID){
		CheckItemsUnlock( itemID, 22, 24, 300002 );
		CheckItemsQuantity ( itemID, 25, 300003 );
		CheckItemsQuantity ( itemID, 26, 300004 );

		CheckItemsUnlock ( itemID, 17, 21, 300007 );
		CheckItemsUnlock ( itemID, 12, 16, 300006 );
		CheckItemsUnlock ( itemID, 1, 21, 300008 );

		CheckItemsQuantity ( itemID, 28, 300013 );
		CheckItemsQuantity ( itemID, 29, 300014 );
		CheckItemsQuantity ( itemID, 30, 300015 );
	}
	/// <summary>
	/// The skill ranges 1 to 20 and 21 to 41 do not overlap, so only one scan runs per skill ID.
	/// </summary>
	public void Achievement_UnlockSkill(int skillID){
		CheckSkillsUnlock ( skillID, 1, 20, 300009 );
		CheckSkillsUnlock ( skillID, 21, 41, 300010 );
	}
	/// <summary>
	/// Uses the same ranges as unlocking, but here every skill in the range must be at its maximum
	/// level.
	/// </summary>
	public void Achievement_UpgradeSkill(int skillID){
		CheckSkillsUpgraded ( skillID, 1, 20, 300011 );
		CheckSkillsUpgraded ( skillID, 21, 41, 300012 );
	}
	public void Achievement_UpgradeItem(int skillID){
	}
	public void Achievement_KillEnemy(int enemyID){
		// Integer division drops the last two digits to give the group. Example: 10203 / 100 =
		// 102, times 100 = 10200, which picks the branch that sums kills of 10201 to 10207. An ID
		// whose group matches no branch does nothing.
		int enemyGroupType = enemyID/100 * 100;
		// Grouped branches add up the kill totals of every listed member before comparing, so
		// kills of any member count toward one achievement.
		if( enemyGroupType == 10100 ){
			if( 
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10101 ) + 
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10102 ) + 
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10103 ) +
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10104 ) +
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10105 ) +
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10106 ) +
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10107 ) +
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10108 ) +
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10109 ) +
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10110 )
				>= achievementData.GetAchievementInfo( 15 ).number){
				achievementData.GetAchievement( 15 );
			}
		}
		else if( enemyGroupType == 10200 ){
			if( 
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10201 ) + 
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10202 ) +	
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10203 ) +	
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10204 ) +	
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10205 ) +	
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10206 ) +	
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10207 ) 
				>= achievementData.GetAchievementInfo( 29 ).number){
				achievementData.GetAchievement( 29 );
			}
		}
		else if( enemyGroupType == 10300 ){
			if( 
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10301 ) + 
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10302 ) +	
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10303 ) 
				>= achievementData.GetAchievementInfo( 18 ).number){
				achievementData.GetAchievement( 18 );
			}
		}
		else if( enemyGroupType == 10400 ){
			if( 
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10401 ) + 
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10402 ) +	
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 10403 ) 
				>= achievementData.GetAchievementInfo( 30 ).number){
				achievementData.GetAchievement( 30 );
			}
		}
		else if( enemyGroupType == 20200 ){		
			// Branches like this compare only the kill total of the enemyID that was passed, not
			// of the whole group.
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( enemyID )
				>= achievementData.GetAchievementInfo( 16 ).number){
				achievementData.GetAchievement( 16 );
			}
		}
		else if( enemyGroupType == 10500 ){	
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( enemyID )
				>= achievementData.GetAchievementInfo( 31 ).number){
				achievementData.GetAchievement( 31 );
			}
		}
		else if( enemyGroupType == 10600 ){	
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( enemyID )
				>= achievementData.GetAchievementInfo( 32 ).number){
				achievementData.GetAchievement( 32 );
			}
		}
		else if( enemyGroupType == 10700 ){	
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( enemyID )
				>= achievementData.GetAchievementInfo( 33 ).number){
				achievementData.GetAchievement( 33 );
			}
		}
		else if( enemyGroupType == 30200 ){	
			if( 
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 30201 ) + 
				EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 30202 )
				>= achievementData.GetAchievementInfo( 34 ).number){
				achievementData.GetAchievement( 34 );
			}
		}
		else if( enemyGroupType == 200 ){	
			// Both 21 and 22 are compared with the kill total of enemy 201 alone, whichever member
			// of group 200 was killed, so one kill can meet both thresholds.
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 201 )
				>= achievementData.GetAchievementInfo( 21 ).number){
				achievementData.GetAchievement( 21 );
			}
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( 201 )
				>= achievementData.GetAchievementInfo( 22 ).number){
				achievementData.GetAchievement( 22 );
			}
		}
		else if( enemyGroupType == 20100 ){	
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( enemyID )
				>= achievementData.GetAchievementInfo( 17 ).number){
				achievementData.GetAchievement( 17 );
			}
		}
		else if( enemyGroupType == 40100 ){	
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( enemyID )
				>= achievementData.GetAchievementInfo( 35 ).number){
				achievementData.GetAchievement( 35 );
			}
		}
		else if( enemyGroupType == 40200 ){	
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( enemyID )
				>= achievementData.GetAchievementInfo( 36 ).number){
				achievementData.GetAchievement( 36 );
			}
		}
		else if( enemyGroupType == 40300 ){	
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( enemyID )
				>= achievementData.GetAchievementInfo( 37 ).number){
				achievementData.GetAchievement( 37 );
			}
		}
		else if( enemyGroupType == 40600 ){	
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( enemyID )
				>= achievementData.GetAchievementInfo( 38 ).number){
				achievementData.GetAchievement( 38 );
			}
		}
		else if( enemyGroupType == 40400 ){	
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( enemyID )
				>= achievementData.GetAchievementInfo( 39 ).number){
				achievementData.GetAchievement( 39 );
			}
		}
		else if( enemyGroupType == 40500 ){	
			if( EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes( enemyID )
				>= achievementData.GetAchievementInfo( 40 ).number){
				achievementData.GetAchievement( 40 );
			}
		}
	}

	/// <summary>
	/// Inclusive at both ends: with min 2 and max 9, IDs 2 and 9 are in range and 10 is not.
	/// </summary>
	bool IdInRange(int _ID, int _min, int _max){
		if(_ID >= _min && _ID <= _max){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Linear search; an empty list returns false.
	/// </summary>
	bool IdInRange(int _ID, int[] _IDList){
		for(int i=0; i<_IDList.Length; i++){
			if(_ID == _IDList[i]){
				return true;
			}
		}
		return false;
	}
	// 範圍類
	void CheckAchievementsUnlock( int _ID, int[] _IDList, int _achievementID ){
		// Proceeds only when the triggering ID belongs to the list, so unrelated unlocks skip the
		// scan.
		if( !IdInRange( _ID, _IDList ) ){
			return;
		}
		// Every listed achievement must be enabled; the first one that is not ends the check with
		// nothing granted.
		for(int i=0; i<_IDList.Length; i++){
			if(AchievementManager.Instance.achievementData.GetAchievementInfo( _IDList[i] ).enable == false){
				return;
			}
		}
		achievementData.GetAchievement(_achievementID);
	}
	void CheckBooksUnlock(int _ID, int _min, int _max, int _achievementID){
		if( !IdInRange( _ID, _min, _max ) ){
			return;
		}

		// Example: unlocking book 5 while book 7 is still disabled stops the scan at 7, so 300016
		// is not granted yet.
		for(int i=_min; i<= _max; i++){
			if(EyeDataManager.Instance.GetBookInfo(i).isEnable == false){
				return;
			}
		}
		achievementData.GetAchievement(_achievementID);
	}
	/// <summary>
	/// List form of the book check: every listed book must have isEnable set.
	/// </summary>
	void CheckBooksUnlock(int _ID, int[] _IDList, int _achievementID){
		if( !IdInRange( _ID, _IDList ) ){
			return;
		}

		for(int i=0; i<_IDList.Length; i++){
			if(EyeDataManager.Instance.GetBookInfo(_IDList[i]).isEnable == false){
				return;
			}
		}
		achievementData.GetAchievement(_achievementID);
	}

	void CheckItemsUnlock(int _ID, int _min, int _max, int _achievementID){
		if( !IdInRange( _ID, _min, _max ) ){
			return;
		}

		// Here an item blocks the grant while isLocked is true, which is the reverse flag of the
		// book and skill checks.
		for(int i=_min; i<= _max; i++){
			if(ItemManager.Instance.GetItemInfo(i).isLocked == true){
				return;
			}
		}
		achievementData.GetAchievement(_achievementID);
	}
	// 單個類
	void CheckItemsQuantity ( int _ID, int itemID, int _achievementID ){
		// Only the item that just changed is counted; any other ID returns at once.
		if( _ID != itemID ){
			return;
		}
		// Example: a count of 4 against a number of 5 returns, while a count of 5 grants.
		if( ItemManager.Instance.GetItemInfo(_ID).count < achievementData.GetAchievementInfo(_achievementID).number ){
			return;
		}
		achievementData.GetAchievement(_achievementID);
	}

	void CheckSkillsUnlock(int _ID, int _min, int _max, int _achievementID){
		if( !IdInRange( _ID, _min, _max ) ){
			return;
		}

		// IsEnable is checked for each skill ID in the inclusive range; a single disabled skill
		// stops the check.
		for(int i=_min; i<= _max; i++){
			if(SkillManager.Instance.skillData.IsEnable(i) == false){
				return;
			}
		}
		achievementData.GetAchievement(_achievementID);
	}
	void CheckSkillsUpgraded(int _ID, int _min, int _max, int _achievementID){
		if( !IdInRange( _ID, _min, _max ) ){
			return;
		}

		for(int i=_min; i<= _max; i++){
			// Every skill in the range must report ReachMaximunLevel; the first one that does not
			// ends the check.
			if(SkillManager.Instance.skillData.ReachMaximunLevel(i) == false){
				return;
			}
		}
		achievementData.GetAchievement(_achievementID);
	}

}
