/// <summary>
/// A level grade's entry in GradeItemData's eight slots.
/// </summary>
[System.Serializable]
public class LevelGradeItem
{
}
