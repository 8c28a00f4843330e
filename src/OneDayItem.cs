/// <summary>
/// Serializable class with no members; the daily-bonus list holds one per day.
/// </summary>
[System.Serializable]
public class OneDayItem
{
}
