// Stand-in for EasyMotion2D's ex2D bridge namespace (EasyMotion2D.Ex2D): the game only imports it.
namespace EasyMotion2D.Ex2D
{
	/// <summary>Holds the namespace the game's `using EasyMotion2D.Ex2D;` names; the game uses nothing in it.</summary>
	public static class Ex2DBridge
	{
	}
}
