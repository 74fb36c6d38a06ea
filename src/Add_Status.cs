/// <summary>
/// The status a ChangeStatus pickup adds to the player.
/// </summary>
public enum Add_Status
{
	None = 0
}
