/// <summary>
/// 设置敌人是否能够移动，为了骑士可以pause
/// </summary>
[HutongGames.PlayMaker.Tooltip("ActiveEnemy")]
[HutongGames.PlayMaker.ActionCategory("TelvoRioBattle")]
public class SetEnemyMoveable : HutongGames.PlayMaker.FsmStateAction
{

    /// <summary>
    /// Each entry must hold an object with an EnemyController.
    /// </summary>
    public HutongGames.PlayMaker.FsmGameObject[] gameObject;
    public HutongGames.PlayMaker.FsmBool moveable;

    public override void OnEnter()
    {
        foreach (var g in gameObject)
        {
            // Sets moveableUnit on every listed enemy to the same flag.
            g.Value.GetComponent<EnemyController>().moveableUnit = this.moveable.Value;
        }

        // The action ends in the frame it starts.
        base.Finish();
    }
}
