/// <summary>
/// Achievement identifiers; achievement_upgrader is the single value.
/// </summary>
public enum AchievementName {
    achievement_upgrader
}
