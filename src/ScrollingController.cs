using UnityEngine;
using System;

/// <summary>
/// The player controller of the scrolling levels: the scene scrolls past while the hero runs on
/// the spot. A jump press sends "Jump" to the logic FSM, whose jump states move the hero up and
/// down (JumpMovement, RisingMovement, FallingMovement) and report the jump through DidJump; the
/// jump lasts until the hero is back on the ground, which sends "Land". Between jumps gravity
/// keeps the hero on the ground.
/// </summary>
public class ScrollingController : PlayerController
{
	public float gravity = 60.0f;
	public float maxFallSpeed = 20.0f;

	[NonSerialized]
	public CharacterController controller;
	[NonSerialized]
	public PlayMakerFSM logicFSM;

	private bool jumping = false;
	private float verticalSpeed = 0.0f;
	// The hero has been off the ground since the jump began.
	private bool leftGround = false;

	void Awake()
	{
		controller = GetComponent<CharacterController>();
		logicFSM = GetComponent<PlayMakerFSM>();
	}

	void Start()
	{
		spawnPointID = DataManager.Instance.player.spawnpointid;
		Spawn();
	}

	void Update()
	{
		if (jumping)
		{
			// The FSM's jump actions move the hero; the jump ends on touching the ground again.
			if (!controller.isGrounded)
			{
				leftGround = true;
			}
			else if (leftGround)
			{
				jumping = false;
				verticalSpeed = 0.0f;
				logicFSM.SendEvent("Land");
			}
			return;
		}

		if (controller.isGrounded && InputManager.Instance.GetJumpButtonDown(ThisPlayer.player1))
		{
			logicFSM.SendEvent("Jump");
			return;
		}

		if (controller.isGrounded)
		{
			verticalSpeed = -gravity * Time.deltaTime;
		}
		else
		{
			verticalSpeed -= gravity * Time.deltaTime;
		}
		verticalSpeed = Mathf.Max(verticalSpeed, -maxFallSpeed);
		controller.Move(new Vector3(0.0f, verticalSpeed * Time.deltaTime, 0.0f));
	}

	/// <summary>
	/// Called by the FSM's DidJump action when a jump state begins.
	/// </summary>
	public void DidJump()
	{
		jumping = true;
		leftGround = false;
	}
}
