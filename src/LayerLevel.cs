namespace UR.Utility
{
	/// <summary>
	/// Sub-order inside one LayerType: the layers are 12 apart, so there are 12 levels.
	/// </summary>
	public enum LayerLevel : byte
	{
		Level0 = 0,
		Level1,
		Level2,
		Level3,
		Level4,
		Level5,
		Level6,
		Level7,
		Level8,
		Level9,
		Level10,
		Level11
	}
}
