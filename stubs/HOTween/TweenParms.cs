// Stand-in for HOTween's TweenParms: the chained settings of a tween (the properties to move and the update type).
using System.Collections.Generic;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal Holoville.HOTween.UpdateType updateType = Holoville.HOTween.UpdateType.Update;

		/// <summary>Adds a field or property of the target to move to endValue.</summary>
		public TweenParms Prop(string propName, object endValue)
		{
			props.Add(new KeyValuePair<string, object>(propName, endValue));
			return this;
		}

		public TweenParms UpdateType(UpdateType type)
		{
			updateType = type;
			return this;
		}
	}
}
