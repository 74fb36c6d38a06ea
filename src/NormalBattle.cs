using UnityEngine;

/// <summary>
/// 一般战斗系统方法
/// </summary>
public class NormalBattle : MonoBehaviour {

}
