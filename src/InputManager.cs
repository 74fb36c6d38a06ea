using UnityEngine;

/// <summary>
/// The game's inputs over cInput: defines the named keys of both players with their default
/// bindings, and answers the movement axes and buttons a player asks for. Player 2's inputs carry
/// the prefix "P2_".
/// </summary>
public class InputManager : MonoBehaviour
{
	/// <summary>
	/// Player 1's attack went down this frame. Whoever uses the press for something else (a
	/// teleport) clears it.
	/// </summary>
	public bool attackButton;

	static InputManager s_Instance = null;
	public InputManager()
	{
		s_Instance = this;
	}

	public static InputManager Instance
	{
		get{ return s_Instance; }
	}

	void Awake()
	{
		// Player 1: WASD to move, I J K L for jump and the three attacks, U for the special mode,
		// Q to switch heroes; a pad's buttons as the second keys.
		cInput.SetKey("Left", "A", "LeftArrow");
		cInput.SetKey("Right", "D", "RightArrow");
		cInput.SetKey("Up", "W", "UpArrow");
		cInput.SetKey("Down", "S", "DownArrow");
		cInput.SetKey("Jump", "I", "JoystickButton0");
		cInput.SetKey("Attack", "J", "JoystickButton2");
		cInput.SetKey("Attack2", "K", "JoystickButton3");
		cInput.SetKey("Attack3", "L", "JoystickButton1");
		cInput.SetKey("Special", "U", "JoystickButton5");
		cInput.SetKey("Change", "Q", "JoystickButton4");
		cInput.SetAxis("Horizontal", "Left", "Right");
		cInput.SetAxis("Vertical", "Down", "Up");

		// Player 2 on the number pad.
		cInput.SetKey("P2_Left", "Keypad4", "Joystick2Button14");
		cInput.SetKey("P2_Right", "Keypad6", "Joystick2Button15");
		cInput.SetKey("P2_Up", "Keypad8", "Joystick2Button12");
		cInput.SetKey("P2_Down", "Keypad5", "Joystick2Button13");
		cInput.SetKey("P2_Jump", "Keypad0", "Joystick2Button0");
		cInput.SetKey("P2_Attack", "Keypad1", "Joystick2Button2");
		cInput.SetKey("P2_Attack2", "Keypad2", "Joystick2Button3");
		cInput.SetKey("P2_Attack3", "Keypad3", "Joystick2Button1");
		cInput.SetKey("P2_Special", "KeypadPlus", "Joystick2Button5");
		cInput.SetKey("P2_Change", "KeypadMinus", "Joystick2Button4");
		cInput.SetAxis("P2_Horizontal", "P2_Left", "P2_Right");
		cInput.SetAxis("P2_Vertical", "P2_Down", "P2_Up");
	}

	void Update()
	{
		attackButton = cInput.GetButtonDown("Attack");
	}

	static string Name(string input, ThisPlayer player)
	{
		return player == ThisPlayer.player1 ? input : "P2_" + input;
	}

	/// <summary>
	/// A confirmation is player 1's attack press.
	/// </summary>
	public bool confirmButton
	{
		get { return attackButton; }
	}

	/// <summary>
	/// Advances a dialogue: player 1's attack press.
	/// </summary>
	public bool NextStep
	{
		get { return cInput.GetButtonDown("Attack"); }
	}

	public float Horizontal
	{
		get { return GetHorizontal(ThisPlayer.player1); }
	}

	public float Horizontal2
	{
		get { return GetHorizontal(ThisPlayer.player2); }
	}

	public float GetHorizontal(ThisPlayer player)
	{
		return cInput.GetAxis(Name("Horizontal", player));
	}

	public float GetVertical(ThisPlayer player)
	{
		return cInput.GetAxis(Name("Vertical", player));
	}

	public bool GetJumpButton(ThisPlayer player)
	{
		return cInput.GetButton(Name("Jump", player));
	}

	public bool GetJumpButtonDown(ThisPlayer player)
	{
		return cInput.GetButtonDown(Name("Jump", player));
	}

	public bool GetAttackButton(ThisPlayer player)
	{
		return cInput.GetButton(Name("Attack", player));
	}

	public bool GetAttackButtonDown(ThisPlayer player)
	{
		return cInput.GetButtonDown(Name("Attack", player));
	}

	public bool GetAttack2Button(ThisPlayer player)
	{
		return cInput.GetButton(Name("Attack2", player));
	}

	public bool GetAttack2ButtonDown(ThisPlayer player)
	{
		return cInput.GetButtonDown(Name("Attack2", player));
	}

	public bool GetAttack3ButtonDown(ThisPlayer player)
	{
		return cInput.GetButtonDown(Name("Attack3", player));
	}

	public bool GetSpecialModeButton(ThisPlayer player)
	{
		return cInput.GetButton(Name("Special", player));
	}

	public bool GetSpecialModeButtonUp(ThisPlayer player)
	{
		return cInput.GetKeyUp(Name("Special", player));
	}

	public bool GetChangeButtonDown(ThisPlayer player)
	{
		return cInput.GetButtonDown(Name("Change", player));
	}
}
