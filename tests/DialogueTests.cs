/*
 * Runs dialogue actions in PlayMaker FSMs against a chat window built in the constructor. Side
 * gives each speaker box an FSM whose ShowText state shows its label, enables the typewriter and
 * has the window set the text. Line reads lines from the first event of the first level's string
 * table. Say turns a line into a ShowDialogue action that sends Next when done. The tests step
 * frames and input to check typing, skipping, advancing, hiding and the per-hero bottom chat.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class DialogueTests : GameTest
{
	readonly WindowDialogue chat;

	/// <summary>
	/// The chat window as the level scene holds it: a box each side whose FSM shows its label and has
	/// the window set the text, and the bottom chat bubble.
	/// </summary>
	public DialogueTests()
	{
		chat = Wire.Window<WindowDialogue>("ChatWindow");
		Side(chat.leftChatWindow, chat.leftLabel, "Show", "ShowTextAgain", "Hide", "SetText");
		Side(chat.rightChatWindow, chat.rightLabel, "ShowRight", "ShowRightTextAgain", "HideRight", "SetRightText");
		chat.leftAvatar.AddComponent<UISprite>();
		chat.rightAvatar.AddComponent<UISprite>();
		chat.bottomChatLabel.AddComponent<UILabel>();
		PlayMakerFSM bubble = chat.bottomChat.AddComponent<PlayMakerFSM>();
		bubble.Fsm.AddState("Hidden");
		bubble.Fsm.AddState("Shown");
		bubble.Fsm.AddGlobalTransition("Show", "Shown");
	}

	void Side(GameObject box, GameObject label, string show, string again, string hide, string setText)
	{
		UILabel text = label.AddComponent<UILabel>();
		text.font = label.AddComponent<UIFont>();
		text.lineWidth = 400;
		UITypeWriter typer = label.AddComponent<UITypeWriter>();
		typer.window = chat;
		PlayMakerFSM fsm = box.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Hidden", new RunOnEnter(() => label.SetActive(false)));
		// Re-entering ShowText through the again event runs this action once more, so each new
		// line on the same side is retyped.
		fsm.Fsm.AddState("ShowText", new RunOnEnter(() => { label.SetActive(true); typer.enabled = true; chat.SendMessage(setText); }));
		fsm.Fsm.AddTransition("Hidden", show, "ShowText");
		fsm.Fsm.AddTransition("ShowText", again, "ShowText");
		fsm.Fsm.AddGlobalTransition(hide, "Hidden");
	}

	static Dialogue Line(int index) { return DialogueManager.Instance.stringTable.levelInfo[0].stringTableEvent[0].dialogue[index]; }

	static ShowDialogue Say(Dialogue line)
	{
		return new ShowDialogue { text = new FsmString(line.GetText()), location = line.GetPostion(), avatarName = line.GetActor().ToString(), finishEvent = new FsmEvent("Next") };
	}

	static string Text(GameObject label) { return label.GetComponent<UILabel>().text; }

	[Fact]
	public void TheLinesOfAnEventAreTypedAndAdvanceOnNextStep()
	{
		PlayMakerFSM scene = new GameObject("Event").AddComponent<PlayMakerFSM>();
		scene.Fsm.AddState("Wait");
		scene.Fsm.AddState("Line0", Say(Line(0)));
		scene.Fsm.AddState("Line1", Say(Line(1)));
		scene.Fsm.AddState("End", new EndDialogue());
		scene.Fsm.AddTransition("Wait", "Talk", "Line0");
		scene.Fsm.AddTransition("Line0", "Next", "Line1");
		scene.Fsm.AddTransition("Line1", "Next", "End");
		Engine.Frame();

		scene.SendEvent("Talk");
		Engine.Frames(3);
		Assert.Equal("ShowText", chat.leftChatWindow.GetComponent<PlayMakerFSM>().ActiveStateName);
		Assert.Equal("hun", chat.leftAvatar.GetComponent<UISprite>().spriteName);
		Assert.StartsWith("Wh", Text(chat.leftLabel));
		Assert.NotEqual("Where am I?", Text(chat.leftLabel));

		// The first J finishes the typing at once without advancing. The second J moves to Line1,
		// hiding the left box and showing the right speaker.
		Input.Tap(KeyCode.J);
		Engine.Frames(3);
		Assert.Equal("Where am I?", Text(chat.leftLabel));
		Assert.True(chat.typeOver);
		Assert.Equal("Line0", scene.ActiveStateName);

		Input.Tap(KeyCode.J);
		Engine.Frames(2);
		Assert.Equal("Line1", scene.ActiveStateName);
		Assert.Equal("Hidden", chat.leftChatWindow.GetComponent<PlayMakerFSM>().ActiveStateName);
		Assert.Equal("H10101", chat.rightAvatar.GetComponent<UISprite>().spriteName);
		Input.Press(KeyCode.Mouse0); // one held click only skips the typing
		Engine.Frames(5);
		Input.Release(KeyCode.Mouse0);
		Assert.True(chat.typeOver);
		Assert.Equal("Line1", scene.ActiveStateName);
		Engine.RunUntil(() => chat.typeOver, 100);
		Assert.Equal("Below the tower.", Text(chat.rightLabel));

		// J on the last line reaches End, whose EndDialogue hides the right box and clears
		// typeOver.
		Input.Tap(KeyCode.J);
		Engine.Frames(2);
		Assert.Equal("End", scene.ActiveStateName);
		Assert.Equal("Hidden", chat.rightChatWindow.GetComponent<PlayMakerFSM>().ActiveStateName);
		Assert.False(chat.typeOver);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void TheBottomChatShowsTheLineOfTheHeroInPlay()
	{
		Dialogue line = Line(2);
		PlayMakerFSM scene = new GameObject("Event").AddComponent<PlayMakerFSM>();
		scene.Fsm.AddState("Wait");
		// BottomChat gets both heroes' texts and a show time; the text it shows follows
		// player.curPlayer.
		scene.Fsm.AddState("Chat", new BottomChat { textHun = new FsmString(line.bottomChatHunEnglish), textShang = new FsmString(line.bottomChatShangEnglish), showTime = new FsmFloat(line.bottomChatTime) });
		scene.Fsm.AddGlobalTransition("Chat", "Chat");
		Engine.Frame();

		scene.SendEvent("Chat");
		Engine.Frame();
		PlayMakerFSM bubble = chat.bottomChat.GetComponent<PlayMakerFSM>();
		Assert.Equal(line.GetText(), chat.bottomChatLabel.GetComponent<UILabel>().text);
		Assert.Equal("Up we go.", chat.bottomChatLabel.GetComponent<UILabel>().text);
		Assert.Equal("Shown", bubble.ActiveStateName);
		// The line's show time of 3 reaches the bubble FSM's ShowTime variable.
		Assert.Equal(3f, bubble.FsmVariables.GetFsmFloat("ShowTime").Value);

		// With Shang as the current hero, the same line's GetText and the bubble both give Shang's
		// text.
		DataManager.Instance.player.curPlayer = CurPlayer.Shang;
		scene.SendEvent("Chat");
		Engine.Frame();
		Assert.Equal("Let us go.", line.GetText());
		Assert.Equal("Let us go.", chat.bottomChatLabel.GetComponent<UILabel>().text);
		Assert.Empty(Debug.Errors);
	}
}
