using EasyMotion2D;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
	static void NoErrors()
	{
		Assert.True(Debug.Errors.Count == 0, string.Join("\n", System.Linq.Enumerable.Distinct(Debug.Errors)));
	}

	[Fact]
	public void WalksJumpsDoubleJumpsDashesAndFollowsTheRootMotion()
	{
		PlayerLevel.Load(GameMode.Single, p =>
		{
			p.GetComponent<PlatformerController>().jump.doubleJumpHunEnabled = true;
			SpriteAnimation anim = p.transform.Find("Hun").GetComponent<SpriteAnimation>();
			anim.AddClip("slash", 0.5f, false);
			anim.AddEvent("slash", 0f, "EnableMove", 1);
			anim.AddPositionKey("slash", "root", 0f, Vector2.zero);
			anim.AddPositionKey("slash", "root", 0.4f, new Vector2(2, 0));
			anim.AddEvent("slash", 0.45f, "EnableMove", 0);
		});
		PlatformerController c = PlayerLevel.Controller;
		PlayMakerFSM hun = PlayerLevel.Hun;
		Assert.True(c.controller.isGrounded);
		Vector3 start = c.transform.position;

		Input.Press(KeyCode.D);
		Engine.Frames(30);
		Assert.Equal("Run", hun.ActiveStateName);
		Assert.True(c.transform.position.x > start.x + 1);
		Input.Release(KeyCode.D);
		Engine.Frames(20);
		Assert.Equal("RunStop", hun.ActiveStateName);

		float ground = c.transform.position.y;
		Input.Tap(KeyCode.I);
		Engine.Frames(2);
		Assert.Equal("Jump", hun.ActiveStateName);
		Assert.True(Engine.RunUntil(() => c.movement.verticalSpeed <= 0, 100));
		float apex = c.transform.position.y;
		Input.Tap(KeyCode.I);
		Engine.Frames(2);
		Assert.Equal("DoubleJump", hun.ActiveStateName);
		Assert.True(Engine.RunUntil(() => hun.ActiveStateName == "Land", 200));
		Assert.True(apex > ground + 1.5f);

		Engine.Frames(5);
		float x = c.transform.position.x;
		c.transform.Find("Hun").GetComponent<SpriteAnimation>().Play("slash");
		Engine.Frames(30);
		Assert.Equal(x + 2, c.transform.position.x, 1);

		Input.Press(KeyCode.U);
		Input.Press(KeyCode.A);
		Engine.Frames(2);
		Assert.Equal("Dash", hun.ActiveStateName);
		Assert.Equal(1, c.ghoststepcount);
		Assert.False(c.ghoststepCD.ready());
		NoErrors();
	}
}

public class ScrollingPlayerTests : GameTest
{
	[Fact]
	public void JumpsThroughTheLogicFsmAndLandsBackOnTheGround()
	{
		LevelManager.Instance.levelData.GetLevel(90100).levelType = LevelType.Scrolling;
		GameObject runner = Engine.NewPrefab("Test/Runner");
		runner.tag = "Player";
		runner.AddComponent<CharacterController>();
		runner.AddComponent<exLayer>();
		PlayMakerFSM fsm = runner.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Run");
		fsm.Fsm.AddState("Jump", new DidJump(), new RisingMovement { vetex = new Vector3(0, 3, 0) });
		fsm.Fsm.AddTransition("Run", "Jump", "Jump");
		fsm.Fsm.AddTransition("Jump", "Land", "Run");
		runner.AddComponent<ScrollingController>();
		PlayerLevel.Load(GameMode.Single, null, runner);

		ScrollingController c = PlayerLevel.Player.GetComponent<ScrollingController>();
		float ground = c.transform.position.y;
		Assert.True(c.controller.isGrounded);
		Input.Tap(KeyCode.I);
		Engine.Frames(2);
		Assert.Equal("Jump", c.logicFSM.ActiveStateName);
		float top = ground;
		Assert.True(Engine.RunUntil(() => { top = Mathf.Max(top, c.transform.position.y); return c.logicFSM.ActiveStateName == "Run"; }, 300));
		Assert.True(top > ground + 1.5f);
		Assert.Equal(ground, c.transform.position.y, 2);
		Assert.Empty(Debug.Errors);
	}
}
