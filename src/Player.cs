/*
 * Holds the serializable session state for two characters, Hun and Shang, as a HunData and a
 * ShangData. Each of these pairs base values (PlayerData) with equipment bonus totals
 * (PlayerEquipData). Many accessors come in pairs: one acts on whichever character the curPlayer
 * field names, the other on an explicit CurPlayer argument. HP and killing force changes are
 * clamped to the range from zero to base plus equipment bonus, and the explicit-target overloads
 * also check game state, game mode and death status. Equipment edits go through ChangeEquip or
 * TakeOffEquip, which rebuild the bonus totals with UpdateEquip, so maxima read afterwards include
 * the change. Positive money and point gains are scaled by equipment ratios and also reported to
 * GameDataManager totals.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Player {

    /// <summary>
    /// Object Data
    /// </summary>
    public static int MAX_ITEM_NUM = 128;
    /// <summary>
    /// GetHun returns this object in every mode, and in Single mode Shang uses it as well. Both
    /// ChangeHp overloads read its PlatformerController for the god flag and for the
    /// hunStatus/shangStatus objects.
    /// </summary>
    public GameObject playerObject;
    /// <summary>
    /// Used for Shang outside Single mode: GetShang and the Shang branch of ChangeHp read it in
    /// Double or Fight, and GetPlayerObject reads it in any mode other than Single.
    /// </summary>
    public GameObject player2Object;

    /// <summary>
    /// NewData - new system
    /// </summary>
    public HunData hunData = new HunData();
    public ShangData shangData = new ShangData();
    /// <summary>
    /// Chooses which of hunData or shangData the overloads without a CurPlayer argument read and
    /// write. It defaults to Hun.
    /// </summary>
    public CurPlayer curPlayer = CurPlayer.Hun;
    /// <summary>
    /// Base multiplier in CalculateDameage, where it is scaled by the active character's
    /// additionalAttackRatio. The constructor sets it to 2.
    /// </summary>
    public float attack;
    public int critRate;
    public int money;
    /// <summary>
    /// Raised or lowered by ChangeCombo, which also pushes LevelManager's tempGrade.maxCombo up
    /// whenever the count exceeds it.
    /// </summary>
    public int comboNum;
    public float comboLastTime;
    public float chargeTime;
    public int[] playerItem;
    public int spawnpointid;
    public int checkPointID;
    public Vector3 direction;
    /// <summary>
    /// Kept apart from money. AddGold adds it without any equipment ratio.
    /// </summary>
    public int gold;

    /// <summary>
    /// Fight Data
    /// </summary>
    public int hunWin;
    public int shangWin;

    //Tower
    public int towerBestLevel;  //Best level pass in tower

    public int bossRushBestTime;    //boss rush

    //请求当前用得魂这个玩家的实例
    public GameObject GetHun(){
        return this.playerObject;
    }

    //请求当前用得商这个玩家的实例
    public GameObject GetShang(){
        // Outside Double and Fight both characters share playerObject, so Single mode returns the
        // same object as GetHun.
        if(GameMain.Instance.gameMode == GameMode.Double || GameMain.Instance.gameMode == GameMode.Fight)
            return this.player2Object;
        else
            return this.playerObject;
    }

    /// <summary>
    /// Starting values only. hunData and shangData are already built by their field initializers,
    /// and direction starts facing +x.
    /// </summary>
    public Player()
    {
        this.attack = 2f;
        this.critRate = 10;

        this.money = 15000;

        this.comboNum = 0;
        this.comboLastTime = 3f;

        this.chargeTime = 1f;
        // Allocates MAX_ITEM_NUM (128) zeroed entries.
        this.playerItem = new int[MAX_ITEM_NUM];

        this.spawnpointid = 0;

        this.direction = new Vector3(1f,0,0);

        this.hunWin = 0;
        this.shangWin = 0;

        this.towerBestLevel = 0;

        this.bossRushBestTime = 0;
    }

    public void AddItem(int itemID){
    }

    public void DeleteItem(int playerItemID){
    }

    /// <summary>
    /// num may be negative, but maxCombo only ever rises. Example: with maxCombo 5 and comboNum 4,
    /// ChangeCombo(2) sets comboNum to 6 and maxCombo to 6.
    /// </summary>
    public void ChangeCombo(int num){
        comboNum += num;
        if (comboNum > LevelManager.Instance.tempGrade.maxCombo)
            LevelManager.Instance.tempGrade.maxCombo = comboNum;
    }

    /// <summary>
    /// Overwrites the count without touching LevelManager's maxCombo.
    /// </summary>
    public void SetComboNum(int num){
        comboNum = num;
    }

    public float GetChargeTime(){
        return this.chargeTime;
    }

    public float GetComboLastTime(){
        return comboLastTime;
    }

    public float GetAttack(){
        return this.attack;
    }

    public float GetCritRate(){
        return this.critRate;
    }

    /// <summary>
    /// Damage is minPower times a level factor times attack times (1 + ratio), truncated to int.
    /// attack comes from DataManager's player, while the ratio comes from this instance's active
    /// character and stays 0 if curPlayer is neither. Example: minPower 10, Lv1 1.5, attack 2,
    /// ratio 0.25 gives 10 * 1.5 * 2.5 = 37.5, which becomes 37.
    /// </summary>
    public int CalculateDameage(AttackProperty property){
        float additionalAttack = 0;
        if(curPlayer == CurPlayer.Hun){
            additionalAttack = hunData.playerEquipdata.additionalAttackRatio;
        }else if(curPlayer == CurPlayer.Shang){
            additionalAttack = shangData.playerEquipdata.additionalAttackRatio;
        }
        // Skill ID 0 and the demo build both use Lv1 without consulting SkillManager.
        if(property.skillID == 0)
            return (int)(property.minPower * property.Lv1 * (DataManager.Instance.player.attack + DataManager.Instance.player.attack * additionalAttack));

        if(GlobalSystemData.IsDemo())
            return (int)(property.minPower * property.Lv1 * (DataManager.Instance.player.attack + DataManager.Instance.player.attack * additionalAttack));
        
        // Skill levels 1 to 3 select Lv1, Lv2 or Lv3. Any other level logs an error and falls
        // through to return 0.
        if(SkillManager.Instance.GetSkillInfo(property.skillID).skillLevel == 1)
            return (int)(property.minPower * property.Lv1 * (DataManager.Instance.player.attack + DataManager.Instance.player.attack * additionalAttack));
        else if(SkillManager.Instance.GetSkillInfo(property.skillID).skillLevel == 2)
            return (int)(property.minPower * property.Lv2 * (DataManager.Instance.player.attack + DataManager.Instance.player.attack * additionalAttack));
        else if(SkillManager.Instance.GetSkillInfo(property.skillID).skillLevel == 3)
            return (int)(property.minPower * property.Lv3 * (DataManager.Instance.player.attack + DataManager.Instance.player.attack * additionalAttack));
        else
            Debug.LogError("skill:" + property.skillID + "level = 0!");
        
        return 0;
    }

    /// <summary>
    /// 改变玩家的HP
    /// </summary>
    /// <param name="num"></param>
    public void ChangeHp(int num){
        // Changes HP only during Play or GameEvent, and not while the first player's controller
        // has playerGod set. Unlike the overload with a target, it does not check for Die status.
        if(GameMain.Instance.gameState != GameState.Play && GameMain.Instance.gameState != GameState.GameEvent)
            return ;

        GameObject playerObject = null;

        if(DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().playerGod)
            return;

        // Adds num, then clamps to the range 0 to GetMaxHp. Example: cur_hp 390 with max 400 and
        // num +25 gives 415, which is clamped to 400.
        if(curPlayer == CurPlayer.Hun)
        {
            hunData.playerdata.cur_hp += num;
            
            if(hunData.playerdata.cur_hp > hunData.GetMaxHp())
                hunData.playerdata.cur_hp = hunData.GetMaxHp();
            if(hunData.playerdata.cur_hp <=0)
                hunData.playerdata.cur_hp = 0;

            playerObject = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().hunStatus.gameObject;
        }else if(curPlayer == CurPlayer.Shang)
        {
            shangData.playerdata.cur_hp += num;

            if(shangData.playerdata.cur_hp > shangData.GetMaxHp())
                shangData.playerdata.cur_hp = shangData.GetMaxHp();
            if(shangData.playerdata.cur_hp <=0)
                shangData.playerdata.cur_hp = 0;

            playerObject = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().shangStatus.gameObject;
        }
        // Shows the change through BattleInfo if that component exists and is enabled. Negative
        // num is shown as Normal damage with the flag true, positive as Heal with the flag false,
        // and zero shows nothing.
        if (playerObject.GetComponent<BattleInfo>() && playerObject.GetComponent<BattleInfo>().enabled)
        {
            if (num < 0)
            {
                playerObject.GetComponent<BattleInfo>().AddDamage(10, new Damage(num, Damage.DamageType.Normal), true);
            }
            else if (num > 0)
            {
                playerObject.GetComponent<BattleInfo>().AddDamage(10, new Damage(num, Damage.DamageType.Heal),false);
            }
        }
    }

    /// <summary>
    /// In Single mode it only applies when the target is also the active curPlayer. In Double or
    /// Fight it applies to either target, and Shang's status object comes from player2Object. Dead
    /// targets and other modes change nothing.
    /// </summary>
    public void ChangeHp(int num,CurPlayer _curPlayer){
        if (GameMain.Instance.gameState != GameState.Play && GameMain.Instance.gameState != GameState.GameEvent)
            return;

        GameObject playerObject = null;

        // The god check reads only the first player's controller, so in Double or Fight it also
        // blocks changes to Shang.
        if (DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().playerGod)
            return;

        if (GameMain.Instance.gameMode == GameMode.Single)
        {
            if (_curPlayer == CurPlayer.Hun && curPlayer == CurPlayer.Hun)
            {

                if(hunData.playerdata.status == PlayerStatus.Die)
                    return ;

                hunData.playerdata.cur_hp += num;

                if (hunData.playerdata.cur_hp > hunData.GetMaxHp())
                    hunData.playerdata.cur_hp = hunData.GetMaxHp();
                if (hunData.playerdata.cur_hp <= 0)
                    hunData.playerdata.cur_hp = 0;

                playerObject = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().hunStatus.gameObject;
            }
            else if (_curPlayer == CurPlayer.Shang && curPlayer == CurPlayer.Shang)
            {
                if(shangData.playerdata.status == PlayerStatus.Die)
                    return ;
                
                shangData.playerdata.cur_hp += num;

                if (shangData.playerdata.cur_hp > shangData.GetMaxHp())
                    shangData.playerdata.cur_hp = shangData.GetMaxHp();
                if (shangData.playerdata.cur_hp <= 0)
                    shangData.playerdata.cur_hp = 0;

                playerObject = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().shangStatus.gameObject;

            }
        }else if(GameMain.Instance.gameMode == GameMode.Double || GameMain.Instance.gameMode == GameMode.Fight)
        {
            if(_curPlayer == CurPlayer.Hun)
            {
                if(hunData.playerdata.status == PlayerStatus.Die)
                    return ;
                
                hunData.playerdata.cur_hp += num;
                
                if(hunData.playerdata.cur_hp > hunData.GetMaxHp())
                    hunData.playerdata.cur_hp = hunData.GetMaxHp();
                if(hunData.playerdata.cur_hp <=0)
                    hunData.playerdata.cur_hp = 0;

                playerObject = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().hunStatus.gameObject;

            }else if(_curPlayer == CurPlayer.Shang)
            {
                if(shangData.playerdata.status == PlayerStatus.Die)
                    return ;
                
                shangData.playerdata.cur_hp += num;
               
                if(shangData.playerdata.cur_hp > shangData.GetMaxHp())
                    shangData.playerdata.cur_hp = shangData.GetMaxHp();
                if(shangData.playerdata.cur_hp <=0)
                    shangData.playerdata.cur_hp = 0;

                playerObject = DataManager.Instance.player.player2Object.GetComponent<PlatformerController>().shangStatus.gameObject;

            }
        }


        //显示掉血效果
        if (playerObject != null && playerObject.GetComponent<BattleInfo>() && playerObject.GetComponent<BattleInfo>().enabled)
        {
            if (num < 0)
            {
                playerObject.GetComponent<BattleInfo>().AddDamage(10, new Damage(num, Damage.DamageType.Normal), true);
            }
            else if (num > 0)
            {
                playerObject.GetComponent<BattleInfo>().AddDamage(10, new Damage(num, Damage.DamageType.Heal), false);
            }
        }
    }

    /// <summary>
    /// Writes cur_hp directly, with no clamping and no state, god or death check.
    /// </summary>
    public void SetHp(int num){
        if(curPlayer == CurPlayer.Hun){
            hunData.playerdata.cur_hp = num;
        }else if(curPlayer == CurPlayer.Shang){
            shangData.playerdata.cur_hp = num;
        }
    }

    public void SetHp(int num,CurPlayer _curPlayer){
        if(_curPlayer == CurPlayer.Hun){
            hunData.playerdata.cur_hp = num;
        }else if(_curPlayer == CurPlayer.Shang){
            shangData.playerdata.cur_hp = num;
        }
    }

    /// <summary>
    /// 获得最大的HP上限
    /// 数值为人物基础属性玩家属性与装备加成的总和
    /// </summary>
    /// <returns>The MAXHP.</returns>
    public int GetMAXHP(){
        // Returns 0 when curPlayer is neither Hun nor Shang.
        if(curPlayer == CurPlayer.Hun)
            return this.hunData.GetMaxHp();
        else if (curPlayer == CurPlayer.Shang)
            return this.shangData.GetMaxHp();

        return 0;
    }

    public int GetMAXHP(CurPlayer curPlayer){
        if(curPlayer == CurPlayer.Hun)
            return this.hunData.GetMaxHp();
        else if (curPlayer == CurPlayer.Shang)
            return this.shangData.GetMaxHp();

        return 0;
    }


    public int GetCurHP(){
        if(curPlayer == CurPlayer.Hun)
            return this.hunData.playerdata.cur_hp;
        else if(curPlayer == CurPlayer.Shang)
            return this.shangData.playerdata.cur_hp;

        return 0;
    }

    public int GetCurHP(CurPlayer curPlayer){
        if(curPlayer == CurPlayer.Hun)
            return this.hunData.playerdata.cur_hp;
        else if(curPlayer == CurPlayer.Shang)
            return this.shangData.playerdata.cur_hp;

        return 0;
    }

        
    /// <summary>
    /// Returns -1 for an unmatched character, which keeps that case apart from a real bonus of 0.
    /// </summary>
    public int GetEquipmentHP(){
        if(curPlayer == CurPlayer.Hun)
            return this.hunData.playerEquipdata.hp;
        else if(curPlayer == CurPlayer.Shang)
            return this.shangData.playerEquipdata.hp;

        return -1;
    }

    public int GetEquipmentHP(CurPlayer curPlayer){
        if(curPlayer == CurPlayer.Hun)
            return this.hunData.playerEquipdata.hp;
        else if(curPlayer == CurPlayer.Shang)
            return this.shangData.playerEquipdata.hp;

        return -1;
    }

    public int GetMoney(){
        return this.money;
    }
    
    public void SetMoney(int _money){
        money = _money;
    }

    /// <summary>
    /// Positive amounts are scaled by (1 + additionalMoney), truncated, added to money and reported
    /// to GameDataManager. Zero and negative amounts are added unscaled and not reported.
    /// </summary>
    public void AddMoney(int _money){
        
        if (_money > 0)
        {
            // In Single mode any curPlayer other than Hun uses Shang's ratio. Positive amounts in
            // modes other than Single and Double are neither added nor reported.
            if (GameMain.Instance.gameMode == GameMode.Single)
            {
                if (DataManager.Instance.player.curPlayer == CurPlayer.Hun) {
                    money += (int)(_money * (1f + hunData.playerEquipdata.additionalMoney));
                    GameDataManager.Instance.AddTotalCoins((int)(_money * (1f + hunData.playerEquipdata.additionalMoney)));
                } else {
                    money += (int)(_money * (1f + shangData.playerEquipdata.additionalMoney));
                    GameDataManager.Instance.AddTotalCoins((int)(_money * (1f + shangData.playerEquipdata.additionalMoney)));
                }
            }else if(GameMain.Instance.gameMode == GameMode.Double)
            {
                //取魂和商增加金额属性得最大值作为此次加币得条件
                money += (int)(_money * (1f + Mathf.Max(hunData.playerEquipdata.additionalMoney ,shangData.playerEquipdata.additionalMoney)));
                // Double mode takes the larger ratio of the two characters. Example: 100 with
                // ratios 0.25 and 0.5 adds 150 to both money and the coin total.
                GameDataManager.Instance.AddTotalCoins((int)(_money * (1f + Mathf.Max(hunData.playerEquipdata.additionalMoney, shangData.playerEquipdata.additionalMoney))));

            }    
        }
        else
            money += _money;
    }

    /// <summary>
    /// 获取当前得金币数
    /// </summary>
    public int GetGold(){
        return gold;
    }

    /// <summary>
    /// 设置金币得接口
    /// </summary>
    public void SetGold(int _gold){
        gold = _gold;
    }

    /// <summary>
    /// 增加金币得接口
    /// </summary>
    public void AddGold(int _gold){
            
        // Added without scaling, and only positive amounts reach GameDataManager.AddTotalGold.
        gold += _gold;

        //视第一次为没走完流程得记录
        if (_gold > 0) {
            GameDataManager.Instance.AddTotalGold(_gold);
        }
    }

    /// <summary>
    /// 获取当前得武魂
    /// </summary>
    /// <returns>The point.</returns>
    public int GetPoint(){

        // Stays 0 when curPlayer is neither character.
        int point = 0;

        if (curPlayer == CurPlayer.Hun)
            point = hunData.playerdata.point;
        else if (curPlayer == CurPlayer.Shang)
            point = shangData.playerdata.point;

        return point;
    }

    public int GetPoint(CurPlayer curPlayer){
        int point = 0;

        if (curPlayer == CurPlayer.Hun)
            point = hunData.playerdata.point;
        else if (curPlayer == CurPlayer.Shang)
            point = shangData.playerdata.point;
        
        return point;
    }

    /// <summary>
    /// 更新武魂的值
    /// </summary>
    /// <param name="num">Number.</param>
    public void SetPoint(int num){

        // Overwrites the point value without scaling or reporting.
        if (curPlayer == CurPlayer.Hun)
            hunData.playerdata.point = num;
        else if (curPlayer == CurPlayer.Shang)
            shangData.playerdata.point = num;
    }

    public void SetPoint(int num, CurPlayer curPlayer)
    {
        if (curPlayer == CurPlayer.Hun)
            hunData.playerdata.point = num;
        else if (curPlayer == CurPlayer.Shang)
            shangData.playerdata.point = num;
    }

    /// <summary>
    /// 更新武魂得值
    /// </summary>
    /// <param name="num">Number.</param>
    public void AddPoint(int num){

        // Delegates to AddHunPoint or AddShangPoint, so the equipment ratio and the reporting
        // apply.
        if (curPlayer == CurPlayer.Hun)
            AddHunPoint(num);
        else if (curPlayer == CurPlayer.Shang)
            AddShangPoint(num);
    }

    public void AddPoint(int num, CurPlayer player)
    {
        if (player == CurPlayer.Hun)
            AddHunPoint(num);
        else if (player == CurPlayer.Shang)
            AddShangPoint(num);
    }

    public void AddHunPoint(int num)
    {
        // The gain is scaled by (1 + additionalHunPoint) and truncated toward zero. Example: 10
        // with ratio 0.5 adds 15. Negative num is scaled the same way but not reported.
        int tempNum = (int)(num * (1f + hunData.playerEquipdata.additionalHunPoint));
        hunData.playerdata.point += tempNum;

        //视第一次为没走完流程得记录
        if (tempNum > 0) {
            GameDataManager.Instance.AddHunPoint(tempNum);
        }
    }

    public void AddShangPoint(int num)
    {
        // Uses Shang's own additionalHunPoint ratio, then reports only positive results to
        // GameDataManager.AddShangPoint.
        int tempNum = (int)(num * (1f + shangData.playerEquipdata.additionalHunPoint));

        shangData.playerdata.point += tempNum;

        //视第一次为没走完流程得记录
        if (tempNum > 0) {
            GameDataManager.Instance.AddShangPoint(tempNum);
        }
    }

    private int CalculateKillingforce(int num, CurPlayer _curPlayer)
    {
        // Defaults to applying the equipment bonus.
        return CalculateKillingforce(num, _curPlayer, true);
    }

    private int CalculateKillingforce(int num, CurPlayer _curPlayer,bool additional)
    {
        int tempNum = num;

        // With additional false the amount passes through unchanged.
        if (additional == false)
        {
            return tempNum;
        }

        // Only non-negative amounts are scaled, so drains are never amplified. Any target other
        // than Hun uses Shang's ratio. Example: 40 with ratio 0.25 gives 50.
        if (num >= 0)
        {
            if (_curPlayer == CurPlayer.Hun)
                tempNum = (int)(num * (1f + hunData.playerEquipdata.additionalKillingforce));
            else
                tempNum = (int)(num * (1f + shangData.playerEquipdata.additionalKillingforce));
        }

        return tempNum;
    }

    /// <summary>
    /// 改变杀气
    /// </summary>
    /// <param name="num">Number.</param>
    public void ChangeKillingforce(int num){
        // No game-state or death check here. The scaled amount is added, then clamped to the range
        // 0 to GetKillingForce. Example: 980 of 1000 plus 40 scaled to 50 gives 1030, which is
        // clamped to 1000.
        if (curPlayer == CurPlayer.Hun) {
            hunData.playerdata.cur_killingforce += CalculateKillingforce(num, curPlayer);
            if (hunData.playerdata.cur_killingforce > hunData.GetKillingForce())
                hunData.playerdata.cur_killingforce = hunData.GetKillingForce();
            if (hunData.playerdata.cur_killingforce < 0)
                hunData.playerdata.cur_killingforce = 0;
        } else if (curPlayer == CurPlayer.Shang) {
            shangData.playerdata.cur_killingforce += CalculateKillingforce(num, curPlayer);
            if (shangData.playerdata.cur_killingforce > shangData.GetKillingForce())
                shangData.playerdata.cur_killingforce = shangData.GetKillingForce();
            if (shangData.playerdata.cur_killingforce < 0)
                shangData.playerdata.cur_killingforce = 0;
        }
    }

    /// <summary>
    /// 改变某个人杀气得接口
    /// </summary>
    /// <param name="num">Number.</param>
    /// <param name="_curPlayer">目标玩家</param>
    public void ChangeKillingforce(int num,CurPlayer _curPlayer){
        // Runs only in Play, not GameEvent, unlike ChangeHp. The mode and target rules follow
        // ChangeHp: Single mode needs the target to match curPlayer, Double and Fight accept
        // either target, and a dead target is skipped.
        if(GameMain.Instance.gameState != GameState.Play)
            return;

        if (GameMain.Instance.gameMode == GameMode.Single)
        {
            if (_curPlayer == CurPlayer.Hun && curPlayer == CurPlayer.Hun)
            {
                if(hunData.playerdata.status == PlayerStatus.Die)
                    return ;
                
                hunData.playerdata.cur_killingforce += CalculateKillingforce(num, _curPlayer);
                if (hunData.playerdata.cur_killingforce > hunData.GetKillingForce())
                    hunData.playerdata.cur_killingforce = hunData.GetKillingForce();
                if (hunData.playerdata.cur_killingforce < 0)
                    hunData.playerdata.cur_killingforce = 0;
            }
            else if (_curPlayer == CurPlayer.Shang && curPlayer == CurPlayer.Shang)
            {
                if(shangData.playerdata.status == PlayerStatus.Die)
                    return ;
                
                shangData.playerdata.cur_killingforce += CalculateKillingforce(num, _curPlayer);
                if (shangData.playerdata.cur_killingforce > shangData.GetKillingForce())
                    shangData.playerdata.cur_killingforce = shangData.GetKillingForce();
                if (shangData.playerdata.cur_killingforce < 0)
                    shangData.playerdata.cur_killingforce = 0;
            }
        }else if(GameMain.Instance.gameMode == GameMode.Double || GameMain.Instance.gameMode == GameMode.Fight)
        {
            if(_curPlayer == CurPlayer.Hun)
            {
                if(hunData.playerdata.status == PlayerStatus.Die)
                    return ;
                
                hunData.playerdata.cur_killingforce += CalculateKillingforce(num, _curPlayer);
                if(hunData.playerdata.cur_killingforce > hunData.GetKillingForce())
                    hunData.playerdata.cur_killingforce = hunData.GetKillingForce();
                if(hunData.playerdata.cur_killingforce <0)
                    hunData.playerdata.cur_killingforce = 0;
                
            }else if(_curPlayer == CurPlayer.Shang)
            {
                if(shangData.playerdata.status == PlayerStatus.Die)
                    return ;
                
                shangData.playerdata.cur_killingforce += CalculateKillingforce(num, _curPlayer);
                if(shangData.playerdata.cur_killingforce > shangData.GetKillingForce())
                    shangData.playerdata.cur_killingforce = shangData.GetKillingForce();
                if(shangData.playerdata.cur_killingforce <0)
                    shangData.playerdata.cur_killingforce = 0;

            }
        }
    }


    /// <summary>
    /// Same as the two-argument overload, except that additional is passed through so callers can
    /// skip the equipment bonus.
    /// </summary>
    public void ChangeKillingforce(int num, CurPlayer _curPlayer,bool additional){
        if(GameMain.Instance.gameState != GameState.Play)
            return;

        if (GameMain.Instance.gameMode == GameMode.Single)
        {
            if (_curPlayer == CurPlayer.Hun && curPlayer == CurPlayer.Hun)
            {
                if(hunData.playerdata.status == PlayerStatus.Die)
                    return ;
                
                hunData.playerdata.cur_killingforce += CalculateKillingforce(num, _curPlayer, additional);
                if (hunData.playerdata.cur_killingforce > hunData.GetKillingForce())
                    hunData.playerdata.cur_killingforce = hunData.GetKillingForce();
                if (hunData.playerdata.cur_killingforce < 0)
                    hunData.playerdata.cur_killingforce = 0;
            }
            else if (_curPlayer == CurPlayer.Shang && curPlayer == CurPlayer.Shang)
            {
                if(shangData.playerdata.status == PlayerStatus.Die)
                    return ;
                
                shangData.playerdata.cur_killingforce += CalculateKillingforce(num, _curPlayer, additional);
                if (shangData.playerdata.cur_killingforce > shangData.GetKillingForce())
                    shangData.playerdata.cur_killingforce = shangData.GetKillingForce();
                if (shangData.playerdata.cur_killingforce < 0)
                    shangData.playerdata.cur_killingforce = 0;
            }
        }else if(GameMain.Instance.gameMode == GameMode.Double || GameMain.Instance.gameMode == GameMode.Fight)
        {
            if(_curPlayer == CurPlayer.Hun)
            {
                if(hunData.playerdata.status == PlayerStatus.Die)
                    return ;
                
                hunData.playerdata.cur_killingforce += CalculateKillingforce(num, _curPlayer, additional);
                if(hunData.playerdata.cur_killingforce > hunData.GetKillingForce())
                    hunData.playerdata.cur_killingforce = hunData.GetKillingForce();
                if(hunData.playerdata.cur_killingforce <0)
                    hunData.playerdata.cur_killingforce = 0;
                
            }else if(_curPlayer == CurPlayer.Shang)
            {
                if(shangData.playerdata.status == PlayerStatus.Die)
                    return ;
                
                shangData.playerdata.cur_killingforce += CalculateKillingforce(num, _curPlayer, additional);
                if(shangData.playerdata.cur_killingforce > shangData.GetKillingForce())
                    shangData.playerdata.cur_killingforce = shangData.GetKillingForce();
                if(shangData.playerdata.cur_killingforce <0)
                    shangData.playerdata.cur_killingforce = 0;
                
            }
        }
    }

    /// <summary>
    /// Returns 0 when curPlayer is neither character.
    /// </summary>
    public int GetCurKillingforce(){
        if(curPlayer == CurPlayer.Hun)
            return this.hunData.playerdata.cur_killingforce;
        else if (curPlayer == CurPlayer.Shang)
            return this.shangData.playerdata.cur_killingforce;

        return 0;
    }
    
    public int GetCurKillingforce(CurPlayer curPlayer){
        if(curPlayer == CurPlayer.Hun)
            return this.hunData.playerdata.cur_killingforce;
        else if (curPlayer == CurPlayer.Shang)
            return this.shangData.playerdata.cur_killingforce;
        
        return 0;
    }

    /// <summary>
    /// 获取最大的杀气
    /// </summary>
    /// <returns>The maximum killingforce.</returns>
    public int GetKillingforce(){
        // This is the maximum, not the current value: base killingforce (1000 from the
        // constructor) plus the equipment bonus.
        if(curPlayer == CurPlayer.Hun)
            return this.hunData.GetKillingForce();
        else if (curPlayer == CurPlayer.Shang)
            return this.shangData.GetKillingForce();

        return 0;
    }

    public int GetKillingforce(CurPlayer _curPlayer){
        if(_curPlayer == CurPlayer.Hun)
            return this.hunData.GetKillingForce();
        else if (_curPlayer == CurPlayer.Shang)
            return this.shangData.GetKillingForce();
        
        return 0;
    }

    /// <summary>
    /// Returns Normal when curPlayer is neither character.
    /// </summary>
    public PlayerStatus GetStatus(){
        if(curPlayer == CurPlayer.Hun)
            return hunData.playerdata.status;
        else if (curPlayer == CurPlayer.Shang)
            return shangData.playerdata.status;

        return PlayerStatus.Normal;
    }

    public PlayerStatus GetStatus(CurPlayer _curPlayer){
        if(_curPlayer == CurPlayer.Hun)
            return hunData.playerdata.status;
        else if (_curPlayer == CurPlayer.Shang)
            return shangData.playerdata.status;
        
        return PlayerStatus.Normal;
    }

    /// <summary>
    /// Returns the slot array itself, so writes through it change the character's equipment without
    /// running UpdateEquip. Returns null for an unmatched character.
    /// </summary>
    public int[] GetEquipment(){
        if(curPlayer == CurPlayer.Hun)
            return hunData.playerdata.playerEquipment;
        else if (curPlayer == CurPlayer.Shang)
            return shangData.playerdata.playerEquipment;

        return null;
    }
    public int[] GetEquipment(CurPlayer curPlayer){
        if(curPlayer == CurPlayer.Hun)
            return hunData.playerdata.playerEquipment;
        else if (curPlayer == CurPlayer.Shang)
            return shangData.playerdata.playerEquipment;
        
        return null;
    }

    /// <summary>
    /// Scans every slot, used or not, and returns the first index holding itemID, or -1. Empty
    /// slots hold 0, so searching for 0 finds the first empty slot.
    /// </summary>
    public int GetEquipmentSlot(int itemID)
    {
        int slotID = -1;
        if (curPlayer == CurPlayer.Hun)
        {
            for (int i = 0; i < hunData.playerdata.playerEquipment.Length; ++i)
            {
                if (itemID == hunData.playerdata.playerEquipment[i])
                {
                    slotID = i;
                    break;
                }
            }

            return slotID;
        }
        else if (curPlayer == CurPlayer.Shang)
        {
            for (int i = 0; i < shangData.playerdata.playerEquipment.Length; ++i)
            {
                if (itemID == shangData.playerdata.playerEquipment[i])
                {
                    slotID = i;
                    break;
                }
            }

            return slotID;
        }

        return slotID;
    }

    /// <summary>
    /// Same scan as the overload above, but on the character named by the argument.
    /// </summary>
    public int GetEquipmentSlot(int itemID,CurPlayer _curPlayer)
    {
        int slotID = -1;
        if (_curPlayer == CurPlayer.Hun)
        {
            for (int i = 0; i < hunData.playerdata.playerEquipment.Length; ++i)
            {
                if (itemID == hunData.playerdata.playerEquipment[i])
                {
                    slotID = i;
                    break;
                }
            }
            
            return slotID;
        }
        else if (_curPlayer == CurPlayer.Shang)
        {
            for (int i = 0; i < shangData.playerdata.playerEquipment.Length; ++i)
            {
                if (itemID == shangData.playerdata.playerEquipment[i])
                {
                    slotID = i;
                    break;
                }
            }
            
            return slotID;
        }
        
        return slotID;
    }

    /// <summary>
    /// Hun always maps to playerObject. Shang maps to player2Object in every mode except Single,
    /// which is wider than GetShang's Double-or-Fight test.
    /// </summary>
    public GameObject GetPlayerObject(CurPlayer player)
    {
        if (player == CurPlayer.Hun)
            return playerObject;
        else if (player == CurPlayer.Shang)
        {
            if(GameMain.Instance.gameMode == GameMode.Single)
            {
                return playerObject;
            }else
            {
                return player2Object;
            }
        }
        return playerObject;
    }

}



/// <summary>
/// 魂 得player数据
/// </summary>
[System.Serializable]
public class HunData{

    ///Struct data
    public PlayerEquipData playerEquipdata = new PlayerEquipData();  //人物状态
    /// <summary>
    /// Base values and live state. playerEquipdata holds the bonus totals that UpdateEquip
    /// rebuilds.
    /// </summary>
    public PlayerData playerdata = new PlayerData();  //状态统一数据

    /// <summary>
    /// cur_hp starts at 400, which is the base in GetMaxHp. There are nine equipment slots, where 0
    /// marks an empty slot, and GetEquiptmentNum limits how many of them can be written.
    /// </summary>
    public HunData()
    {
        playerdata.hp = PropertyLevel.Lv0;
        playerdata.cur_hp = 400;
        playerdata.killingforce = 1000;
        playerdata.cur_killingforce = 0;
        playerdata.money = 0;
        playerdata.point = 0;
        playerdata.maxEquipmentNum = PropertyLevel.Lv0;
        playerdata.playerEquipment = new int[9];
        playerdata.status = PlayerStatus.Normal;
        
        playerEquipdata.hp = 0;
        playerEquipdata.killingforce = 0;
        playerEquipdata.point = 0; 
        playerEquipdata.attack = 0; 
        playerEquipdata.critRate = 0f; 

        playerdata.skill = new List<KeyValuePair<string,int>>();
    }

    /// <summary>
    /// The maximum is 400 plus the equipment HP bonus. Example: a bonus of 150 gives 550.
    /// </summary>
    public int GetMaxHp(){
        int maxHp = 400;    //基础HP

        return maxHp + playerEquipdata.hp;
    }

    /// <summary>
    /// One slot plus the additional slots reported by the shared ItemManager item data.
    /// </summary>
    public int GetEquiptmentNum(){
        int num = 1;

        num += ItemManager.Instance.itemData.GetAdditionalSlotNumber();

        return num;
    }

    public int GetKillingForce()
    {
        return playerdata.killingforce + playerEquipdata.killingforce;
    }


    /// <summary>
    /// 在更新道具的界面的时候就要实时得更新este数据
    /// 此处统计hp，killingforce
    /// </summary>
    public void UpdateEquip(){
        //重置更新的加成额度
        playerEquipdata.hp = 0;
        // Zeroing first means repeated calls rebuild the same totals instead of stacking them.
        playerEquipdata.killingforce = 0;
        playerEquipdata.point = 0;
        playerEquipdata.attack = 0;
        playerEquipdata.critRate = 0f;
        playerEquipdata.slotNumber = 0;
        // The additional* ratios are kept by the trinket effects, which add them when enabled and
        // take them off when disabled.

        //循环背包装备 查看当前player 有几个武器
        for(int i=0;i<ItemManager.Instance.itemData.item.Count;++i){
            Item temp = ItemManager.Instance.GetItemInfo(i);
            // Locked items add nothing. Every unlocked item in the inventory counts, whether or
            // not it sits in a slot.
            if(!temp.isLocked)
            {
                int num;
                // An onlyOne item counts once. Others count as many times as they are held, capped
                // at maxCount.
                if(temp.onlyOne){
                    num = 1;
                }else{
                    num = temp.count;

                    if(num > temp.maxCount)
                        num = temp.maxCount;
                }
                // Each counted copy adds its bonuses. Example: count 5, maxCount 3 and AddMaxHp 20
                // add 60 HP.
                for(int j=0;j<num;j++)
                {
                    //根据当前槽位，装备的道具，和增加的属性计算最终属性
                    playerEquipdata.hp += temp.AddMaxHp;
                    playerEquipdata.killingforce = playerEquipdata.killingforce + temp.AddMaxKillingForce;
                    playerEquipdata.point = playerEquipdata.point;
                    playerEquipdata.attack += temp.AddAttack;
                    playerEquipdata.critRate += temp.AddCritRate;
                }
            }
        }
    }

    /// <summary>
    /// 添加武器到指定的槽位
    /// </summary>
    /// <param name="playerEquipID">Player equip I.</param>
    /// <param name="itemID">Item I.</param>
    public void ChangeEquip(int playerEquipID,int itemID){
        // Accepts only equipment items and slot indices below GetEquiptmentNum, then rebuilds the
        // totals.
        if(ItemManager.Instance.GetItemInfo(itemID).isEquipment && playerEquipID < GetEquiptmentNum()){

            playerdata.playerEquipment[playerEquipID] = itemID; //equip this item on this slot

            UpdateEquip();

        }
    }

    /// <summary>
    /// 取消让道具得装在
    /// 卸载这个道具的时候是指定某个装备卸载并不是改变其他装备
    /// </summary>
    /// <param name="playerEquipID">Player equip I.</param>
    public void TakeOffEquip(int playerEquipID){
        // Writes the empty marker 0 into the slot, then rebuilds the totals.
        if(playerEquipID < GetEquiptmentNum()){
            playerdata.playerEquipment[playerEquipID] = 0;
            UpdateEquip();
        }
    }

}


/// <summary>
/// 商 得player 数据
/// </summary>
[System.Serializable]
public class ShangData{
    
    ///Struct data
    public PlayerEquipData playerEquipdata = new PlayerEquipData();  //人物状态
    /// <summary>
    /// Same layout as HunData: base values here, bonus totals in playerEquipdata.
    /// </summary>
    public PlayerData playerdata = new PlayerData();  //状态统一数据
    
    /// <summary>
    /// Same starting values as HunData: 400 HP, 1000 base killing force and nine empty slots.
    /// </summary>
    public ShangData()
    {
        playerdata.hp = PropertyLevel.Lv0;
        playerdata.cur_hp = 400;
        playerdata.killingforce = 1000;
        playerdata.cur_killingforce = 0;
        playerdata.money = 0;
        playerdata.point = 0;
        playerdata.maxEquipmentNum = PropertyLevel.Lv0;
        playerdata.playerEquipment = new int[9];
        playerdata.status = PlayerStatus.Normal;

        playerEquipdata.hp = 0;
        playerEquipdata.killingforce = 0;
        playerEquipdata.point = 0; 
        playerEquipdata.attack = 0; 
        playerEquipdata.critRate = 0f; 

        playerdata.skill = new List<KeyValuePair<string,int>>();
    }
    
    /// <summary>
    /// The maximum is 400 plus the equipment HP bonus.
    /// </summary>
    public int GetMaxHp(){
        int maxHp = 400;    //基础HP
        
        return maxHp + playerEquipdata.hp;
    }
    
    /// <summary>
    /// Reads the same shared item data as HunData, so both characters get the same slot count.
    /// </summary>
    public int GetEquiptmentNum(){
        int num = 1;

        num += ItemManager.Instance.itemData.GetAdditionalSlotNumber();
                
        return num ;
    }
    
    /// <summary>
    /// Base killing force plus the equipment bonus, which is the clamp ceiling in
    /// Player.ChangeKillingforce.
    /// </summary>
    public int GetKillingForce()
    {
        return playerdata.killingforce + playerEquipdata.killingforce;
    }
    
    
    /// <summary>
    /// 在更新道具的界面的时候就要实时得更新este数据
    /// 此处统计hp，killingforce
    /// </summary>
    public void UpdateEquip(){
        //重置更新的加成额度
        playerEquipdata.hp = 0;
        // The totals are reset before the scan so that repeated calls stay idempotent.
        playerEquipdata.killingforce = 0;
        playerEquipdata.point = 0;
        playerEquipdata.attack = 0;
        playerEquipdata.critRate = 0f;
        playerEquipdata.slotNumber = 0;
        // The additional* ratios are kept by the trinket effects, which add them when enabled and
        // take them off when disabled.
        //循环背包装备 查看当前player 有几个武器
        for(int i=0;i<ItemManager.Instance.itemData.item.Count;++i){
            Item temp = ItemManager.Instance.GetItemInfo(i);
            // Only unlocked items contribute, and this scans the same shared inventory that
            // HunData.UpdateEquip scans.
            if(!temp.isLocked)
            {
                int num;
                // An onlyOne item counts once. Other items count as many times as they are held,
                // capped at maxCount.
                if(temp.onlyOne){
                    num = 1;
                }else{
                    num = temp.count;
                    
                    if(num > temp.maxCount)
                        num = temp.maxCount;
                }
                // Each counted copy adds its HP, killing force, attack and crit bonuses.
                for(int j=0;j<num;j++)
                {
                    //根据当前槽位，装备的道具，和增加的属性计算最终属性
                    playerEquipdata.hp += temp.AddMaxHp;
                    playerEquipdata.killingforce = playerEquipdata.killingforce + temp.AddMaxKillingForce;
                    playerEquipdata.point = playerEquipdata.point;
                    playerEquipdata.attack += temp.AddAttack;
                    playerEquipdata.critRate += temp.AddCritRate;
                }
            }
        }
    }
    
    /// <summary>
    /// 添加武器到指定的槽位
    /// </summary>
    /// <param name="playerEquipID">Player equip I.</param>
    /// <param name="itemID">Item I.</param>
    public void ChangeEquip(int playerEquipID,int itemID){
        // Writes the slot only for equipment items and indices below GetEquiptmentNum, then
        // rebuilds the totals.
        if(ItemManager.Instance.GetItemInfo(itemID).isEquipment && playerEquipID < GetEquiptmentNum()){
            
            playerdata.playerEquipment[playerEquipID] = itemID; //equip this item on this slot
            
            UpdateEquip();
            
        }
    }
    
    /// <summary>
    /// 取消让道具得装在
    /// 卸载这个道具的时候是指定某个装备卸载并不是改变其他装备
    /// </summary>
    /// <param name="playerEquipID">Player equip I.</param>
    public void TakeOffEquip(int playerEquipID){
        // Clears the slot to 0 and rebuilds the totals, leaving the other slots as they are.
        if(playerEquipID < GetEquiptmentNum()){
            playerdata.playerEquipment[playerEquipID] = 0;
            UpdateEquip();
        }
    }
}
