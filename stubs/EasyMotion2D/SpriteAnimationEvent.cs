// Stand-in for EasyMotion2D's SpriteAnimationEvent: what a clip's keyframe event hands to its receiver.
namespace EasyMotion2D
{
	public class SpriteAnimationEvent
	{
		public int intParameter;
		public float floatParameter;
		public string stringParameter;
	}
}
