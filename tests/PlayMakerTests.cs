/*
 * Builds a two-state PlayMaker graph by hand and checks that entering Top through the Climb event
 * runs the game's actions placed on it.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class PlayMakerTests : GameTest
{
	[Fact]
	public void AGameActionRunsWhenItsStateIsEntered()
	{
		GameObject tower = new GameObject("Tower");
		PlayMakerFSM fsm = tower.AddComponent<PlayMakerFSM>();
		SetTownLevel setTown = new SetTownLevel { level = fsm.FsmVariables.GetFsmInt("level") };
		SetStartLevel setStart = new SetStartLevel { startLevel = new FsmInt(2) };
		fsm.Fsm.AddState("Idle");
		fsm.Fsm.AddState("Top", setTown, setStart);
		fsm.Fsm.AddTransition("Idle", "Climb", "Top");
		// This is set before the event, so SetTownLevel, bound to this same variable, reads 3 when
		// Top is entered.
		fsm.FsmVariables.GetFsmInt("level").Value = 3;
		Engine.Frame();
		Assert.Equal("Idle", fsm.ActiveStateName);

		fsm.SendEvent("Climb");
		Engine.Frame();

		Assert.Equal("Top", fsm.ActiveStateName);
		Assert.Equal(3, Game.townLevel);
		Assert.Equal(2, SaveDataManager.Instance.isStartTowerTop(0));
	}
}
