/// <summary>
/// The shots of the Kidney Lord's third phase, as KidneyLordAI_P3 numbers them (1 to 8).
/// </summary>
public enum KidneyShotMethod_P3
{
	VoidGap = 1,
	VoidGrab,
	VoidGapCycle,
	VoidSword,
	SwordCycle,
	DashGap,
	DashGap_Finish,
	Ultimate
}
