using UnityEngine;

/// <summary>
/// The flap lever of panel 2 (Flaps). A drag down lowers the flaps (InputManager.Flaps) a detent
/// for each eighth of the screen's height, a drag up raises them, through the detents the flap
/// keys step (KeyBinder): 0, 10, 15, 25, 40; a lever between two detents moves from the lower one.
/// </summary>
public class SingleControlManager_Flaps : SingleControlManager
{
	private static readonly float[] Detents = { 0f, 10f, 15f, 25f, 40f };
	private const float DetentsPerScreen = 8f;

	// the drag not yet a whole detent, in detents
	private float travel;

	public override void OnPress(bool pressed)
	{
		base.OnPress(pressed);
		travel = 0f;
	}

	public void OnDrag(Vector2 delta)
	{
		travel -= delta.y / Screen.height * DetentsPerScreen;
		int steps = (int)travel;
		travel -= steps;
		if (steps == 0)
		{
			return;
		}
		int detent = 0;
		while (detent < Detents.Length - 1 && Detents[detent + 1] <= InputManager.ActiveInputManager.Flaps)
		{
			detent++;
		}
		InputManager.ActiveInputManager.Flaps = Detents[Mathf.Clamp(detent + steps, 0, Detents.Length - 1)];
	}
}
